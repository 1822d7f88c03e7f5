/*
 * Pools effect instances per EFFECT_TYPE. Awake publishes the static main reference and loads one
 * prefab per type from Resources/Effect/<type name>, in enum order. EffectCreate first reuses an
 * inactive instance of the type. If there is none and the pool is at its EffectConst.EffectMax
 * cap, it restarts the first instance; otherwise it instantiates a new one. Every returned effect
 * goes through EffectStart.
 */
using UnityEngine;
using System.Collections.Generic;

public class EffectManager : MonoBehaviour
{
    //エフェクトの元オブジェクトリスト
    private List<GameObject> _originalResourceObjects;
    //エフェクトのデータリスト
    private List<List<EffectMain>> _effectDataList;
    /// <summary>
    /// The most recently awoken manager. EffectMain.InitEffect parents effects under it.
    /// </summary>
    public static EffectManager main;
    private void Awake()
    {
        main = this;
        EffectResourceLoad();
    }
    //-------------------------------
    // エフェクト用プレハブ読み込み
    //-------------------------------
    private void EffectResourceLoad()
    {
        _originalResourceObjects = new List<GameObject>();
        ClearList();

        for (int num = 0; num < (int)EffectConst.EFFECT_TYPE.Num; num++)
        {
            // Enum.Parse on the number's text yields the member with that value; for example, "5"
            // gives SlashLine.
            EffectConst.EFFECT_TYPE eftype = (EffectConst.EFFECT_TYPE)System.Enum.Parse(typeof(EffectConst.EFFECT_TYPE), num.ToString());
            string effect_name = "Effect/" + eftype.ToString();    //Resources/Effectから先を入力
            GameObject _resourceObj = (GameObject)Resources.Load(effect_name);
            // A missing prefab is logged but null is still added, so list indices stay aligned
            // with enum values. Creating that type later fails at Instantiate.
            if (_resourceObj == null)
            {
                Debug.LogError("EffectManager ERR " + effect_name);
            }
            _originalResourceObjects.Add(_resourceObj);

            // リストインデックスとenumの順番が同じなのでokですよ。
        }
    }

    /// <summary>
    /// エフェクト生成
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public EffectMain EffectCreate(EffectConst.EFFECT_TYPE type)
    {
        int type_int = (int)type;
        var datas = _effectDataList[type_int];
        foreach (EffectMain efdata in datas)
        {
            if (!efdata.gameObject.activeSelf)
            {
                return EffectStart(efdata);
            }
        }

        int effectMax = EffectConst.EffectMax[type_int];
        // With Aura capped at 4 and all four active, a fifth request restarts datas[0], the first
        // instance created, and cuts off whatever it was showing.
        if (datas.Count >= effectMax)
        {
            return EffectStart(datas[0]);
        }

        GameObject newObj = GameObject.Instantiate(_originalResourceObjects[type_int]);
        newObj.transform.parent = transform;
        // Names are the type plus its pool index, such as "Aura0".
        newObj.name = type.ToString() + datas.Count;

        EffectMain newData = newObj.GetComponent< EffectMain>();
        // 初回にパラメータをセット
        newData.InitEffect();
        datas.Add(newData);
        return EffectStart(newData);
    }

    /// <summary>
    /// エフェクトOFF
    /// </summary>
    public void EffectOff()
    {

        foreach (List<EffectMain> items in _effectDataList)
        {
            foreach (EffectMain ef in items)
            {
                // Resets every pooled effect to inactive but keeps the instances for reuse.
                ef.InitEffect();
            }
        }
    }

    /// <summary>
    /// エフェクトの全クリア
    /// </summary>
    public void EffectClear()
    {
        foreach (List<EffectMain> items in _effectDataList)
        {
            foreach (EffectMain ef in items)
            {
                // Destroys every instance and rebuilds empty lists; the loaded prefabs stay in
                // _originalResourceObjects.
                Destroy(ef.gameObject);
            }
        }

        ClearList();
    }

    /// <summary>
    /// エフェクトのデータリスト取得
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public List<EffectMain> GetEffectDataList(EffectConst.EFFECT_TYPE type) {
        return _effectDataList[((int)type)];
    }

    private EffectMain EffectStart(EffectMain efdata)
    {
        // Reset first so no state carries over from the last use, then activate so Update runs,
        // then call EffectStart to run OnStart.
        efdata.InitEffect();
        efdata.gameObject.SetActive(true);
        efdata.EffectStart();
        return efdata;
    }

    private void ClearList()
    {
        _effectDataList = new List<List<EffectMain>>();
        for (int num = 0; num < (int)EffectConst.EFFECT_TYPE.Num; num++)
        {
            _effectDataList.Add(new List<EffectMain>());
        }
    }

}
