/*
 * Keeps one RenderCamera per character kind, switches all of them off at start, and routes each
 * request to the camera at the character's kind index.
 */
using UnityEngine;
using System.Collections.Generic;

public class RenderCameraManager : BattleObj {
	[SerializeField]
	private List<RenderCamera> renderCamera;


	public override void StartObj (BattleManager mgr)
	{
		base.StartObj(mgr);

		foreach(RenderCamera rc in renderCamera)
		{
			rc.off();
		}
	}
	public void StartHomingCamera(CharaBase chara)
	{
		// The serialized list order must follow the character kind enum values.
		renderCamera[(int)chara.charakind].firstSetting(chara);
	}
	public void EndHomingCamera(CharaBase chara)
	{
		renderCamera[(int)chara.charakind].off();
	}
	public RenderTexture GetRenderTexture(CharaBase chara)
	{
		return renderCamera[(int)chara.charakind].GetRenderTexture();
	}
	public void Release(CharaBase chara)
	{
		renderCamera[(int)chara.charakind].Release();
	}
}
