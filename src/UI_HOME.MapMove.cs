/*
 * Switches the home map between its town and stage halves. ChangeMapMove hides both halves, places
 * the player on a named route and moves the camera, then after about one second shows one half
 * again. It is an IEnumerator, so its steps after the first yield run only while a caller iterates
 * it, for example as a coroutine. TownObjOn and StageObjOn also set RouteManager's isDungeon flag
 * to match the half that is shown.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 町とダンジョンのマップ切り替えを行います。
/// </summary>
public class UI_HOME_MapMove
{
    private GameObject townObj;
    private GameObject stageObj;
    private UI_HOME uI_HOME;

    public UI_HOME_MapMove( UI_HOME uI_Home, GameObject townOBJ, GameObject stageOBJ )
    {
        uI_HOME = uI_Home;
        townObj = townOBJ;
        stageObj = stageOBJ;
    }

    public IEnumerator ChangeMapMove( bool dungeon )
    {
        townObj.gameObject.SetActive( false );
        stageObj.gameObject.SetActive( false );

        // With dungeon true, the player goes to the WayTutorial route, the camera to x 0, and the
        // town half is shown at the end. With false, the player goes to WayDungeonExit, the camera
        // to HOME_MAP_DUNGEON_CENTER, and the stage half is shown.
        if ( dungeon )
        {
            RouteObj targetObj = RouteManager.GetInstance().GetRouteObj( RouteManager.TownRouteNames.WayTutorial.ToString() );
            PlayerManagerMap.GetInstance().MoveTargetTownRoute( targetObj ,false );
            CameraManager.getInstance().moveCamera( new Vector3( 0f ,0f ,0f ) );
        }
        else
        {
            RouteObj targetObj = RouteManager.GetInstance().GetRouteObj( RouteManager.TownRouteNames.WayDungeonExit.ToString() );
            PlayerManagerMap.GetInstance().MoveTargetTownRoute( targetObj ,false );
            CameraManager.getInstance().moveCamera( new Vector3( GameConst.HOME_MAP_DUNGEON_CENTER ,0f ,0f ) );
        }

        PlayerManager.GetInstance().DisplayCharacter( true );

        yield return new WaitForSeconds( 0.5f );

        PlayerManager.GetInstance().DisplayCharacter( true );

        yield return new WaitForSeconds( 0.5f );

        // Movement restriction is switched only after both half-second waits, once the player and
        // camera have been placed.
        PlayerManagerMap.GetInstance().SwitchingMovementRestriction( true );

        if ( dungeon )
        {
            TownObjOn();
        }
        else
        {
            StageObjOn();
        }
    }

    public void TownObjOn()
    {
        RouteManager.GetInstance().isDungeon = false;
        townObj.gameObject.SetActive( true );
        stageObj.gameObject.SetActive( false );
    }

    public void StageObjOn()
    {
        RouteManager.GetInstance().isDungeon = true;
        townObj.gameObject.SetActive( false );
        stageObj.gameObject.SetActive( true );
    }
}
