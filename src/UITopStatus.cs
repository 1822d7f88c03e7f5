using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UITopStatus : MonoBehaviour
{
	[SerializeField]
	private UILabel MoneyLabel = null;
    [SerializeField]
    private UILabel CristalLabel = null;
	[SerializeField]
	private UILabel BattlePowerLabel = null;
	[SerializeField]
	private UILabel AddBattlePowerLabel = null;

	/// <summary>
	/// Value the label is showing while counting up; it trails affterBattlePower during the
	/// animation.
	/// </summary>
	private long nowBattlePower = 0;
	/// <summary>
	/// Latest computed battle power, compared each frame to detect a change.
	/// </summary>
	private long affterBattlePower = 0;

	private bool isFirstUpdateStatus = false;

	void Update()
	{
		UpdateStatusLabel();
	}

	/// <summary>
	/// 本来のバトルポイントにセットする
	/// </summary>
	public void SettingLabelTrueBattlePower(bool isFirst = false)
	{
		BattlePowerLabel.text = "[000000]" + SaveLoad.CalculationBattlePoint();
		this.nowBattlePower = SaveLoad.CalculationBattlePoint();
		if(isFirst)
		{
			affterBattlePower = 0;
		}
	}

	/// <summary>
	/// 増加したバトルポイントを表示する
	/// </summary>
	private void UpdateLabelAddBattlePower()
	{
		BattlePowerLabel.text = "[000000]" + nowBattlePower;
		AddBattlePowerLabel.text = "[ff0707]+" + (affterBattlePower - nowBattlePower);
	}

	private void UpdateStatusLabel()
	{
		MoneyLabel.text = SaveLoad.MaterialData.GetShowGold();
        CristalLabel.text = SaveLoad.MaterialData.GetShowCristal();

		// A change from zero is treated as the first reading, and a drop is shown at once: no
		// count-up is played and the gain label stays hidden.
		var beforeBattlePoint = affterBattlePower;
		affterBattlePower = SaveLoad.CalculationBattlePoint();

        if (isFirstUpdateStatus == false)
        {
            SettingLabelTrueBattlePower();
        }

		if(beforeBattlePoint != affterBattlePower)
		{
            if (beforeBattlePoint != 0 && beforeBattlePoint < affterBattlePower)
            {
                // A new coroutine starts on every change, so rapid changes can run several
                // count-ups at once on the same fields.
                StartCoroutine(UpdateBattlePoint());
            }
            else
            {
                SettingLabelTrueBattlePower();
                AddBattlePowerLabel.gameObject.SetActive(false);
            }
		}

        isFirstUpdateStatus = true;
	}

	private IEnumerator UpdateBattlePoint()
	{
		AddBattlePowerLabel.gameObject.SetActive(true);

		UpdateLabelAddBattlePower();

		yield return new WaitForSeconds(3f);

		WaitForSeconds wait = new WaitForSeconds(0.1f);

		// Starts at 10 so the first step plays a sound at once, then every second step after that.
		int soundNum = 10;//連続して鳴らないように

		while(true)
		{
			// Step size shrinks as the gap closes: a gap of 2000 moves by 300, a gap of 50 by 10,
			// so the count lands exactly on the target without overshoot.
			if(nowBattlePower + 1500 < affterBattlePower)
			{
				nowBattlePower += 300;
			}
			else if(nowBattlePower + 100 < affterBattlePower)
			{
				nowBattlePower += 100;
			}
			else if(nowBattlePower + 10 < affterBattlePower)
			{
				nowBattlePower += 10;
			}
			else if(nowBattlePower + 1 < affterBattlePower)
			{
				nowBattlePower += 1;
			}
			else if(nowBattlePower < affterBattlePower)
			{
				nowBattlePower += 1;
			}
			UpdateLabelAddBattlePower();

			// Once equal the label is reset from a fresh calculation and the loop ends; a drop of the
			// target resets the shown value to it, so the two meet.
			if(nowBattlePower == affterBattlePower)
			{
				SettingLabelTrueBattlePower();
				AddBattlePowerLabel.gameObject.SetActive(false);
				break;
			}

			soundNum++;
			if(soundNum >= 2)
			{
				soundNum = 0;
				SoundManager.main.Play( SoundManager.SOUND_TYPE.point ,false,1f,0.8f);
			}


			yield return wait;
		}
	}
}
