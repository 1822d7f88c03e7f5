/*
 * Plays a touch particle effect where the player presses, reusing a pool of MAX_EFFECT clones made
 * in Start. Each press moves the next pooled effect, in round-robin order, to the touch point
 * converted through touchCamera and restarts it. With five effects, a sixth quick press reuses the
 * first one.
 */
using UnityEngine;
using System.Collections.Generic;

public class TouchEffectController : MonoBehaviour {
	[SerializeField]
	private ParticleSystem TouchEffectObjectOriginal;
	private List<ParticleSystem> _touchEffectObjectList;
	//　コントローラー付きカメラ
	[SerializeField]
	private Camera touchCamera;
	private const int MAX_EFFECT = 5;
	private int _nowIndex;
	
	// Use this for initialization
	void Start () {
		
		// オブジェクトプールを作成
		_touchEffectObjectList = new List<ParticleSystem>();
		for(int count = 0; count < MAX_EFFECT; count++) {
			ParticleSystem obj = GameObject.Instantiate(TouchEffectObjectOriginal);
			obj.transform.parent = this.transform;
			// Clones keep the template's z depth, and Update preserves that z each time it moves
			// them.
			obj.transform.localPosition = new Vector3(0, 0.0f, TouchEffectObjectOriginal.transform.localPosition.z);
			_touchEffectObjectList.Add(obj);
			
			// 再生されないように一度止める
			StopEffect(obj);
		}
		
		// 役目を終えたのでオリジナルを破棄
		GameObject.Destroy(TouchEffectObjectOriginal.gameObject);
	}
	
	// Update is called once per frame
	void Update () {
		//　クリックした場所にエフェクトを再生する
		if (Library.IsTouchDown()) {
			// 3次元座標に変換
			Vector3 screenPoint = touchCamera.ScreenToWorldPoint(Library.GetTouchPoint());
			
			// 新しいエフェクトを準備
			ParticleSystem effectObj = _touchEffectObjectList[_nowIndex];
			screenPoint.z = effectObj.transform.localPosition.z;
			effectObj.transform.localPosition = screenPoint;
			effectObj.Play();
			
			// インデックスをずらす
			_nowIndex++;
			// Wraps the index back to 0 after the last pooled effect, e.g. 4 goes back to 0.
			if(_nowIndex >= MAX_EFFECT) {
				_nowIndex = 0;
			}
		}
	}
	
	/// <summary>
	/// ParticleSystemのエフェクトを停止する
	/// </summary>
	void StopEffect(ParticleSystem effect) {
		effect.Stop();
		// Clear removes particles already emitted, so a stopped effect shows nothing.
		effect.Clear();
	}
}
