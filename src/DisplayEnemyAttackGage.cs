/*
 * Draws an enemy's attack countdown as a clipped gauge with a backing and an icon whose colour
 * follows the count. SettingAttackCountDown clips the gauge by count over maxCount. While stunned
 * it greys all three out; otherwise it fades them in as progress rises.
 */
using UnityEngine;

public class DisplayEnemyAttackGage : MonoBehaviour {

    [SerializeField]
    private tk2dClippedSprite attackGage;

    [SerializeField]
    private tk2dSprite attackGageBack;
    [SerializeField]
    private SpriteRenderer attackIcon;

    public void SettingAttackCountDown(float maxCount,float count,bool isStan)
    {
        float progress = count / maxCount;

        if(progress<=0){progress=0;}
        // The clip rect slides down by the missing share, so progress 0.5 gives a y of -0.5.
        // Negative progress is held at 0, but values above 1 pass through unchanged.
        attackGage.ClipRect = new Rect(0, -1 + progress, 1, 1);

        if (isStan)
        {
            
            float stan=0.4f;
            attackGage.color = new Color(stan, stan, stan, 0.3f);
            attackGageBack.color = new Color(stan, stan, stan, 0.3f);
            attackIcon.color = new Color(stan, stan, stan, 0.3f);
        }
        else
        {

            // Alpha goes from 0.2 up to 0.8 and is held at 0.8 from 60% progress onward.
            float coloAlhpa = 0.2f +progress;

            if (coloAlhpa >= 0.8f)
            {
                coloAlhpa = 0.8f;
            }
            attackGage.color = new Color(1, 1, 1, coloAlhpa);
            attackGageBack.color = new Color(1, 1, 1, coloAlhpa);
            attackIcon.color = new Color(1, 1, 1, coloAlhpa);
        }

    }
}
