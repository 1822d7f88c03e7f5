/*
 * Shows a damage number as a row of pooled digit sprites that scale in, rise and fade. OnAwake
 * clones the hidden template ten times, one sprite per decimal place. setNum fills the sprites
 * from the least significant digit, lays them out and colours them, and sets how long the number
 * stays opaque. OnMove lifts the number every frame; once that time is used up, it lowers the
 * alpha until InitEffect returns the effect.
 */
using System.Collections.Generic;
using UnityEngine;

public class Effect_Num : EffectMain
{
	public const int MAX_NUMS = 10;

	[SerializeField]
	tk2dSprite numOriginal;
	[SerializeField]
	private GameObject CriticalObject;


	List<tk2dSprite> numList;

	Color settingColor;
	private float timer;

    public override void OnAwake()
    {
        base.OnAwake();
        numList = new List<tk2dSprite>();

		numOriginal.gameObject.SetActive(false);

		// Clones are named after their place value: 1, 10, 100 and so on.
		int num = 1;

		for (int i=0; i<MAX_NUMS; i++)
        {
            tk2dSprite spr = GameObject.Instantiate(numOriginal) as tk2dSprite;
            spr.gameObject.SetActive(false);
            spr.transform.parent = transform;
            numList.Add(spr);
			spr.name = "" + (num);
			num *= 10;
		}
    }

    public override void OnStart(EffectMain main)
    {
        base.OnStart(main);
		timer = 0.0f;
    }

	public void setNum(int num,float big,Color col,bool critical)
	{
		settingColor = col;
		int start = 0;

		int n2 = num;
		for (int i=0; i<numList.Count; i++)
		{
			numList[i].gameObject.SetActive(false);
		}

		// Digits are taken from the right. For 305, sprites 0, 1 and 2 show 5, 0 and 3, and start
		// ends at 3. A value of 0 shows a single 0.
		for (int i=0; i<numList.Count; i++)
		{
			int n = (n2 % MAX_NUMS);

			++start;
			bool end = false;

			if (n2 >= MAX_NUMS)
			{
				n2 /= MAX_NUMS;
			}
			else
			{
				end = true;
			}

			numList[i].SetSprite("num_damage"+n);
			numList[i].gameObject.SetActive(true);
			if (end)	break;
		}

		// The opaque time grows with the digit count: three digits give 0.25 + 0.75 = 1.0 s.
		timer = 0.25f + start * 0.25f;

		float basePosX = 0.0f;
		float baseY = 30.0f;

		for (int i=0; i<start; i++)
		{
			Vector3 position = numList[i].transform.localPosition;
			// Places digits right to left, 25 apart. For three digits x is 37.5, 12.5 and -12.5.
			position.x = 25.0f * start / 2 - i * 25 + basePosX;
			position.y = baseY;
			position.z = 0.0f;

			numList[i].transform.localPosition = position;
			numList[i].color = new Color(settingColor.r,settingColor.g,settingColor.b,1.0f);
		}

		// Starts at zero scale and grows to 0.8 × big over 0.25 s with an overshooting ease.
		transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
		float bigSc = 0.8f * big;
		iTween.ScaleTo(gameObject, iTween.Hash("x", bigSc, "y", bigSc, "time", 0.25f, "easeType", iTween.EaseType.easeOutBack));
		CriticalObject.gameObject.SetActive(critical);

	}

    public override void OnMove()
    {
		timer -= Time.deltaTime;

		Vector3 pos = transform.localPosition;
		pos.y += Time.deltaTime * 220.0f;
		pos.z = 200.0f;

		transform.localPosition = pos;

		if (timer <= 0)
		{
			// Alpha is read from the first digit sprite and written to all ten, hidden ones
			// included.
			float col = numList[0].color.a;
			col -= Time.deltaTime * 2.0f;
			for (int i=0; i<numList.Count; i++)
			{
				numList[i].color = new Color(settingColor.r,settingColor.g,settingColor.b,col);
			}
			if (col <= 0.0f)
			{
				InitEffect();
			}
		}
    }
}
