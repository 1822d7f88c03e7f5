/*
 * Help screen built in OnStart. It sets up a commentary window, fills a list of help entries
 * grouped under section headers, and creates one scroll-view row per entry. Header entries become
 * plain title rows, while every other entry becomes a button whose click shows that entry's
 * message in the commentary window. The close button closes this screen and opens the settings
 * screen.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_HELP : UIBase {
	public static UI_HELP main;
	
	[SerializeField]
	private UIButton CloseButton;
	
	private CommentaryWindow commentaryWindow;
	
	[SerializeField]
	private UIScrollView helpScrollView;
	
	[SerializeField]
	private ViewLabels helpButtonOriginal;
	
	[SerializeField]
	private ViewLabels titleOriginal;
	
	/// <summary>
	/// Filled in OnStart in display order; each row's position and its button's stored index both
	/// come from the entry's place in this list.
	/// </summary>
	private List<HelpData> _helpDataList = null;
	
	/// <summary>
	/// One help list entry; titleFlag marks a section header, whose message is never shown because
	/// header rows get no click handler.
	/// </summary>
	public class HelpData
	{
		public HelpData( string title , string msg , bool titleFlag = false )
		{
			this.title = title;
			this.msg = msg;
			this.titleFlag = titleFlag;
		}
		
		public string title{ get; private set;}
		public string msg{ get; private set;}
		public bool titleFlag{ get; private set;}
	}
	
	public override void OnStart( UIManager manager )
	{
		base.OnStart( manager );
		
		// Created once here and reused by every help button click to show the selected message.
		commentaryWindow = manager.CreateCommentaryWindow( gameObject );
		
		commentaryWindow.SettingCommentary( "帮助" , "欢迎来到「勇者VS恶龙」的世界!\n在这里，有什么不明白的事我会免费为你回答\n你要心存感激才行" );
		
		commentaryWindow.GetComponent<UIPanel>().depth = 300;
		
		commentaryWindow.SettingCharaAnime( "Home_Help" );
		
		commentaryWindow.EraseTalkButton();
		
		_helpDataList = new List<HelpData>();
		
		#region 戰斗相關
		_helpDataList.Add( new HelpData( "战斗相关" , string.Empty , true ) );
		_helpDataList.Add( new HelpData( 
			"选择敌人" , 
			"点击敌人即可对敌人进行攻击\n已经学会的技能会自动使用"
		) );
		_helpDataList.Add( new HelpData( 
			"奥义" , 
			"奥义能量槽满槽之后就能发动奥义！点击下方的奥义按键即可！可以一举扭转战局！" 
		) );
		
		_helpDataList.Add( new HelpData( 
			"战斗胜败" , 
			"击败敌方BOSS即可获得胜利\n战斗中，HP会随时间减少，受到敌人攻击也会减少。HP降到0后即算失败\n最大HP可通过「道具」或提升Lv来增加", 
			false 
		) );
		
		_helpDataList.Add( new HelpData( 
			"「大型BOSS」攻略" , 
			"大型BOSS各个部位的HP是分开的\nBOSS是有弱点的，找出弱点进行攻击\n命中弱点可造成5倍的伤害" 
		) );
		#endregion
		
		#region 戦闘以外
		_helpDataList.Add( new HelpData( "任务相关" , string.Empty , true ) );
		
		// StageLankText is indexed 0 to 3 below, so that table needs at least four entries or
		// OnStart throws.
		_helpDataList.Add( new HelpData( 
			StageDataBase.StageLankText[ 0 ] + "任务" , 
			"这是任何时候都可以进入的任务\n会有「道具」掉落，且完成后会有其他各种任务解锁。" 
		) );
		_helpDataList.Add( new HelpData( 
			StageDataBase.StageLankText[ 1 ] + "任务" , 
			"虽然挑战次数有限制但要培养角色这是最合适不过的了！想要变强的话就来完成培养任务吧！\n" 
		) );
		_helpDataList.Add( new HelpData( 
			StageDataBase.StageLankText[ 1 ] + "任务洗牌" , 
			"可选择的培养关卡没有后\n可点击洗牌按键，替换成其他培养关卡\n每隔30分钟可洗牌一次" 
		) );
		
		_helpDataList.Add( new HelpData( 
			StageDataBase.StageLankText[ 3 ] + "任务" , 
			"可以挑战BOSS战，即使失败也可以重复挑战\n战胜BOSS后任务的种类会增加\n最终BOSS是德拉莫斯！" 
		) );
		
		
		_helpDataList.Add( new HelpData( 
			StageDataBase.StageLankText[ 2 ] + "任务" , 
			"之前打倒过的BOSS会来复仇\n进行通常任务或培养任务时\n偶尔会发生。会掉落稀有「道具」" 
		) );
		
		
		_helpDataList.Add( new HelpData( 
			"任务Lv重置" , 
			"各个任务每次完成后Lv都会上升。\n如果难度大到无法通关了，可以选择将Lv重置。1日可以重置5次，或者可以使用宝珠来重置。" 
		) );
		
		// The [ff0000]...[-] markup is NGUI label colour syntax and draws that phrase in red.
		_helpDataList.Add( new HelpData( 
			"任务Lv的好处" , 
			"任务的Lv即使上升[ff0000]掉落率也不会变化[-]。但敌人的HP会增加，如果想要赚经验值，则敌人的Lv越高越好。" 
		) );
		
		_helpDataList.Add( new HelpData( 
			"速通" , 
			StageDataBase.StageLankText[ 1 ] + "任务和通常任务中，如果在HP还剩3分之2以上的状态下通关，报酬会变为3倍！不过敌人的Lv也会上升3倍\n如果有这个实力可以挑战一下" 
		) );
		
		_helpDataList.Add( new HelpData( 
			StageDataBase.StageLankText[ 1 ] + "任务的详情" , 
			string.Empty , 
			true 
		) );
		
		_helpDataList.Add( new HelpData( 
			"经验值任务" , 
			"可获得大量经验值的任务。任务Lv上升后获得的经验值会更多，所以只要实力足够，建议不重置Lv"
		 ) );
		
		_helpDataList.Add( new HelpData( 
			"角色任务" , 
			"可获得相应角色的技能的任务。习得技能后战斗力会大幅上升！如果获得已经习得的技能则可以觉醒，进一步增加实力！" 
		) );
		
		_helpDataList.Add( new HelpData( 
			"技能书任务" , 
			"可获得用于技能习得的技能书的任务。尽量多多觉醒技能吧" 
		) );
		
		_helpDataList.Add( new HelpData( 
			"金钱任务" , 
			"可获得大量金钱的任务！使用金钱可以提升技能Lv！" 
		) );
		#endregion
		
		#region キャラ
		_helpDataList.Add( new HelpData( "角色成长相关" , string.Empty , true ) );
		
		_helpDataList.Add( new HelpData( 
			"角色Lv提升" , 
			"任务通关后造成了多少战斗伤害\n就能获得多少经验值。获得一定量的经验值后Lv就会提升！\nLv提升后攻击力，HP也会提升。提升一定的Lv后技能最大Lv也会提升" 
		) );
		
		_helpDataList.Add( new HelpData( 
			"「技能强化」" , 
			"通过编成>技能强化\u00A0可使用金钱提升技能Lv。技能Lv提升后该角色的所有技能火力都会提升！最大值为Lv÷6+3" 
		) );
		
		_helpDataList.Add( new HelpData( 
			"「技能习得」" , 
			"通过编成>技能习得\u00A0可习得技能。拿到技能书后立刻就使用吧！建议优先给尚未习得技能的角色学习" 
		) );
		
		
		_helpDataList.Add( new HelpData( 
			"「技能觉醒」" , 
			"通过任务入手技能或通过技能习得学习技能时，如果角色已经拥有该技能，则觉醒率会提升。达到100％后就会觉醒！觉醒后不但火力会提升，还能以一定的概率触发特殊效果。" 
		) );
		#endregion
		
		#region ガチャ
		_helpDataList.Add( new HelpData( 
			"民家扭蛋" , 
			"进入「扭蛋」界面，可进行免费的「民家扭蛋」。可以获得「道具」。「道具」只要放在身上就能提升攻击力或HP等。民家扭蛋每隔1小时可以抽1次，多多利用吧！" 
		) );
		
		_helpDataList.Add( new HelpData( 
			"城堡扭蛋" , 
			"使用「宝珠」可以抽取「城堡扭蛋」。运气好的话可以获得传说中的专用武具哦！即便只抽到普通物品也能大幅提升能力值，抽到重复的物品时「道具」Lv会提升！" 
		) );
		
		
		_helpDataList.Add( new HelpData( 
			"道具收集" , 
			"通常任务获得的「道具」也建议多多收集。虽然效果较小但积少成多嘛！「复仇任务」掉落的道具比较强，但掉落率不高" 
		) );
		
		
		_helpDataList.Add( new HelpData( 
			"道具Lv的上升值" , 
			"道具Lv上升后性能可提升20%" 
		) );
		#endregion
		
		#region 覚醒技
		_helpDataList.Add( new HelpData( "觉醒技能" , string.Empty , true ) );
		
		_helpDataList.Add( new HelpData( 
			"会心" , 
			"一定概率发生，增加输出伤害\n觉醒等级提升后伤害增加量更多" 
		) );
		
		_helpDataList.Add( new HelpData( 
			"防御降低" , 
			"一定概率发生，使敌人受到的伤害增加\n效果可叠加，最大可达到2倍\n效果持续8秒" 
		) );
		
		_helpDataList.Add( new HelpData( 
			"攻击降低" , 
			"一定概率发生，使敌人的攻击伤害降低\n效果可叠加，最大可降低到1/2\n效果持续10秒" 
		) );
		
		_helpDataList.Add( new HelpData( 
			"眩晕" , 
			"一定概率发生，使敌人的攻击槽停止增长\n停止时间受觉醒等级及技能的影响\n大概在1秒左右！" 
		) );
		
		
		_helpDataList.Add( new HelpData( 
			"BOSS的无效化" , 
			"巨型BOSS能以一定几率\n无效化觉醒技能效果" 
		) );
		#endregion
		
		// main is assigned only after the list is built, so code reading it gets null until
		// OnStart has run.
		main = this;
		
		type = UIEnum.UI_TYPE.UI_HELP;
		
		CloseButton.onClick.Clear();
		
		CloseButton.onClick.Add( new EventDelegate( ()=>
		{
            SoundManager.main.Play( SoundManager.SOUND_TYPE.select , false , 1f , 0.8f );
            
            Close();
            
            UIManager.getInstance().UI_Open( UIEnum.UI_TYPE.UI_SETTING );
        } ) );
		
		for( int i = 0 ; i < _helpDataList.Count ; i++ )
		{
			HelpData tmpHel = _helpDataList[ i ];
			
			ViewLabels tmpObj = null;
			
			if( tmpHel.titleFlag == true )
			{
				tmpObj = GameObject.Instantiate( titleOriginal );
			}else{
				tmpObj = GameObject.Instantiate( helpButtonOriginal );
			}
			
			tmpObj.transform.parent = helpScrollView.transform;
			
			// Headers take a slot of the same height as buttons. Rows sit at y = -45 - 165*i, so
			// entry 0 is at -45 and entry 1 at -210.
			tmpObj.transform.localPosition = new Vector3( 0,( ( -45 ) + i * ( -165 ) ) , 0 );
			
			tmpObj.transform.localScale = new Vector3( 1 , 1 , 1 );
			
			tmpObj.labels[ 0 ].text = tmpHel.title;
			
			if( tmpHel.titleFlag == false )
			{
				UIButton buttonObj = tmpObj.buttons[ 0 ];
				
				// The button keeps its list index in its name, and the click handler parses it
				// back to pick the message.
				buttonObj.name = i.ToString();
				
				buttonObj.onClick.Clear();
				
				buttonObj.onClick.Add( new EventDelegate( ()=>
				{
					SoundManager.main.Play( SoundManager.SOUND_TYPE.select , false , 1f , 0.8f );
					
					commentaryWindow.SettingCommentary( "帮助" , _helpDataList[ int.Parse( buttonObj.name ) ].msg );
				} ) );
			}
		}
		
		// Hiding the templates after copying leaves the copies active; hiding them first would
		// make each copy start hidden too.
		helpButtonOriginal.gameObject.SetActive( false );
		
		titleOriginal.gameObject.SetActive( false );
		
		// Resets the scroll view after all rows are added, so it is positioned against the new
		// content.
		helpScrollView.ResetPosition();
	}
}
