/*
 * Drives one character's SmoothMoves bone animation. ChangeAnimeation plays a clip by name and
 * skips a repeat of the current clip unless animeGo is set. Before playing, it records the Base
 * bone's position, and 0.01 s later AnimeMoveInit shifts the object by that offset. Start
 * registers UserTrigger so each trigger tag reaches the CharaBase given through SetCharaBase.
 * Update keeps the shadow under the Base bone, and TurnCheck, setColor and DiaPlayShadow set
 * facing, bone colour and shadow visibility.
 */
using UnityEngine;

public class animeBase : MonoBehaviour
{
	/// <summary>
	/// Num sits after Slash, so its value (11) equals the count of members before it, None
	/// included.
	/// </summary>
	public enum PartType {
		None = 0,
		Body,
		Head,
		Head2,
		R_Hand,
		R_Weapon,
		L_Hand,
		Partu1,
		R_Leg,
		L_Leg,
		Slash,
		Num,
	}
	
	public SmoothMoves.BoneAnimation charaAnimation = null;
	private string motionName = string.Empty;
	
	
	/// <summary>
	/// Member names double as clip names: the AnimeType overload plays name.ToString(), so kamae
	/// plays the clip "kamae".
	/// </summary>
	public enum AnimeType{
		wait = 0,
		walk,
		kamae,
		dash,
		back,
		
		victory,
		victory_loop,
		
		Num,
	};
	
	//アニメーション再生に基づく
	public enum AnimeStep{
		Anime_Normal = 0,
		Anime_Tame,		//溜めのフレーム・押している間アニメは止まる
		Anime_Event,
		Anime_Hit,
		Anime_Hit_End,
		Anime_End,
		
		Num,
	};
	
	/// <summary>
	/// Looked up as a bone for the move offset and the shadow, so each clip needs a bone with
	/// exactly this name.
	/// </summary>
	public const string BASE_NAME = "Base";
	public const string BODY_NAME = "body";
	public const string WEAPON_NAME = "weapon";
	public const string TRIGGER_NAME = "Trigger";
	public const string AT_NAME = "getAnimeTag";

	public const string Hit_NAME = "Hit";
	
	BoxCollider myBoxCollider;
	BoxCollider skillHit;

	/// <summary>
	/// Base bone position captured in ChangeAnimeation and added to the transform later by
	/// AnimeMoveInit.
	/// </summary>
	private Vector3 MoveInitPoint = Vector3.zero;

	/// <summary>
	/// Reset to Anime_Normal in firstWeponAnimeLoad; otherwise changed only through
	/// setAnimetionStep.
	/// </summary>
	private AnimeStep AnimaterStep = AnimeStep.Anime_Normal;

	private Vector3 returnPoint = Vector3.zero;
	private bool returnMove = false;

	/// <summary>
	/// Tag strings; UserTrigger itself passes each trigger's tag through unchanged to
	/// CharaBase.ActionMove.
	/// </summary>
	public const string tag_Awaking = "awakening";
	public const string tag_Damage = "damage";
	public const string tag_Attack = "attack";
	public const string tag_end = "end";
	public const string tag_effect = "ef_";
	public const string tag_effectMy = "effectMy";
	public const string tag_effectEnemy = "effectEnemy";
	public const string tag_effectFree = "effectFree";

	public const string tag_slash_l_down = "slash_l_down";		//消えるエフェクト払い
	public const string tag_slash_l_upper = "slash_l_upper";	//のぼる　エフェクト払い

	public const string tag_visionStart = "visionStart";
	public const string tag_visionEnd = "visionEnd";

	public const string tag_hold_x = "hold_x_";		// アニメーションをとる間そのキャラのXをとどめる + か - になる
	public const string tag_hold_y = "hold_y_";		// アニメーションをとる間そのキャラのYをとどめる + か - になる
	public const string tag_pointAdd_x = "pointAdd_x_";		// アニメーションをとる間そのキャラにポインドを足す(とどめるほうが先)
	public const string tag_pointAdd_y = "pointAdd_y_";		// アニメーションをとる間そのキャラにポインドを足す(とどめるほうが先)
	//エフェクトのスケール
	public const string tag_efAdd_x = "efAdd_x_";
	public const string tag_efAdd_y = "efAdd_y_";
	public const string tag_efAdd_z = "efAdd_z_";
	//エフェクトの増減
	public const string tag_efScale_x = "efScale_x_";
	public const string tag_efScale_y = "efScale_y_";

	public const string tag_efPattern_ = "efPattern_";		// ダメージエフェクトの色

	public const string tag_shake = "shake_";		// いろいろ揺らす

	public const string tag_hitNum = "hitNum_";		// 通常攻撃の弾数
	public const string tag_se = "se_";				// SEを鳴らす
	public const string tag_Power = "Power_";		// 攻撃力表示
	public const string tag_HitSize = "HitSize_";		// 攻撃の発生判定サイズ
	public const string tag_HitTargetEnemy = "HitTargetEnemy";
	public const string tag_HitTargetPlayer = "HitTargetPlayer";
	public const string tag_HitTargetParts = "HitTargetParts_";		// 攻撃の発生パーツ

	public const string tag_effectSize = "effectSize_";		//エフェクトのスケールの最大値
	public const string tag_effectAngle = "effectAngle_";		//エフェクトの角度
	public const string tag_effectRandPoint = "effectRandPoint_";		//エフェクトの角度ランダム

	public const string tag_dead_type = "dead_type_";			//敵が死ぬエフェクト切り替え

	public const string tag_holdRandPointX = "holdRandPointX_";		// アニメーションをとる間そのキャラのXランダム
	public const string tag_holdRandPointY = "holdRandPointY_";		// アニメーションをとる間そのキャラのYをランダム

	public const string tag_blowX = "blowX_";		// 吹き飛ばす
	public const string tag_blowY = "blowY_";		// 吹き飛ばす
	public const string tag_blowRandX = "blowRandX_";		// 吹き飛ばすX
	public const string tag_blowRandY = "blowRandY_";		// 吹き飛ばすY

	public const string tag_aura = "aura_";			//オーラ

	public const string tag_auraErase = "auraErase";			//オーラ消す

	//アニメーション分けｔ見るアニメタグ
	private string[] Animation_tag;

	//ずっと更新
	private int animation_IndexNow = 0;
	//アニメーションが変わった時のみ
	private int animation_Index = 0;
	private int Trigger_attack = 0;

	//キャラベースの参照
	private CharaBase charaBaseObj = null;

	bool isNotColor = false; //ONにすると色変化をしないとかそういうの

	bool okAttack = false;
	public void SetCharaBase(CharaBase chara){
		charaBaseObj = chara;
	}
	
	// Use this for initialization
	void Start () {

		// charaAnimation must be assigned before Start, because the registration dereferences it.
		firstWeponAnimeLoad();
	}
	
	// Update is called once per frame
	void Update () {
		shadowUpdate();

	}
	
	public void AnimeMoveInit()
	{
		// Adds the recorded offset to the local position; when localScale.x is zero or negative, x
		// is mirrored, e.g. offset (10, 5, 0) with x scale -1 moves by (-10, 5, 0).
		Vector3 tra = MoveInitPoint;

		Vector3 charaScale = this.transform.localScale;
		if(charaScale.x > 0.0f){
		}else {
			//プレイヤーを突き抜けちゃいます
			tra.x = tra.x * -1.0f;
		}

		this.transform.localPosition = new Vector3(this.transform.localPosition.x + tra.x,
		                                      this.transform.localPosition.y + tra.y,
		                                      this.transform.localPosition.z + tra.z);
	}

	private void weaponUpdate()
	{
	}
	
	//何か初回ロードをしたい場合ここに書いてます
	public void firstWeponAnimeLoad()
	{

				AnimaterStep = AnimeStep.Anime_Normal;


		// Without this registration, no trigger tag from the clips reaches CharaBase.
		charaAnimation.RegisterUserTriggerDelegate(UserTrigger);

	}
	
	public AnimeStep getAnimetionStep()
	{
		return AnimaterStep;
	}

	public void setAnimetionStep(AnimeStep step)
	{
		AnimaterStep = step;
	}

	public bool getAttackFrame()
	{
		return false;
	}

	
	public string getAnimeName()
	{
		// Last name passed to ChangeAnimeation, set even when a repeat is skipped; it stays empty
		// while charaAnimation is null.
		return nowAnime.ToString();
	}


	
	public bool getokAttack()
	{
		return okAttack;
	}
	
	public void initAttackFrame()
	{
		okAttack = false;
	}
	 
	public void TestAku()
	{
		charaAnimation.SwapBoneTexture("zenbody" , "zen" , "chara_Base_2" , "void" , "void");
	}
	
	//アニメーションの切り替え方が違ったぁー・・？
	public void ChangeAnimeation(AnimeType name , bool turn = false , bool turnChange = false , bool animeGo = false)
	{
		
		ChangeAnimeation(name.ToString() , turn , turnChange , animeGo);
		
	}
	
	//アニメーション再生（オリジナルなのでアニメータとは違う仕様）
	public void ChangeAnimeation(string name , bool turn = false , bool turnChange = false , bool animeGo = false)
	{
		
		if(charaAnimation == null){ return; }
		
		string next = name;
		nowAnime = next;
		
		// nowAnime is set before this check, so a skipped call leaves both names equal; animeGo
		// forces a replay of the same clip.
		if(!animeGo && nowAnime == oldAnime){ return; }
		
		//開始時点の座標を取っておく(アニメーションで動いた分を戻す)
		//ただプレイヤーの場合向きが変わる時位置も変えないと変になる
		
			
		MoveInitPoint = charaAnimation.GetBoneTransform(BASE_NAME).localPosition;

		//動いたことにして、実際は再生中の値を取るためのウエイト
		Invoke("AnimeMoveInit" , 0.01f);


		// AnimeMoveInit is invoked by its name as a string, so renaming that method stops the
		// offset from being applied.
		oldAnime = nowAnime;
		charaAnimation.Play(next);

	}
	
	//反転
	public void TurnCheck(bool turn)
	{
		float x;
		// The absolute x scale becomes the size for both axes: turn gives (-|x|, |x|, 1),
		// otherwise (|x|, |x|, 1); e.g. x = -2 with turn false yields (2, 2, 1), and the old y and
		// z are dropped.
		x = charaAnimation.transform.localScale.x;
		
		float y;
		y = charaAnimation.transform.localScale.y;
		
		float xx = x;
		if(xx < 0.0f){ xx = xx * -1; }
		//2013/11/11追記確認
		if(turn){ 
			x = -xx; 
			y = xx;
		}else{
			x = xx;
			y = xx;
		}
		
		charaAnimation.transform.localScale = new Vector3( x , y , 1.0f );
	}
	
	float nowAlphe = 1.0f;
	public void setColor(float r , float g , float b)
	{
		// Opaque overload: alpha 1.
		setColor(r , g , b , 1.0f);
	}
	
	//カラーをセットする
	public void setColor(float r , float g , float b , float a)
	{
		nowAlphe = a;
		// Applies one colour to every bone listed in mBoneSource; nowAlphe keeps the last alpha
		// passed in.
		for(int i = 0;i < charaAnimation.mBoneSource.Length;i++)
		{
			string boneName = charaAnimation.mBoneSource[i].boneName;
			charaAnimation.SetBoneColor(boneName , new Color(r , g , b , a) , 1.0f);
		}
	}
	
	
	private string nowAnime = string.Empty;
	private string oldAnime = string.Empty;
	private int CharaIndex = -1;
	
	//SmoothMoves対応
	//User Dispatch Triggerで呼び出す基本
	public void UserTrigger(SmoothMoves.UserTriggerEvent userTriggerEvent)
	{
		
		//キャラ側に値を投げる（砲弾発射とかチャージ色変化）
		charaBaseObj.ActionMove( userTriggerEvent.tag );
		
	}
	
	/*共通*/
	
	/// <summary>
	/// ボーン名からボーンのポイントを割り出す
	/// </summary>
	/// <returns>The move point.</returns>
	/// <param name="Parts">Parts.</param>
	public Vector3 GetMovePoint(string Parts)
	{
		return charaAnimation.GetBoneTransform(Parts).localPosition;
	}
	
	public static void setAlphe(SmoothMoves.BoneAnimation anime , Color col)
	{
		// Tints the whole mesh at once and turns on updateColors.
		anime.SetMeshColor(col);
		anime.updateColors = true;
	}

	[SerializeField]
	private tk2dSprite shadow = null;			//影
	bool deadShadow = false;					//死亡影演出中フラグ
	bool deadShadowMae = false;					//死亡影演出中だったか
	void shadowUpdate()
	{
		// Runs only after both the shadow sprite and the CharaBase are set.
		if(shadow != null && charaBaseObj != null){
			Vector3 basePoint = GetMovePoint(animeBase.BASE_NAME);
			Vector3 animePlus = charaBaseObj.getAnimePlusePoint(animeBase.BASE_NAME);	//アニメーション移動分
			Vector3 point = shadow.transform.localPosition;
			// The shadow stays at y -28 and follows the Base bone's x at 1.5 times its value.
			point.y = -28.0f;
			point.x = basePoint.x * 1.5f;
			
			shadow.transform.localPosition = point;
			
			// Shrinks as the Base bone rises: y 0 gives scale 1, y 100 gives 0.5, y 300 gives
			// 0.25.
			float scaleY = 1.0f / (1.0f + (basePoint.y / 100.0f));
			
			Vector3 scale = shadow.transform.localScale;
			scale.x = scaleY;
			scale.y = scaleY;
			shadow.transform.localScale = scale;
		}
	}
	
	public void DiaPlayShadow( bool diaplay)
	{
		if(shadow != null){
			// Only shows or hides the object; shadowUpdate keeps positioning it either way.
			shadow.gameObject.SetActive(diaplay);
		}
	}
}
