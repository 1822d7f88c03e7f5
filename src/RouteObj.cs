/*
 * A route point: RouteManager reads its links to neighbouring points and its display kind, and
 * Start hides every child tk2dSprite.
 */
using UnityEngine;
using System.Collections.Generic;

public class RouteObj : MonoBehaviour {
	public List<GameObject> WayOKPoint = null;
	
	public UI_HOME.ACTION_KIND_MAPROUTE displayType = UI_HOME.ACTION_KIND_MAPROUTE.NONE;
	
	// Use this for initialization
	void Start () {
		tk2dSprite[] ss = transform.GetComponentsInChildren<tk2dSprite>();
		
		foreach( tk2dSprite s in ss )
		{
			s.gameObject.SetActive( false );
		}
	}
}
