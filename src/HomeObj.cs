using UnityEngine;

/// <summary>
/// Base for home scene objects; StartObj runs each time home opens, and subclasses override it.
/// </summary>
public class HomeObj : MonoBehaviour {

	/// <summary>
	/// Starts the object.
	/// HomeIsOpenTitleOrHome()　が呼ばれたら発動
	/// </summary>
	public virtual void StartObj(){
	}



}
