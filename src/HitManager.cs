/*
 * Singleton pool of HitMain hitboxes. Awake stores the instance. HitFirstSetting must run before
 * hitAdd and creates GameConst.HIT_MAXNUM copies of the prefab. hitAdd hands out slots in
 * rotation, resetting the next one whatever its state, so when more hits are live than the pool
 * holds, the oldest is reused. HitClear destroys every box and nulls the slots, after which
 * HitFirstSetting must run again.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 攻撃ヒットのマネージャー
/// </summary>
public class HitManager : BattleObj {
    //インスタンス
    static HitManager Instance;

    // 生成数
    private int createIndex = 0;
    
    private AddHitDataBase _awakeningHitDataBase = null;

    [SerializeField]
    private HitMain originalHit;

    private List<HitMain> HitData;


    void Awake()
    {
        Instance = this;
    }
    public static HitManager GetInstance()
    {
        return Instance;
    }

    // Use this for initialization
    public void HitFirstSetting () {

        HitData = new List<HitMain>();
        createIndex = 0;

        for (int i = 0; i < GameConst.HIT_MAXNUM; i++)
        {
            HitMain hit = Instantiate(originalHit);
            HitData.Add(hit);
        }
        
	}
	
	//ビットをクリア
	public void HitClear(){
		for (int i = 0; i < GameConst.HIT_MAXNUM; i++) {

            try {
                Destroy(HitData[i].gameObject);
            }
            catch
            {
                Library.LogError("HitClear f" + i);
            }

			HitData[i] = null;
		}
	}

	//ヒットをセットします
	public HitMain hitAdd(CharaBase chara ,Vector3 point , int damage , Vector2 size, bool dead, EnemyStatus.DEAD_TYPE deadType, Vector3 holdVect, Vector3 holdRandom, int numHit, float hitTimer)
    {
        // The index moves forward before use, so the first hit after setup takes slot 1. With 3
        // slots the order is 1, 2, 0, 1.
        createIndex++;

		if(createIndex >= HitData.Count) {
			createIndex = 0;
        }

        //初期化
        try {
            // InitHit leaves the object inactive; it must be activated before HitStart so the
            // collider takes part in triggers.
            HitData[createIndex].InitHit();

        }catch { Library.LogError("HitINitErro createIndex " + createIndex); }

        HitData[createIndex].gameObject.SetActive(true);

        //データの数値を投入
        HitData[createIndex].HitStart(damage, point, size, dead, deadType, holdVect, holdRandom,chara, numHit ,hitTimer);

		return HitData[createIndex];
	}

    //オブジェクトを消す
    public void HitDataDel(int index)
    {
        HitData[index].gameObject.SetActive(false);
    }

    /// <summary>
    /// Returns true if any active HOT hitbox lies within width of point.
    /// </summary>
    public bool NearHotHit(Vector3 point , float width)
    {
        foreach( HitMain hit in HitData)
        {
            if ( hit.gameObject.activeSelf == false)
            {
                continue;
            }

            if( hit.DeadType != EnemyStatus.DEAD_TYPE.HOT)
            {
                continue;
            }
            
            // The distance uses only x and y of the hitbox's local position.
            float Distance = Vector2.Distance(hit.transform.localPosition, point );
            
            if (Distance <= width)
            {
                return true;
            }

        }

        return false;
    }
}
