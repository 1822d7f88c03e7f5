/*
 * Types out boss dialogue on every child TextMesh, one step per 0.1 seconds with a sound, then
 * holds the full line for 3 seconds and ends.
 */
using UnityEngine;

public class BossSerihu : EffectMain
{
	[SerializeField]
	private GameObject textBase;
	private TextMesh[] labels;
	private float timer;
	private int textIndex;
	private string nowSerihu = string.Empty;
	private string baseSerihu = string.Empty;
	private int scene;
	public const float SERIFU_TIMER = 0.1f;
	public const float SERIFU_DELETE_TIMER = 3f;

	public BossSerihu()
	{
	}

	public override void OnAwake()
	{
		base.OnAwake();
		labels = textBase.transform.GetComponentsInChildren<TextMesh>();
	}

	public override void OnStart(EffectMain main)
	{
		UpdateText(string.Empty);
		transform.localPosition = new Vector3(5000, 5000, 0);
		base.OnStart(main);
	}

	public override void OnMove()
	{
		base.OnMove();
		timer += Time.deltaTime;
		if (scene == 1)
		{
			if (timer >= SERIFU_DELETE_TIMER)
			{
				InitEffect();
			}
			return;
		}

		// Each step shows the first textIndex characters, so "abc" shows "", "a", "ab", "abc" over
		// four steps; textIndex then becomes 4, which exceeds the length and switches to scene 1.
		if (timer >= SERIFU_TIMER)
		{
			nowSerihu = baseSerihu.Substring(0, textIndex);
			textIndex++;
			if (textIndex > baseSerihu.Length)
			{
				scene = 1;
			}
			UpdateText(nowSerihu);
			SoundManager.main.Play(SoundManager.SOUND_TYPE.comment, false, 0.5f, 0.8f);
			// Resetting here makes the 3-second hold count from the last character.
			timer = 0;
		}
	}

	/// <summary>
	/// テキスト更新
	/// </summary>
	/// <param name="text"></param>
	private void UpdateText(string text)
	{
		foreach (var label in labels)
		{
			label.text = nowSerihu;
		}
	}

	public void SettingSerihu(string text)
	{
		// Cleared first because the labels are filled from nowSerihu.
		nowSerihu = string.Empty;
		baseSerihu = text;
		timer = 0;
		textIndex = 0;
		scene = 0;
		UpdateText(string.Empty);
	}
}
