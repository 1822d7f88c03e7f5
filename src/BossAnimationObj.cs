/*
 * Tints the named bones of a SmoothMoves bone animation to show hits, death and bad status on a
 * boss built on EnemyMove. A hit starts a 0.25-second red timer that Move fades out each frame.
 * Death turns the bones grey. Otherwise Move applies the bad-status colour. SetAnimation must
 * supply the BoneAnimation before any colour is set.
 */
using UnityEngine;
using SmoothMoves;
public class BossAnimationObj : EnemyMove {


    private BoneAnimation bossAnimeation;
    //レーザー発射のために腕をもってる必要があるので、腕だけ色を変える
    [SerializeField]
    private string[] animeName;

    private float redColor;

    public override void damgeHit()
    {
        base.damgeHit();
        redColor = 0.25f;
    }

    public override void DeadHit()
    {

        redColor = 0;
        SetColor(new Color(0.3f, 0.3f, 0.3f));
        bossAnimeation.updateColors = true;
        
        base.DeadHit();

    }

    public override void Move()
    {

       
        if (redColor > 0)
        {
            redColor -= Time.deltaTime;
            if (redColor <= 0)
            {
                redColor = 0;
            }

            // At redColor 0.25, green and blue are 0 (full red); at 0.1 they are 0.6, and they
            // reach white as the timer hits 0.
            SetColor(new Color(1, 1 - redColor * 4, 1 - redColor * 4));
        }
        else
        {

            Color col = BadStatusColor();
            // A colour is applied only when none of its channels is 1, so a plain white result
            // leaves the bones as they are.
            if (col.r != 1 && col.g != 1 && col.b != 1)
            {
                SetColor(col);
            }

        }


       
        
        
    }

    public void SetAnimation(BoneAnimation anime)
    {
        bossAnimeation = anime;
    }

    private void SetColor(Color col)
    {
        for (int i = 0; i < animeName.Length; i++)
		{
            bossAnimeation.SetBoneColor(animeName[i], col, 1f);
		}
       
    }

    protected override void normalMove()
    {
        
    }



}
