/*
 * Tints a sprite with a colour chosen by the effect pattern and animates its alpha from a
 * coroutine started in OnStart. FlashSetting picks the curve, and the coroutine reads it again
 * every frame, so the curve can be changed after start.
 */
using UnityEngine;
using System.Collections;

public class Flash : EffectMain
{
	[SerializeField]
	private SpriteRenderer sprite;

	public enum FLASH_TYPE
	{
		Flash,			//点滅
		Fade,			//フェード
		FadeOut,		//暗くなる

		FadeIn,			//暗くなった状態から元に戻る
	}
	private int scene;
	protected float alphe;
	private FLASH_TYPE flashType;

	public const int Color_White = 0;
	public const int Color_Red = 1;
	public const int Color_Blue = 2;
	public const int Color_Yellow = 3;
	public const int Color_Black = 4;
	public const int Color_Green = 5;
	public const int Color_Brown = 6;
	public const int Color_Purple = 7;

	public Flash()
	{
	}

	public override void OnAwake()
	{
		base.OnAwake();
	}

	public override void OnStart(EffectMain main)
	{
		base.OnStart(main);
		sprite.color = new Color(1, 1, 1, 1);
		scene = 0;
		alphe = 0;

		ColorSetting();
		StartCoroutine(FlashMove());
	}

	public void FlashSetting(FLASH_TYPE type)
	{
		flashType = type;
	}
	private IEnumerator FlashMove()
	{
		//エフェクトを消す処理
		//シーンごとに数値を足す
		float timer = Time.fixedDeltaTime;
		// The per-frame step is Time.fixedDeltaTime, read once when the coroutine starts.
		while (true)
		{
			switch (flashType)
			{
				// Rises by three steps a frame until it reaches 0.5, then falls back to 0 and
				// ends.
				case FLASH_TYPE.Flash:
					if (scene == 0)
					{
						alphe += timer * 3;
						if (alphe >= 0.5f)
						{
							scene = 1;
						}
					}
					else
					{
						alphe -= timer * 3;
						if (alphe <= 0)
						{
							alphe = 0;
							InitEffect();
							break;
						}
					}
					ColorSetting();
					break;
				// Fade rises to 0.3 and FadeOut rises to 1; both then hold and never end on their
				// own.
				case FLASH_TYPE.Fade:
					if (scene == 0)
					{
						alphe += timer * 1;
						if (alphe >= 0.3f)
						{
							alphe = 0.3f;
							scene = 1;
						}
						ColorSetting();
					}
					break;
				case FLASH_TYPE.FadeOut:
					if (scene == 0)
					{
						alphe += timer * 1;
						if (alphe >= 1)
						{
							alphe = 1;
							scene = 1;
						}
						ColorSetting();
					}
					break;
				// Falls from the current alpha, so switching a held FadeOut to FadeIn fades it
				// back and ends once alpha reaches 0.
				case FLASH_TYPE.FadeIn:
					alphe -= timer * 1;
					ColorSetting();
					if (alphe <= 0)
					{
						InitEffect();
					}
					break;
			}

			yield return null;
		}
	}

	/// <summary>
	/// 色をセットする関数
	/// </summary>
	protected void ColorSetting()
	{
		// Patterns outside 0 to 7 leave the default Color().
		Color setColor = new Color();
		switch (GetEffectPattern())
		{
			case Color_White:
				setColor = new Color(1, 1, 1, alphe);
				break;
			case Color_Red:
				setColor = new Color(1, 0, 0, alphe);
				break;
			case Color_Blue:
				setColor = new Color(0, 0, 1, alphe);
				break;
			case Color_Yellow:
				setColor = new Color(1, 1, 0, alphe);
				break;
			case Color_Black:
				setColor = new Color(0, 0, 0, alphe);
				break;
			case Color_Green:
				setColor = new Color(0, 1, 0, alphe);
				break;
			case Color_Brown:
				setColor = new Color(152f / 255f, 72f / 255f, 0, alphe);
				break;
			case Color_Purple:
				setColor = new Color(1, 0, 1, alphe);
				break;
		}
		sprite.color = setColor;
	}

	public override void InitEffect()
	{
		base.InitEffect();
		// Resetting the curve means a reused instance defaults to Flash unless FlashSetting is
		// called again.
		flashType = FLASH_TYPE.Flash;
	}
}
