/*
 * Keeps an orthographic camera showing the design aspect (4:3 by default) on any screen shape by
 * rescaling orthographicSize from sizeVal. Start caches the ratio and the camera, then sizes it
 * once. Update recomputes the size whenever the camera's aspect differs from the cached ratio.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AspectCamera : MonoBehaviour {

    public Vector2 aspect = new Vector2(4,3);
	private float aspectRate;
	
	private Camera _camera;

    [SerializeField]
    float sizeVal = 470.0f;
	
	// Use this for initialization
	void Start () {
		aspectRate = aspect.x / aspect.y;
		
		_camera = GetComponent<Camera>();
		
		UpdateScreenRate();
	}
	
	/// <summary>
	/// Updates the screen rate.
	/// </summary>
	private void UpdateScreenRate()
	{
		float base_rate = aspect.y / aspect.x;
		
		float screen_rate = (float)Screen.height / (float)Screen.width;
		
		// Example with the 4:3 design (base_rate 0.75) on a 16:9 screen (screen_rate 0.5625): cval
		// = 0.75, so the size becomes 470 * 0.75 = 352.5.
		if(base_rate > screen_rate)
		{
			float cval = screen_rate/base_rate;
			
			_camera.rect = new Rect(0,0,1,1);
			_camera.orthographicSize = sizeVal * cval;
		}else
		{
			float cval = base_rate/screen_rate;
			
			_camera.rect = new Rect(0,0,1,1);
			_camera.orthographicSize = sizeVal / cval;
		}
	}
	
	//=================================================
	private bool IsSameAspect()
	{
		_camera = GetComponent<Camera>();
		
		return (_camera.aspect == aspectRate);
	}
	
	// Update is called once per frame
	void Update () {
		
		if(IsSameAspect()) return;
		
		UpdateScreenRate();
		
		_camera.ResetAspect();
	}
}
