/*
 * Battle result screen that counts earned experience into each party member's total, updating
 * level, percentage and gauge every frame. A caller passes ExpResultData through SetExpResultData.
 * OpenMove starts ResultMove, which waits one second and then moves part of each remaining addExps
 * value into allExps per frame, recomputes levels and shows the level-up label when a level rises.
 * Close stops that coroutine before the base close. UpdateExpList redraws one window per party
 * slot from the data arrays and hides slots with no character.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// 戦闘後の獲得EXP経験値表示画面
public class ExpResultData
{
	/// <summary>
	/// Parallel arrays indexed by party slot, holding experience still to add, current total and
	/// current level. ResultMove changes them in place.
	/// </summary>
	public long[] addExps;
	public long[] allExps;
	public int[] levels;
}

public class UI_EXP_RESULT : UIBase {
	static public UI_EXP_RESULT main {get; private set;}

	[SerializeField]
	private GameObject expWindoBase;
	[SerializeField]
	private ViewLabels expCharaWindowOriginal;
	[SerializeField]
	private UIButton closeButton;
	private List<ViewLabels> expCharaWindowList;
	
	// ラベルナンバー
	private const int Label_Name = 0; 
	private const int Label_Level = 1;
	private const int Label_GetExp = 2;
	private const int Label_ExpAll = 3;
	private const int Label_ExpNextPar = 4;
	private const int Lavel_LevelUp = 5;
	
	// スプライトナンバー
	private const int Sprite_CharaIcon = 0;
	private const int Sprite_ExpGage = 1;
	
	private ExpResultData expResultData;

	public override void OnStart (UIManager manager){
		closeButton.onClick.Clear();
		closeButton.onClick.Add(new EventDelegate(()=>{
			SoundManager.main.Play(SoundManager.SOUND_TYPE.select);
			Close();
		}));
		base.OnStart (manager);
		main = this;
		
		expCharaWindowList = new List<ViewLabels>();
		for(int i=0; i<GameConst.PARTY_PLAYER_MAX; i++) {
			ViewLabels obj = GameObject.Instantiate(expCharaWindowOriginal);
			obj.transform.parent = expWindoBase.transform;
			obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			// Windows stack downward 160 units apart starting at y 110; for example, slot 2 sits
			// at -210.
			obj.transform.localPosition = new Vector3(0.0f, 110 - i*160, 0.0f);
			expCharaWindowList.Add(obj);
		}
		GameObject.Destroy(expCharaWindowOriginal.gameObject);
	}
	
	public override void OpenMove() {
		base.OpenMove();
		for(int i=0; i<GameConst.PARTY_PLAYER_MAX; i++) {
			expCharaWindowList[i].labels[Lavel_LevelUp].gameObject.SetActive(false);
		}
		coroutine = this.StartCoroutine(ResultMove());
	}
	
	/// <summary>
	/// Must be called before OpenMove starts counting, because ResultMove and UpdateExpList both
	/// read expResultData.
	/// </summary>
	public void SetExpResultData(ExpResultData data) {
		expResultData = data;
		UpdateExpList();
	}
	
	public override void Close() {
		if(coroutine != null) {
			this.StopCoroutine(coroutine);
			coroutine = null;
		}
		base.Close();
	}
	
	protected Coroutine coroutine;
	IEnumerator ResultMove() {
		yield return new WaitForSeconds(1.0f);
		
		int soundVal = 0;
		while(true) {
			bool speed = false;
			if(Library.IsTouch()) {
				speed = true;
			}
			// The point sound plays on every third pass of the loop, which is every third frame of
			// counting.
			if(soundVal%3 == 0) {
				SoundManager.main.Play(SoundManager.SOUND_TYPE.point);
			}
			++soundVal;
			bool isAddExp = false;
			for(int i = 0; i < expResultData.addExps.Length; ++i) {
				if(expResultData.addExps[i] <= 0) {
					continue;
				}
				isAddExp = true;
				// Each frame's step is 100 plus 1/500 of the remainder, plus a further 1000 and a
				// tenth of the remainder while the screen is touched, capped at the remainder.
				// With 5000 left, that gives 110, or 1610 while touching.
				long add = 100 + expResultData.addExps[i]/500;
				if(speed) {
					add += 1000 + expResultData.addExps[i]/10;
				}
				if(add >= expResultData.addExps[i]) {
					add = expResultData.addExps[i];
				}
				expResultData.addExps[i] -= add;
				expResultData.allExps[i] += add;
				int oldLevel = expResultData.levels[i];
				expResultData.levels[i] = GameManager.getInstance().charaStatusSaveData.GetExpToLevel(expResultData.allExps[i]);
				// The label appears only when the level rises, and it stays shown until the next
				// OpenMove hides it.
				if(expResultData.levels[i] > oldLevel) {
					SoundManager.main.Play(SoundManager.SOUND_TYPE.lvUp);
					expCharaWindowList[i].labels[Lavel_LevelUp].gameObject.SetActive(true);
				}
			}
			// The loop ends once every slot's remainder is zero or below; slots already at zero do
			// not keep it running.
			if(!isAddExp) {
				break;
			}
			UpdateExpList();
			// Yielding null makes each counting step take one frame.
			yield return null;
		}
	}
	
	private void UpdateExpList() {
		CharaStatusSaveData charaData = GameManager.getInstance().charaStatusSaveData;
		for(int i = 0; i < expCharaWindowList.Count; ++i) {
			ViewLabels expView = expCharaWindowList[i];
			SkillStatusFixingManager.CHARA_KIND kind = (SkillStatusFixingManager.CHARA_KIND)charaData.GetPartyCharaId(i);
			// Party slots holding CHARA_KIND.NONE get their windows hidden and are skipped.
			if(kind == SkillStatusFixingManager.CHARA_KIND.NONE) {
				expView.gameObject.SetActive(false);
				continue;
			}
			expView.gameObject.SetActive(true);
			SkillFixingBase skillData = SkillStatusFixingManager.getInstance().getSkillData(kind);
			long nowLevelExp = charaData.GetNextExp(expResultData.levels[i]);
			long toNextLevelExp = charaData.GetNextExp(expResultData.levels[i] + 1) - nowLevelExp;
			// Progress is measured from the current level's threshold; for example, a threshold of
			// 1000, a next threshold of 1500 and a total of 1250 give 50 percent.
			int ratio = (int)(((float)(expResultData.allExps[i] - nowLevelExp) / toNextLevelExp) * 100.0f);
			expView.labels[Label_Name].text = skillData.player_name;
			expView.labels[Label_Level].text = "" + expResultData.levels[i];
			expView.labels[Label_GetExp].text = "" + expResultData.addExps[i];
			expView.labels[Label_ExpAll].text = "" + expResultData.allExps[i];
			expView.labels[Label_ExpNextPar].text = ratio + "%";
			expView.sprites[Sprite_CharaIcon].spriteName = skillData.charaIcon;
			
			// メーターの影響範囲
			expView.sprites[Sprite_ExpGage].transform.localScale = 
				new Vector3(1.0f * ratio / 100.0f, 1.0f, 1.0f);
		}
	}
}
