/*
 * Lets the player tap any of three party characters to play a randomly chosen animation on that
 * character. Start binds each button to a party slot. SelectAction turns the slot into a character
 * index through the save data, then picks one of four animations.
 */
using UnityEngine;

public class YadoCharaAction : MonoBehaviour
{
    [SerializeField]
    private UICharacterAnimationMaker _uiCharacterAnimationMaker;

    //キャラのアクションボタン
    [SerializeField]
    private UIButton charaButton1;
    [SerializeField]
    private UIButton charaButton2;
    [SerializeField]
    private UIButton charaButton3;

	void Start ()
    {
        // Buttons 1 to 3 map to party slots 0 to 2.
        charaButton1.onClick.Clear();
        charaButton1.onClick.Add(new EventDelegate(() =>
        {
            SelectAction(0);
        }));

        charaButton2.onClick.Clear();
        charaButton2.onClick.Add(new EventDelegate(() =>
        {
            SelectAction(1);
        }));

        charaButton3.onClick.Clear();
        charaButton3.onClick.Add(new EventDelegate(() =>
        {
            SelectAction(2);
        }));
    }

    private void SelectAction(int index)
    {
        SoundManager.main.Play(SoundManager.SOUND_TYPE.select);

        // Integer Random.Range excludes 4, so ran is 0 to 3, each equally likely, and every value
        // has a case below.
        int ran = Random.Range(0, 4);
        // UI_YADO uses the same slot-to-index lookup when it places characters.
        int charaId = SaveLoad.Get_Party_List(index);

        switch (ran)
        {
            // 待機
            case 0:
                _uiCharacterAnimationMaker.CharaAnimeList[charaId].ChangeAnimeation(animeBase.AnimeType.wait, false);
                break;
            // ジャンプ
            case 1:
                _uiCharacterAnimationMaker.CharaAnimeList[charaId].ChangeAnimeation(animeBase.AnimeType.victory, false);
                break;
            // 剣
            case 2:
                _uiCharacterAnimationMaker.CharaAnimeList[charaId].ChangeAnimeation(animeBase.AnimeType.victory_loop, false);
                break;
            // 歩く
            case 3:
                _uiCharacterAnimationMaker.CharaAnimeList[charaId].ChangeAnimeation(animeBase.AnimeType.walk, false);
                break;
        }
    }
}
