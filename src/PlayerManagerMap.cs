/*
 * Moves the party around the town map along RouteManager paths. SettingFirstMap chooses a start
 * point and first destination from the static First_Point_Type, places every player at the start
 * and sends them on. MoveTargetTownRoute then handles each new destination: it refreshes
 * startWayObj from where the lead character is heading, asks RouteManager for a path from
 * startWayObj to the target and gives it to every player. Choosing the current destination again
 * makes the party enter the building there instead. The instance is published in Start, so
 * GetInstance returns null before that.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// プレイヤーが動くときの挙動を管理する
/// </summary>
public class PlayerManagerMap : MonoBehaviour
{
    private static PlayerManagerMap main;

    //メインスタート開始位置となるポイント（これ重要。スタートポイントがこれから先のキャラの始点になる）
    private RouteObj startWayObj;
    //キャラ達が向かうポイント
    private RouteObj targetWayObj;

    public enum FIRST_POINT_TYPE
    {
        TITLE,
        TOWN,
        AZITO,
        BATTLE,
    }

    /// <summary>
    /// Static, so it outlives this object and can be set before it exists; SettingFirstMap reads
    /// it.
    /// </summary>
    public static FIRST_POINT_TYPE First_Point_Type = FIRST_POINT_TYPE.TITLE;

    //移動制限
    private bool movementRestriction = false;

    void Start()
    {
        main = this;
    }

    //マップの設定を初期化
    public void SettingFirstMap()
    {
        //初期位置から行先をセットしつつ行先を指定
        RouteObj startObj = null;
        RouteObj firstObj = null;
        // TOWN and BATTLE share a start and destination; for AZITO the start and first destination
        // are the same camp point.
        switch (First_Point_Type)
        {
            case FIRST_POINT_TYPE.TITLE:
                startWayObj = RouteManager.GetInstance().GetRouteObj(RouteManager.TownRouteNames.PointTitle.ToString());
                startObj = RouteManager.GetInstance().GetRouteObj(RouteManager.TownRouteNames.PointTitle.ToString());
                firstObj = RouteManager.GetInstance().GetRouteObj(RouteManager.TownRouteNames.PointFirst.ToString());
                break;
            case FIRST_POINT_TYPE.TOWN:
            case FIRST_POINT_TYPE.BATTLE:
                startWayObj = RouteManager.GetInstance().GetRouteObj(RouteManager.TownRouteNames.PointFirst.ToString());
                startObj = RouteManager.GetInstance().GetRouteObj(RouteManager.TownRouteNames.PointFirst.ToString());
                firstObj = RouteManager.GetInstance().GetRouteObj(RouteManager.TownRouteNames.WayShop.ToString());
                break;

            case FIRST_POINT_TYPE.AZITO:
                startWayObj = RouteManager.GetInstance().GetRouteObj(RouteManager.TownRouteNames.PointCamp.ToString());
                startObj = RouteManager.GetInstance().GetRouteObj(RouteManager.TownRouteNames.PointCamp.ToString());
                firstObj = RouteManager.GetInstance().GetRouteObj(RouteManager.TownRouteNames.PointCamp.ToString());
                break;
        }

        //キャラの初期位置を設定
        CharaBase[] players = PlayerManager.GetInstance().getPlayers();
        for (int i = 0; i < players.Length; i++)
        {
            if (players[i] == null)
            {
                continue;
            }
            // Every player is placed at startObj. The move below passes notUpdate, so the
            // startWayObj just chosen is not replaced from the characters' previous paths.
            players[i].MapSetting(startObj);
        }

        //行先をセット
        MoveTargetTownRoute(firstObj, true);

    }


    //マップ移動に変更
    public void OnMapMode()
    {
        CharaBase[] players = PlayerManager.GetInstance().getPlayers();
        for (int i = 0; i < players.Length; i++)
        {
            if (players[i] == null)
            {
                continue;
            }
            players[i].getMapMove().OnMapMove();
        }
    }

    //プレーヤーのマップ移動を解除（ゲーム終了時に使う）
    public void OffMapMode()
    {
        CharaBase[] players = PlayerManager.GetInstance().getPlayers();
        for (int i = 0; i < players.Length; i++)
        {
            if (players[i] == null)
            {
                continue;
            }
            players[i].getMapMove().OffMapMove();
        }

        StopMapMove();
    }

    //移動ストップ
    public void OnEventStop()
    {
        CharaBase[] players = PlayerManager.GetInstance().getPlayers();
        for (int i = 0; i < players.Length; i++)
        {
            if (players[i] == null)
            {
                continue;
            }
            players[i].getMapMove().OnEventStop();
        }
    }
    //移動ストップ解除
    public void OffEventStop()
    {
        CharaBase[] players = PlayerManager.GetInstance().getPlayers();
        for (int i = 0; i < players.Length; i++)
        {
            if (players[i] == null)
            {
                continue;
            }
            players[i].getMapMove().OffEventStop();
        }
    }

    /// <summary>
    /// 目的地をセットして移動を開始する
    /// </summary>
    public void MoveTargetTownRoute(RouteObj wayObj, bool notUpdate = false)
    {
        //決めた行き先に対して移動し始めた場合の始点情報を更新する
        if (!notUpdate)
        {
            // Updating here, before the same-destination check, means even a repeated choice of
            // the current destination refreshes startWayObj.
            UpdateMoveStartRoute();
        }

        // Choosing the current destination again does not re-plan. A target whose displayType is
        // NONE is ignored; otherwise the party enters the building only when the waypoint nearest
        // players[0] is the target. For example, choosing the shop twice while still walking does
        // nothing, and choosing it again after arriving enters it. wayObj must be non-null once a
        // target is set, and players[0] must be filled.
        CharaBase[] players = PlayerManager.GetInstance().getPlayers();
        //目的地が同じだったら建物に入る
        if (targetWayObj != null && wayObj.name == targetWayObj.name)
        {
            //目的地が街か何も置かれてない場合は何もしない
            if (targetWayObj.displayType == UI_HOME.ACTION_KIND_MAPROUTE.NONE)
            {
                return;
            }
            //建物の近くにいた場合は建物に入る
            if (RouteManager.GetInstance().getNearWayObj(players[0].transform.localPosition).name == targetWayObj.name)
            {
                //建物に入る
                ActionInBuildings();
                return;
            }
            return;
        }

        //目的地を確定させて移動する
        targetWayObj = wayObj;
        // Running movement is stopped before the new path from getStartWayPoint to the target is
        // handed to every player, and the characters are made visible again.
        StopMapMove();
        SetWayTargets(RouteManager.GetInstance().SetUpWayAndReturn(targetWayObj, getStartWayPoint()));
        PlayerManager.GetInstance().DisplayCharacter(true);
    }

    /// <summary>
    /// 建物への出入りを作動させる
    /// </summary>
    private void ActionInBuildings()
    {
        StopMapMove();
        foreach (CharaBase chara in PlayerManager.GetInstance().getPlayers())
        {
            if (chara == null)
            {
                continue;
            }
            chara.getMapMove().ActionInBuilding();
        }
    }

    // マップのどこかへ向かう設定をセットする
    private void SetWayTargets(List<GameObject> wayPoints)
    {
        foreach (CharaBase chara in PlayerManager.GetInstance().getPlayers())
        {
            if (chara == null)
            {
                continue;
            }
            chara.getMapMove().SetMoveWayTarget(wayPoints);
        }
    }

    //マップ移動を解除する（予約解除）
    private void StopMapMove()
    {
        CharaBase[] players = PlayerManager.GetInstance().getPlayers();
        for (int i = 0; i < players.Length; i++)
        {
            if (players[i] == null)
            {
                continue;
            }
            players[i].getMapMove().stopWayMove();
        }
    }

    // インスタンス取得（パブリック）
    public static PlayerManagerMap GetInstance()
    {
        return main;
    }

    /// <summary>
    /// 指定した地点を取得する
    /// </summary>
    /// <returns></returns>
    public RouteObj getStartWayPoint()
    {
        return startWayObj;
    }

    //移動するときの目的地を取得する
    public RouteObj getTargetWayObj()
    {
        return targetWayObj;
    }

    /// <summary>
    /// 決めた行き先に対して移動し始めた場合の始点情報を更新する
    /// 建物から移動することもあるかもしれないのでそのための救済もある
    /// </summary>
    public void UpdateMoveStartRoute()
    {
        //最初のキャラクターを表す
        CharaBase chara = PlayerManager.GetInstance().getPlayers()[0];
        // Only the first slot is consulted, and startWayObj is kept when it is empty or has no
        // waypoint it is heading to. Otherwise the start becomes the route object nearest that
        // waypoint, so a new path begins where the party is going rather than where it set out.
        if (chara == null)
        {
            return;
        }

        //今向かっている道
        GameObject nowTargetObj = chara.getMapMove().GetNowTargetWay();
        if (nowTargetObj != null)
        {
            Vector3 basePos = chara.getMapMove().GetNowTargetWay().transform.localPosition;
            RouteObj baseObj = RouteManager.GetInstance().getNearWayObj(basePos);
            startWayObj = baseObj;
        }
    }

    /// <summary>
    /// マップを展開させることができるかチェック
    /// </summary>
    public bool CheckAllBuilding_Erase()
    {
        CharaBase[] players = PlayerManager.GetInstance().getPlayers();
        for (int i = 0; i < players.Length; i++)
        {
            // Empty slots do not block the check, so a fully empty party returns true.
            if (players[i] != null && players[i].getMapMove().GetTownRouteStatus() != CharaBase_ActionTownRoute.TOWN_ROUTE_STATUS.BUILDING_ERASE)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// 移動制限の切り替え
    /// </summary>
    public void SwitchingMovementRestriction(bool flag)
    {
        movementRestriction = flag;
    }
}
