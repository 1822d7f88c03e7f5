/*
 * Two enums: title and game flow states, and background music tracks. In each, the trailing Num or
 * Max member equals the count of entries before it.
 */
using UnityEngine;

public class GameEnum : MonoBehaviour
{
    public enum TITLE_FLOW
    {
        START_WAIT,

        START,
        GO_GAME_WAIT,

        WAIT_PUSH,
        GAME,
        GAME_END,

        GAME_END_WAIT,
        GAME_RESULT,
        GAME_OVER,
        UP_GRADE,
        Num,
    }

    public enum SOUND_TYPE_BGM
    {
        none = 0,
        battleSougen,
        boss,
        stageSelect,
        mirai,
        chanbara,
        pi,
        castle,
        dragon,

        Max
    }
}
