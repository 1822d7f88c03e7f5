/*
 * Builds three treasure rows from a template inside a scroll view and lets the player spend the
 * stored skill-book count for each type. Each row's buttons call TresureOpen with the row index.
 * TresureOpen refuses with a buzzer when the count is zero or less; otherwise it subtracts, saves
 * and refreshes the labels through updateTreasureWindow.
 */
using UnityEngine;
using System.Collections.Generic;

public class RandomStageWindow : MonoBehaviour {
	
	[SerializeField]
	private ViewLabels TreasureOriginal;
	
	private List<ViewLabels> TreasureList = null;

	[SerializeField]
	private UIScrollView TreasureScroll;

	// Use this for initialization
	void Start ()
	{
		TreasureList = new List<ViewLabels>();

		for (int i = 0; i < 3; i++) {
			ViewLabels tmpObj = Instantiate<ViewLabels> (TreasureOriginal);

			tmpObj.transform.parent = TreasureScroll.transform;

			// Rows stack 115 units apart, at y = 0, -115 and -230.
			tmpObj.transform.localPosition = new Vector3 (-325, i * (-115), 0);

			tmpObj.transform.localScale = new Vector3 (1, 1, 1);

			TreasureList.Add (tmpObj);

			UIButton bt = tmpObj.buttons [0];

			// The row index is kept in the button name and parsed back when the button is clicked.
			bt.name = i + "";

			bt.onClick.Clear ();

			bt.onClick.Add (new EventDelegate (() => {
					int index = int.Parse (bt.name);

					// Passes the whole current count, read at click time, so this button empties
					// the row; the second button removes only one.
					TresureOpen (index, (int)SaveLoad.MaterialData.GetSkillBock (index));
				}));

			tmpObj.buttons [1].onClick.Clear ();

			tmpObj.buttons [1].onClick.Add (new EventDelegate (() => {
				TresureOpen (int.Parse (bt.name), 1);
			}));

			// Row i gets i extra copies of sprites[0], placed at x = 100, 145 and onward, so row 0
			// shows none and row 2 shows two.
			for (int j = 0; j < i; j++) {
				GameObject tmp = Instantiate<UISprite> (tmpObj.sprites [0]).gameObject;

				tmp.transform.parent = tmpObj.transform;

				tmp.transform.localScale = new Vector3 (2, 2, 2);

				tmp.transform.localPosition = new Vector3 (55 + ((j + 1) * 45), -20, 0);
			}
		}
		

		updateTreasureWindow ();

		TreasureOriginal.gameObject.SetActive (false);
	}
	
	void TresureOpen (int type, int num)
	{
		if ((int)SaveLoad.MaterialData.GetSkillBock (type) <= 0) {
			SoundManager.main.Play (SoundManager.SOUND_TYPE.Buzzer, false, 1f, 0.8f);

			return;
		}

		SoundManager.main.Play (SoundManager.SOUND_TYPE.coin05, false, 1f, 0.8f);

		SaveLoad.MaterialData.AddSkillBock (type, -num);

		SaveLoad.SaveAll ();
		
		updateTreasureWindow ();
	}
	
	void updateTreasureWindow ()
	{
		for (int i = 0; i < TreasureList.Count; i++) {
			ViewLabels target = TreasureList [i];

			target.labels [0].text = TreasureBoxDataBase.SKILL_BOCK_NAMES [i];
			
			int sum = (int)SaveLoad.MaterialData.GetSkillBock(i);
			
			target.labels[1].text = sum + "こ";
		}
	}
}
