/*
 * Builds and refreshes the row of five bottom menu buttons on the home screen. Start clones
 * OriginalButton five times and names each clone by its index. Every later switch parses that name
 * back to pick the button's label, click target, icon and badge rule. UpdateUnderUI needs
 * _underButtons filled by Start; it first applies tutorial gating and then sets each button's
 * badge object and count label. Buttons are greyed out and disabled through ActiveSwitchButton,
 * and later calls in the same pass can undo that.
 */
using UnityEngine;

/// <summary>
/// UI HOME 画面に表示している Under UI のコントロールを提供します。
/// </summary>
public class UI_HOME_UnderUI : MonoBehaviour
{
    [SerializeField]
    private ViewLabels OriginalButton = null;

    /// <summary>
    /// MAX_BUTTON sets both the array size and the loop count. The named index constants match the
    /// case numbers used in the switches.
    /// </summary>
    readonly private int MAX_BUTTON = 5;
    readonly private int BATTLE = 0;
    readonly private int CAMP   = 1;
    readonly private int GACHA  = 2;
    readonly private int SHOP   = 3;
    readonly private int RANK   = 4;
    private ViewLabels[] _underButtons;

    void Start()
    {
        _underButtons = new ViewLabels[MAX_BUTTON];
        for(int i = 0; i < MAX_BUTTON;i ++)
        {
            ViewLabels button;
            button = Instantiate(OriginalButton);
            button.transform.parent = this.transform;
            button.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
            // Buttons sit 150 apart, centred on the parent: index 0 at x -300, index 2 at 0, and
            // index 4 at 300.
            button.transform.localPosition = new Vector3(-300 + 150 * i,0,0);
            button.name = i.ToString();

            string str = string.Empty;
            switch (int.Parse(button.name))
            {
                case 0:  str = "任务";       break;
                case 1:  str = "编队/强化";  break;
                case 2:  str = "扭蛋";       break;
                case 3:  str = "内购商店";   break;
                case 4:  str = "排行榜";     break;
                default: break;
            }
            button.labels[0].text = str;
            button.labels[1].text = string.Empty;
            button.buttons[0].onClick.Clear();

            // On click, the handler plays the select sound, clears the UI back to UI_HOME, and
            // walks the player to the map route point for that index. The index is read from the
            // clone's name at click time.
            button.buttons[0].onClick.Add(new EventDelegate(() =>
            {
                SoundManager.main.Play( SoundManager.SOUND_TYPE.select ,false,1f,0.8f);                       
                UIManager.getInstance().UI_Clear( UIEnum.UI_TYPE.UI_HOME );

                RouteManager.TownRouteNames _targetName = RouteManager.TownRouteNames.None;
                switch (int.Parse(button.name))
                {
                    case 0:  _targetName = RouteManager.TownRouteNames.PointQuest;     break;
                    case 1:  _targetName = RouteManager.TownRouteNames.PointCamp;      break;
                    case 2:  _targetName = RouteManager.TownRouteNames.PointTutorial;  break;
                    case 3:  _targetName = RouteManager.TownRouteNames.PointShop;      break;
                    case 4:  _targetName = RouteManager.TownRouteNames.PointRank;      break;
                    default: break;
                }
                PlayerManagerMap.GetInstance().MoveTargetTownRoute(RouteManager.GetInstance().GetRouteObj(_targetName.ToString()) ,false);

            }));
            _underButtons[i] = button;

            // Index 4 has no icon case, so its sprite name is set to an empty string.
            string spriteName = string.Empty;
            switch (int.Parse(button.name))
            {
                case 0:  spriteName = "ene_slime_g1";   break;
                case 1:  spriteName = "sord";           break;
                case 2:  spriteName = "pot1";           break;
                case 3:  spriteName = "cristal";        break;
                default: break;
            }
            button.sprites[0].spriteName = spriteName;
        }
        // The template is hidden after cloning so that only the five clones show.
        OriginalButton.gameObject.SetActive(false);
    }

    /// <summary>
    /// 必要に応じて Under UI の表示を更新します。
    /// </summary>
    public void UpdateUnderUI()
    {
        UpdateTutorial();
        for (int i = 0; i < MAX_BUTTON; i++)
        {
            var view = _underButtons[ i ];
            string strUp = string.Empty;
            bool isActive = false;
            var _kind = int.Parse(view.name);
            // Each case decides isActive, which shows objs[0], and strUp, which is written to
            // labels[1]. Index 3 leaves the badge off and the label empty.
            switch(_kind)
            {
                case 0://クエスト
                    // The quest badge shows if there is at least one boss stage or raid stage, or
                    // if the special shuffle reset is allowed.
                    if( StageDataBaseManager.getInstance().GetBossStageIdList().Count >= 1 )
                    {
                        isActive = true;
                    }
                    else if( SaveLoad.getRaidStageList().Count >= 1 )
                    {
                        isActive = true;
                    }
                    else if( SaveLoad.IsOK_ResetSpecialShuffle() == true )
                    {
                        isActive = true;
                    }
                    else if( StageDataBaseManager.getInstance().GetBossStageIdList().Count >= 1 )
                    {
                        isActive = true;
                    }
                    break;
                case 1://編成/強化
                    if(SaveLoad.MaterialData.IsHaveSkillBock() == true)
                    {
                        isActive = true;
                    }
                    else if(SaveLoad.IsOkCharaLevelUp() == true)
                    {
                        isActive = true;
                    }
                    break;
                case 2://扭蛋
                    int freeNum = SaveLoad.GachaData.GetFreeGachaNum();
                    // With two free pulls, for example, the badge shows and labels[1] reads 2.
                    // With no free pulls, the label is cleared.
                    if(freeNum >= 1)
                    {
                        strUp = freeNum.ToString();
                        isActive = true;
                    }
                    break;
                case 3://内购商店
                    break;
                case 4://排行榜
					int help = SaveLoad.GetTutorialHelp();
	
					// Once the tutorial help reaches END_HELP, the ranking button is enabled only
					// if ranking data loaded. This overrides whatever UpdateTutorial set earlier
					// in the same pass.
					if( help >= (int)TutorialDesprition.TutorialComment.END_HELP ){
						if(GameManager.getInstance().GetRankingSuccess() == true)
						{
							ActiveSwitchButton( _underButtons[ _kind ].buttons[0] ,true );
						}
						else
						{
							ActiveSwitchButton( _underButtons[ _kind ].buttons[0] ,false );
						}
					}

                    if(SaveLoad.MaterialData.IsRankingPresent() == true)
                    {
                        isActive = true;
                    }
                    break;
            }

            view.labels[1].text = strUp;
            view.objs[0].gameObject.SetActive(isActive);

        }
    }

    private void UpdateTutorial()
    {
        // Tutorial gating applies only at story progress 4. At any other value, the buttons keep
        // whatever enabled state they last had.
        int storyProgress = SaveLoad.GetStoryProgress();

        if (storyProgress == 4)
        {
            int help = SaveLoad.GetTutorialHelp();
            // Each tutorial step enables a growing set of button indices: only 2 at YADO_START,
            // then 2 and 1, and so on. Any step not listed enables all buttons.
            switch( help )
            {
				case (int)TutorialDesprition.TutorialComment.YADO_START:
                        OffButtonTargetOutSide(new System.Collections.Generic.List<int>{ 2 } ,false);
                        break;
				case (int)TutorialDesprition.TutorialComment.STAGE_TOP_START:
						OffButtonTargetOutSide(new System.Collections.Generic.List<int>{ 2 ,1 } ,false);
						break;
				case (int)TutorialDesprition.TutorialComment.STAGE_TOP_START_SELECT_CHOICE:
				case (int)TutorialDesprition.TutorialComment.STAGE_TOP_STAGE_1_1:
						OffButtonTargetOutSide(new System.Collections.Generic.List<int>{ 2 ,1 ,0 } ,false);
						break;
                case (int)TutorialDesprition.TutorialComment.END_HELP:
						OffButtonTargetOutSide(new System.Collections.Generic.List<int>{ 2 ,1 ,0 ,4 } ,false);
						break;
				default:
						OffButtonTargetOutSide(null ,true);
						break;
			}
			return;
        }
    }

    private void OffButtonTargetOutSide( System.Collections.Generic.List<int> kindList, bool isAllOk = false )
    {
        for ( int i = 0; i < _underButtons.Length; i++ )
        {
            // When isAllOk is true, the || short-circuits, so a null kindList is never read.
            ActiveSwitchButton( _underButtons[ i ].buttons[0] ,( isAllOk == true || kindList.Contains( i ) == true ) );
        }
    }

    private void ActiveSwitchButton( UIButton button ,bool on )
    {
        // Requires a UISprite on the button's own object. Disabling tints the sprite to 30 percent
        // grey, and enabling restores white.
        UISprite graph = button.GetComponent<UISprite>();
        if ( on == true )
        {
            button.enabled = true;
            graph.color = new Color( 1 ,1 ,1 );
        }
        else
        {
            button.enabled = false;
            graph.color = new Color( 0.3f ,0.3f ,0.3f );
        }
    }
}
