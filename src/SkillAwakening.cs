/*
 * Shows a skill banner that pops from scale 0 to 1 with an overshooting ease over 0.5 seconds and
 * ends after one second. SettingSerihu writes the text to every child TextMesh in red or in black.
 */
using UnityEngine;

public class SkillAwakening : EffectMain
{
	[SerializeField]
	private GameObject textBase;
	private TextMesh[] labels;
	private float timer;
	public SkillAwakening()
	{
	}

	public override void OnAwake()
	{
		base.OnAwake();
		labels = textBase.transform.GetComponentsInChildren<TextMesh>();
	}

	public override void OnStart(EffectMain main)
	{
		base.OnStart(main);
		timer = 0;
		transform.localScale = new Vector3(0, 0, 1);
		iTween.ScaleTo(gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.5f, "easeType", iTween.EaseType.easeOutBack));
		Vector3 Point = transform.localPosition;
		// Shifts z by -300 from the spawn position.
		Point.z -= 300;
		transform.localPosition = Point;
	}

	public override void OnMove()
	{
		base.OnMove();
		timer += Time.deltaTime;
		if (timer >= 1)
		{
			InitEffect();
		}
	}

	public void SettingSerihu(string text, bool red)
	{
		foreach (var label in labels)
		{
			if (red)
			{
				label.color = new Color(1, 0, 0, 1);
			}
			else
			{
				label.color = new Color(0, 0, 0, 1);
			}
			label.text = text;
		}
	}
}
