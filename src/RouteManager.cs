/*
 * Holds the town and dungeon route points found under this object and answers queries on them: the
 * nearest usable point to a position, a point by name, and a walk between two points built by
 * following each point's WayOKPoint links. Start registers the instance returned by GetInstance
 * and collects the RouteObj children, so every other method needs Start to have run first. The
 * Story and Tutorial methods switch the quest, shop and tutorial points on or off. This also
 * changes what getNearWayObj can return, because it skips inactive points.
 */
using UnityEngine;
using System.Collections.Generic;

public class RouteManager : MonoBehaviour {

	public enum TownRouteNames
	{
		None , 
		PointTitle , 
		PointFirst , 
		WayCenter1 , 
		WayCenter2 , 
		PointShop , 
		PointCamp ,
		PointRank ,
		WayShop , 
		PointQuest , 
		PointDungeonExit , 
		PointTutorial , 
		WayDungeonExit , 
		WayTutorial ,
	}

	/// <summary>
	/// Filled once in Start with the RouteObj components under this transform that are active at
	/// that moment. Points hidden later stay in the list and are filtered out by activeSelf.
	/// </summary>
	private List<RouteObj> MovePoint = null;
	
	private static RouteManager main = null;
	
	private float inputStopTimer = 0f;
	
	private bool inputStop = false;

    public bool isDungeon = false;
	
	// Use this for initialization
	void Start () {
		main = this;
		
		MovePoint = new List<RouteObj>();
		
		RouteObj[] r = transform.GetComponentsInChildren<RouteObj>();
		
		foreach( RouteObj rr in r )
		{
			MovePoint.Add( rr );
		}
	}
	
	// Update is called once per frame
	void Update () {
		// A set stop flag also freezes the countdown; the timer runs down only while inputStop is
		// false.
		if( inputStop == true ) return;
		
		if( inputStopTimer > 0 ){
			inputStopTimer-=Time.deltaTime;
			return;
		}
		
		if( Library.IsTouch() == true )
		{
		}
	}
	
	public void SetInputStopTimer( float timer )
	{
		inputStopTimer = timer;
	}
	
	public void SetInputStop( bool flag )
	{
		inputStop = flag;
	}
	
	public RouteObj getNearWayObj( Vector3 point )
	{
		float minDis = 100000;
		
		RouteObj t = null;
		foreach( RouteObj rr in MovePoint )
		{
			if( rr.gameObject.activeSelf == false ) continue;

            // Points with local x above 400 belong to the dungeon and all others to the town; a
            // point at exactly 400 is skipped in both modes.
            if( isDungeon == true )
            {
                if( rr.transform.localPosition.x <= 400f )
                {
                    continue;
                }
            }else{
                if( rr.transform.localPosition.x >= 400f )
                {
                    continue;
                }
            }

            float dis = Vector2.Distance( rr.transform.localPosition , point );

            // Only points within 250 count, so a point 260 away is never returned even when it is
            // the nearest. With no match the result is null.
            if (dis <= 250f )
            {
                if (dis < minDis)
                {
                    minDis = dis;

                    t = rr;
                }
            }
		}
		return t;
	}
	
	public static RouteManager GetInstance()
	{
		return main;
	}
	
	public RouteObj GetRouteObj( string name )
	{
		for( int i = 0 ; i < MovePoint.Count ; i++ )
		{
			if( MovePoint[ i ].name == name ) return MovePoint[ i ];
		}
		
		return null;
	}

    /// <summary>
    /// Builds the path backwards from targetPoint. Each step looks at the current point's links and
    /// picks the one closest to startPoint, skipping points already in the list and points whose
    /// displayType is not NONE (startPoint itself is allowed). The chosen point goes to the front
    /// of the list. The loop stops on reaching startPoint, at a dead end, or after 100 steps, so
    /// the list reads from start to target only when startPoint was reached.
    /// </summary>
    public List<GameObject> SetUpWayAndReturn( RouteObj targetPoint , RouteObj startPoint )
    {
        List<GameObject> new_WayOKPoint = new List<GameObject>();

        RouteObj currentObj = targetPoint;

        new_WayOKPoint.Add( targetPoint.gameObject );

        int loopCount = 0;

        for (; ; )
        {
            float min = 222220;
            GameObject minObj = null;
			
            for (int i = 0; i < currentObj.WayOKPoint.Count; i++)
            {
                bool flg_post = false;
                foreach (GameObject obj in new_WayOKPoint)
                {
                    // Points are matched by name, so two points sharing a name count as the same
                    // point.
                    if (obj.name == currentObj.WayOKPoint[i].name)
                    {
                        flg_post = true;
                    }
                }

                if (currentObj.WayOKPoint[i].GetComponent<RouteObj>().displayType != UI_HOME.ACTION_KIND_MAPROUTE.NONE
                    && startPoint.name != currentObj.WayOKPoint[i].name)
                {
                    flg_post = true;
                }

                if (flg_post)
                {
                    continue;
                }

                float sDis = Vector2.Distance(startPoint.transform.localPosition, currentObj.WayOKPoint[i].transform.localPosition);
				
                if (min > sDis)
                {
                    min = sDis;
                    minObj = currentObj.WayOKPoint[i];
                }
            }

            if( minObj == null )
            {
                break;
            }
			
			new_WayOKPoint.Insert( 0 , minObj );

            if (minObj.name == startPoint.name)
            {
                break;
            }

            currentObj = minObj.GetComponent<RouteObj>();

            loopCount++;

            if (loopCount >= 100)
            {
                break;
            }
        }

        return new_WayOKPoint;
    }

    /// <summary>
    /// ストーリーモード用やどのルート()
    /// </summary>
    public void StoryYadoGo()
    {
        MovePoint.Find(x => x.name == TownRouteNames.PointQuest.ToString()).gameObject.SetActive(false);
        MovePoint.Find(x => x.name == TownRouteNames.PointShop.ToString()).gameObject.SetActive(false);
        MovePoint.Find(x => x.name == TownRouteNames.PointTutorial.ToString()).gameObject.SetActive(false);
    }

    /// <summary>
    /// ストーリーモード用
    /// </summary>
    public void StoryBattleGo()
    {
        MovePoint.Find(x => x.name == TownRouteNames.PointQuest.ToString()).gameObject.SetActive(true);
        MovePoint.Find(x => x.name == TownRouteNames.PointShop.ToString()).gameObject.SetActive(false);
        MovePoint.Find(x => x.name == TownRouteNames.PointTutorial.ToString()).gameObject.SetActive(false);
    }

    /// <summary>
    /// ストーリーモード用
    /// </summary>
    public void StoryBossBattleGo()
    {
        MovePoint.Find(x => x.name == TownRouteNames.PointQuest.ToString()).gameObject.SetActive(true);
        MovePoint.Find(x => x.name == TownRouteNames.PointShop.ToString()).gameObject.SetActive(false);
        MovePoint.Find(x => x.name == TownRouteNames.PointTutorial.ToString()).gameObject.SetActive(false);
    }

    /// <summary>
    /// ストーリーモード用
    /// </summary>
    public void TutorialEnd()
    {
        MovePoint.Find(x => x.name == TownRouteNames.PointQuest.ToString()).gameObject.SetActive(true);
        MovePoint.Find(x => x.name == TownRouteNames.PointShop.ToString()).gameObject.SetActive(true);
        MovePoint.Find(x => x.name == TownRouteNames.PointTutorial.ToString()).gameObject.SetActive(true);
    }
}
