/*
 * A BattleManager subclass that adds no members of its own.
 */
using UnityEngine;

public class NormalBattleManager : BattleManager {

}
