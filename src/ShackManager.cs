/*
 * Keeps a static instance and shakes all assigned camera objects together for half a second, then
 * puts each back at its parent-relative origin.
 */
using UnityEngine;

public class ShackManager : MonoBehaviour
{

  private static ShackManager main;

  [SerializeField]
  private GameObject[] cameras;

  // Use this for initialization
  void Start()
  {
    main = this;
  }

  /// <summary>
  /// main取得
  /// </summary>
  /// <returns></returns>
  public static ShackManager getInstance()
  {
    return main;
  }

  /// <summary>
  /// シェイク
  /// </summary>
  /// <param name="power"></param>
  public void shake(float power)
  {
    for (int count = 0; count < cameras.Length; count++)
    {
      iTween.ShakePosition(cameras[count], iTween.Hash("x", power, "y", power, "time", 0.5f));
    }
    // InitPosition runs when the 0.5 s shake ends and sets local position to zero, clearing any
    // offset the shake leaves.
    Invoke("InitPosition", 0.5f);
  }

  private void InitPosition()
  {
    for (int count = 0; count < cameras.Length; count++)
    {
      cameras[count].transform.localPosition = Vector3.zero;
    }
  }
}
