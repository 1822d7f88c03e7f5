/*
 * Shows the boss of the first saved raid stage on the home map. On each start it loads the boss
 * prefabs from the Resources "Boss" folder once and finds the one named after the raid stage's
 * boss type. It keeps, replaces or creates the shown copy, then places it at the origin in
 * home-map mode. The raid path objects are switched on while a raid exists, and switched off, with
 * the boss removed, when none does.
 */
using System.Collections.Generic;
using UnityEngine;

public class HomeBossManager : HomeObj {
    private BossObj[] bossOriginal;

    private BossObj craftedBoss=null;
    // Use this for initialization
    public override void StartObj()
    {	
		base.StartObj();
        
        if(bossOriginal==null)
        {
            bossOriginal = Resources.LoadAll<BossObj>("Boss");
           
        }

        List<int> raidList = SaveLoad.getRaidStageList();
        // Only the first raid stage in the saved list is shown.
        if(raidList.Count>=1)
        {
            int raidStageId = raidList[0];
            StageDataBase raidData=StageDataBaseManager.getInstance().GetStage(raidStageId);

            foreach (BossObj bossobj in bossOriginal)
            {
                string name = raidData.bossType.ToString();
                // Prefabs are matched by exact name against the boss type's enum name.
                if (bossobj.name == name)
                {
                    // An existing boss of the same type (its copy's name carries the clone suffix)
                    // is kept as is; a different type is destroyed before the new one is made.
                    if (craftedBoss != null) 
                    {
                        if (craftedBoss.name != name + "(Clone)")
                        {
                            deleteBoss();
                        }
                        else
                            break;
                    }
                    craftedBoss=Instantiate(bossobj);
                    break;
                }
            }
            // A kept boss is re-parented and reset as well, so this runs for both a kept and a new
            // copy.
            craftedBoss.transform.parent = transform;
            craftedBoss.transform.localPosition = new Vector3(0, 0, 0);
            craftedBoss.SettingHomeMapMode();

            foreach (GameObject way in RaidWay)
            {
                way.gameObject.SetActive(true);
            }
        }
        else
        {
            if (craftedBoss != null)
            {
                deleteBoss();
            }
            foreach (GameObject way in RaidWay)
            {
                way.gameObject.SetActive(false);
            }
        }
    }

    private void deleteBoss()
    {
        Destroy(craftedBoss.gameObject);
        craftedBoss = null;
    }

    [SerializeField]
    private List<GameObject> RaidWay;
}
