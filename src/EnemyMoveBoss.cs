/*
 * Gives a boss part a red flash when hit and a grey tint on death, driven from Move while a boss
 * battle runs. A hit sets a one-second timer that Move drains at double speed, so the flash fades
 * in half a second.
 */
using UnityEngine;

public class EnemyMoveBoss : EnemyMove {

    [SerializeField]
    private SpriteRenderer bossPartSprite;
    private float damageTimer;

    private bool deadBoss;


    private void Start()
    {
    }

    public override void damgeHit()
    {
        base.damgeHit();
        damageTimer=1;
    }

    public override void DeadHit()
    {
        base.DeadHit();
        damageTimer = 0;
        deadBoss = true;

        float damageColor = 0.45f;
        bossPartSprite.color=new Color(damageColor, damageColor, damageColor);


    }

    public override void Move()
    {


        // Outside a boss battle the whole update is skipped, base.Move included.
        if (!BossManager.getInstance().getBossBattleNow()) { return; }

        if (damageTimer >= 0)
        {
            // A timer of 1 gives pure red and 0.5 gives pale red; once the timer drops below zero
            // the part returns to white.
            bossPartSprite.color = new Color(1, 1 - damageTimer, 1 - damageTimer);

            damageTimer -= Time.deltaTime * 2;
        }
        else
        {
            bossPartSprite.color = new Color(1, 1, 1);
        }


        base.Move();
    }

    protected override void normalMove()
    {
        
    }

}
