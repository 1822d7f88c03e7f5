/*
 * Wraps a tk2d sprite animator for an enemy's look and gives subclasses virtual hooks to move,
 * colour, place and switch its animation. Each call does nothing when no animator is set, and
 * getColor then reports white.
 */
using UnityEngine;

public class EnemyAnimeBase : MonoBehaviour {

    [SerializeField]
    private tk2dSpriteAnimator charaAnime;

    public virtual void UpdateMove()
    {

        

    }

    public virtual GameObject GetAnimeObject()
    {
        if (charaAnime != null)
        {
            return charaAnime.gameObject;
        }
        return null;
    }
    public virtual void InitPosition()
    {

        if (charaAnime != null)
        {
            charaAnime.transform.localPosition = Vector3.zero;
        }

    }
    public virtual void setColor(Color col)
    {
        if (charaAnime != null)
        {
            charaAnime.Sprite.color = col;
        }
    }

    public virtual Color getColor()
    {
        if (charaAnime != null)
        {
            return charaAnime.Sprite.color;
            
        }

        return new Color(1, 1, 1);
    }

    public virtual void setNowAnime(EnemyStatus.ENEMY_TYPE kind)
    {
        if (charaAnime != null)
        {
            // The clip is picked by the enemy type's enum name, so the animator needs a clip named
            // exactly like it.
            charaAnime.Play(kind.ToString());
        }
    }
}
