/*
 * Keeps a static reference to the camera rig, set in Start, so other managers can place it
 * instantly or move it with a 0.8-second linear iTween tween.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraManager : MonoBehaviour {
	static private CameraManager main;

	[SerializeField] private Camera[] cameras;

	// Use this for initialization
	void Start () {
		// getInstance returns null until this Start has run, so callers must not use it from
		// earlier Start methods.
		main = this;

		this.transform.localPosition = new Vector3 (0, 0, 0);
	}


	/// <summary>
	/// Gets the manager.
	/// </summary>
	/// <returns>The manager.</returns>
	static public CameraManager getInstance()
	{
		return CameraManager.main;
	}

	
	public void moveCamera(Vector3 point)
	{
		iTween.MoveTo(this.gameObject, iTween.Hash(
			"position" , point,
			"time" , 0.8f,
			"easeType",	iTween.EaseType.linear
			));
	}

	//カメラ位置をセットするのみ
	public void setCameraPoint(Vector3 point)
	{
		this.transform.localPosition = point;
	}


	public void EmphasisCharaCamera(Vector3 point)
	{
		Vector3 pos = cameras[0].WorldToScreenPoint (point); 
		float size = cameras [0].orthographicSize;
	}
}
