/*
 * Follows one character with a render-to-texture camera. After firstSetting, each frame puts the
 * camera at the character's Base animation point with z at -700, and GetRenderTexture renders on
 * demand before returning the target texture.
 */
using UnityEngine;

public class RenderCamera : MonoBehaviour {
	public Texture2D cameraTexture_;
	private Camera camera;
	private CharaBase charabase;
	private RenderTexture renderTex;

	void  Start (){

		camera = GetComponent<Camera>();
		// The camera must already have a target texture when Start runs, because its size sets
		// this texture's size.
		cameraTexture_ = new Texture2D(camera.targetTexture.width,camera.targetTexture.height, TextureFormat.ARGB32, false);
		renderTex = camera.targetTexture;

	}

	// Update is called once per frame
	void Update () {
		if(charabase != null)
		{
			Vector3 vv = charabase.getAnimePlusePointCastam("Base");
			vv.z = -700;
			transform.localPosition = vv;
		}
		
	}

	public void firstSetting(CharaBase chara)
	{
		charabase = chara;
		gameObject.SetActive(true);

	}

	public void off()
	{
		gameObject.SetActive(false);
	}

	public void Release()
	{
		camera.targetTexture.Release();
	}

	public RenderTexture GetRenderTexture()
	{
		camera.Render();
		return camera.targetTexture;
	}

}
