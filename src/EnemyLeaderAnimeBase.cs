/*
 * A leader version of the enemy look that draws a single tk2d sprite instead of the animator and
 * gently pulses its own height. Colour changes and sprite switching go straight to that sprite,
 * which is chosen by the enemy type's name.
 */
using UnityEngine;
public class EnemyLeaderAnimeBase : EnemyAnimeBase
{

    public tk2dSprite sprite;

    private bool scaleUp;

    public override void UpdateMove()
    {
        base.UpdateMove();
        Vector3 scale = this.transform.localScale;

        // Height grows or shrinks by 0.1 per second and turns at 1.55 and 1.45, so one swing takes
        // about a second.
        if (scaleUp)
        {
            scale.y = scale.y + Time.deltaTime / 10f;
            if (scale.y >= 1.55f)
            {
                scaleUp = false;
            }
        }
        else
        {
            scale.y = scale.y - Time.deltaTime / 10f;
            if (scale.y <= 1.45f)
            {
                scaleUp = true;
            }
        }

        this.transform.localScale = scale;
    }
    public override GameObject GetAnimeObject()
    {
        return sprite.gameObject;
    }
    public override Color getColor()
    {
        return sprite.color;
    }


    public override void setColor(Color col)
    {
        sprite.color=col;
    }


    public override void setNowAnime(EnemyStatus.ENEMY_TYPE kind)
    {
        sprite.SetSprite(kind.ToString());   
    }
}
