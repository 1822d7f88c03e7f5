using UnityEngine;

/// <summary>
/// RankingObject has no behaviour of its own.
/// </summary>
public class RankingObject : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
