/*
 * Plays a one-shot treasure chest animation. Start places the chest, closes the lid and starts the
 * boxMove coroutine, then moves the shadow under the TreasureBoxManager's transform so it no
 * longer moves or scales with the chest. boxMove snaps the chest to the first point of the
 * "TreasureMove" path, moves it along the path, plays a sound, tips the lid open, shrinks the
 * chest to nothing and finally destroys the shadow. Meanwhile Update repositions and resizes the
 * shadow every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 移動する宝箱
/// </summary>
public class EffectTreasure : MonoBehaviour {

	//宝箱本体
	[SerializeField]
	private GameObject TreasureBoxMain = null;

	//ふた
	[SerializeField]
	private GameObject FutaObj = null;

    //影
    [SerializeField]
    private GameObject Shadow = null;


    //シーン
    int scene = 0;

	//お金
	int gold = 0;

	// Use this for initialization
	void Start () {
		//出現位置
		transform.localPosition = new Vector3(0, 0, -500);
        // The lid starts level so the later RotateTo to x -45 always opens it by the same amount.
        FutaObj.transform.localEulerAngles = new Vector3(0, 0, 0);
        // The position set just above is replaced by the path's first point as soon as the
        // coroutine runs.
        StartCoroutine(boxMove());
        //影
        Shadow.transform.parent = TreasureBoxManager.GetInstance().transform;
    }

	// Update is called once per frame
	void Update ()
    {
        ShadowMove();
    }

    /// <summary>
    /// 影を動かす
    /// </summary>
    private void ShadowMove()
    {
        if (Shadow != null)
        {
            Vector3 shadowPos = Shadow.transform.localPosition;
            Vector3 mainPos = transform.localPosition;

            // Only x follows the chest, 9 units to its right; the shadow's y and z keep their
            // earlier values.
            shadowPos.x = mainPos.x+9;
            Shadow.transform.localPosition = shadowPos;

            // Vector2.Distance uses only x and y. Since x always differs by 9, dist is at least 9
            // and the division below never divides by zero.
            float dist = Vector2.Distance(transform.localPosition, shadowPos);
            // The shadow shrinks as the chest rises away from it: at distance 80 the factor is
            // 40/80 = 0.5, and anything closer than 40 is capped at full size.
            float scale = 40f / dist;
            if (scale >= 1)
            {
                scale = 1;
            }
            // The base footprint is 3.8 by 13, scaled by the factor; z gets the factor alone.
            Shadow.transform.localScale = new Vector3(scale*3.8f, scale * 13, scale);

        }
    }

	public void setGold(int goldVal){
		gold = goldVal;
	}

	IEnumerator boxMove () {

		Vector3[] Points = iTweenPath.GetPath ("TreasureMove");
		gameObject.transform.localPosition = Points[0];
        
        // A short pause at the path start before the 0.8 s move.
        yield return new WaitForSeconds(0.2f);

		iTween.MoveTo (gameObject, iTween.Hash ("path",Points,"time" , 0.8f, "islocal", true ,"easetype",iTween.EaseType.linear ));

		// This wait matches the move time, so the sound and the lid opening start as the chest
		// arrives.
		yield return new WaitForSeconds (0.8f);

        SoundManager.main.Play(SoundManager.SOUND_TYPE.treasureOpen1, false, 1f, 0.8f);

		iTween.RotateTo(FutaObj, iTween.Hash("x", -45, "time", 0.1f, "islocal", true, "easetype", iTween.EaseType.easeOutElastic));


		yield return new WaitForSeconds (1.5f);

		// The chest shrinks to zero over 0.5 s. The 0.6 s wait below lets that finish before the
		// shadow is removed.
		iTween.ScaleTo (gameObject, iTween.Hash ("x", 0, "y", 0, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));

		yield return new WaitForSeconds (0.6f);
        // Only the shadow is destroyed here; the chest object is left at zero scale.
        Destroy(Shadow.gameObject);
	}
}
