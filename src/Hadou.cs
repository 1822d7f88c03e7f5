/*
 * Drives a projectile effect through a step counter in OnMove. Step 0 creates one hit area, larger
 * for PowerShot, and sets a 5 s lifetime. Step 1 flies along angle; pattern 2 adds a small hit
 * every 0.3 s. When a PowerShot's hit erases something, HitEraseEvent moves it to step 2, where it
 * crawls and hits every 0.1 s before one large final hit. Step 3 then flies off fast for 3 s.
 * OnFirstMove fixes the heading from the effect pattern, and GoLastScene is an overridable hook
 * called on entering step 3.
 */
using UnityEngine;

public class Hadou : EffectMain
{
	protected int scene = 0;
	private float timer;
	private int HitNum;
	public bool PowerShot = false;

	protected float speed = 15.0f;
	protected float angle;
	private float hitTimer;

	/// <summary>
	/// Pattern for the piercing shot: it is turned 90 degrees at start, keeps adding hits in flight
	/// and is not ended by a hit.
	/// </summary>
	private const int KANTUU = 2;
   
    public override void OnAwake()
    {
        base.OnAwake();
    }
    public override void OnFirstMove()
    {
        base.OnFirstMove();
        // Pattern 2 turns the current z rotation by -90 and flies along it. Pattern 1 flies at
        // CalculationEnemyAngle and draws rotated 90 further. Any other pattern flies at angle 0
        // with no rotation.
        if (GetEffectPattern() == KANTUU)
        {
            angle = (transform.localEulerAngles.z - 90.0f);
            transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y,angle);
        }
        else if (GetEffectPattern() == 1)
        {
            angle = CalculationEnemyAngle();
            transform.localEulerAngles = new Vector3(0.0f, 0.0f, angle + 90.0f);
        }
        else
        {
            angle = 0.0f;
            transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
        }
    }
    public override void OnStart(EffectMain main)
    {
        base.OnStart(main);
        // Resetting to step 0 makes each reuse create its first hit area again.
        scene = 0;
    }
    public override void OnMove()
    {
        switch (scene)
        {
            case 0:
                if (PowerShot == true)
                {
                    // The PowerShot hit area is 155 square, against 90 for a normal shot.
                    hitCreate(new Vector3(155.0f, 155.0f, 50.0f), new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), 4.0f, true, EnemyStatus.DEAD_TYPE.STRAIGHT, 4,0.1f);
                }
                else
                {
                    hitCreate(new Vector3(90.0f, 90.0f, 50.0f), new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), 4.0f, true, EnemyStatus.DEAD_TYPE.STRAIGHT, 3, 1.0f);

                }
                // Lifetime of step 1. A hit that moves a PowerShot into step 2 replaces this
                // timer.
                timer = 5.0f;
                scene++;
                break;
            case 1:
                moveTarget(speed);
                timer -= Time.deltaTime;
                if (GetEffectPattern() == KANTUU)
                {
                    // At 0.3 s spacing, a pattern-2 shot adds about 16 hits over its 5 s flight.
                    hitTimer += Time.deltaTime;
                    if (hitTimer >= 0.3f)
                    {
                        hitCreate(new Vector3(80.0f, 80.0f, 50.0f), new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), 0.2f, false, EnemyStatus.DEAD_TYPE.STRAIGHT, 1, 0.5f);
                        hitTimer = 0.0f;
                    }
                }
                if (timer <= 0.0f)
                {
                    end();
                }
                break;
            // Reached only through HitEraseEvent on a PowerShot, which sets HitNum to 10. Nine 155
            // hits follow, 0.1 s apart, as HitNum counts 9 down to 1. At 0 the 255 hit fires and
            // step 3 begins.
            case 2:
                moveTarget(2.0f);
                timer -= Time.deltaTime;
                if (timer <= 0.0f)
                {
                    HitNum--;
                    timer = 0.1f;
                    if (HitNum <= 0)
                    {
                        hitCreate(new Vector3(255.0f, 255.0f, 50.0f), new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), 4.0f, true, EnemyStatus.DEAD_TYPE.STRAIGHT, 5, 1.0f);
                        // Step and timer are set before GoLastScene runs, so an override sees step
                        // 3 with 3 s of flight left.
                        scene++;
                        timer = 3.0f;
                        GoLastScene();
                    }
                    else
                    {
                        hitCreate(new Vector3(155.0f, 155.0f, 50.0f), new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), 4.0f, false, EnemyStatus.DEAD_TYPE.STRAIGHT, 5, 0.1f);
                    }

                }
                break;
            case 3:
                // Moves 36 per call, well above the normal speed of 15.
                moveTarget(36.0f);
                timer -= Time.deltaTime;
                if (timer <= 0.0f)
                {
                    end();
                }
                break;
        }
        base.OnMove();
    }

	protected virtual void GoLastScene()
	{
		
	}
	void moveTarget(float speed)
	{
        transform.localPosition = Lib_MoveBase.MoveAngle(transform.localPosition, angle, speed);
    }
    void end()
    {
        InitEffect();
    }
    /// <summary>
    /// Spawns an impact effect wherever this shot's hit is erased. If the manager returns none, the
    /// method stops, so no step change or end happens.
    /// </summary>
    public override void HitEraseEvent(GameObject obj)
    {
        base.HitEraseEvent(obj);
        EffectMain effect = EffectManager.main.EffectCreate(EffectConst.EFFECT_TYPE.Impuct);
        if (effect == null)
        {
            return;
        }
        effect.transform.localPosition = transform.localPosition;
        if (PowerShot == true)
        {
            effect.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
            Vector3 position = effect.transform.localPosition;
            position.x += UnityEngine.Random.Range(-100, 100);
            position.y += UnityEngine.Random.Range(-100, 100);
            effect.transform.localPosition = position;
            // The sound plays only when HitNum is a multiple of three, for example at 9, 6, 3 and
            // 0 during the countdown.
            if ((HitNum % 3) == 0)
            {
                SoundManager.main.Play(SoundManager.SOUND_TYPE.AxAttack, false, 1f, 0.8f);
            }
            // Only a hit during step 0 or 1 starts the countdown; hits in steps 2 and 3 leave it
            // running.
            if (scene <= 1)
            {
                scene = 2;
                HitNum =10;
                timer = 0.1f;
            }

        }
        else
        {
            SoundManager.main.Play(SoundManager.SOUND_TYPE.Impact, false, 1f, 0.8f);
            effect.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
            // A normal shot ends on its first hit unless it uses the piercing pattern.
            if (GetEffectPattern() != KANTUU)
            {
                end();
            }
        }
        
        
    }

}
