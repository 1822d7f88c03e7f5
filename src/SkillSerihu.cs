/*
 * Shows a speech bubble that follows a character each frame at 40 right of and 110 above its anime
 * base point, and ends after two seconds. SettingSerihu must run before the first move, because it
 * sets the character.
 */
using UnityEngine;

public class SkillSerihu : EffectMain
{
	[SerializeField]
	private GameObject textBase;
	private TextMesh[] labels;
	private float timer;
	[SerializeField]
	private SpriteRenderer centerSprite;
	[SerializeField]
	private SpriteRenderer rightSprite;
	public CharaBase targetChara { get; private set; }

	public SkillSerihu()
	{
	}

	public override void OnAwake()
	{
		base.OnAwake();
		labels = textBase.transform.GetComponentsInChildren<TextMesh>();
	}

	public override void OnStart(EffectMain main)
	{
		transform.localPosition = new Vector3(5000, 5000, 0);
		base.OnStart(main);
	}

	public override void OnMove()
	{
		base.OnMove();
		Vector3 moveObjBase = targetChara.GetAnimePointBase();
		moveObjBase.x += 40;
		moveObjBase.y += 110;
		transform.localPosition = moveObjBase;
		timer += Time.deltaTime;
		if (timer >= 2f)
		{
			InitEffect();
		}
	}

	/// <summary>
	/// テキスト更新
	/// </summary>
	/// <param name="text"></param>
	public void SettingSerihu(CharaBase chara,string text)
	{
		// Only characters past the second widen the bubble: "Hello" gives 3, so the right sprite
		// moves to x 170 and the centre sprite scales to 200 on x.
		var textSize = text.Length;
		if(textSize <= 2)
		{
			textSize = 0;
		}
		else
		{
			textSize -= 2;
		}
		// Either sprite may be left unassigned.
		if(rightSprite != null)
		{
			float size = (50) + textSize * 40;
			var point = rightSprite.transform.localPosition;
			point.x = size;
			rightSprite.transform.localPosition = point;
		}
		if (centerSprite != null)
		{
			float size = (50) + textSize * 50;
			var point = centerSprite.transform.localScale;
			point.x = size;
			centerSprite.transform.localScale = point;
		}

		foreach (var label in labels)
		{
			label.text = text;
		}
		targetChara = chara;
		timer = 0;
	}
}
