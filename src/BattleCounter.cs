using UnityEngine;

public class BattleCounter : MonoBehaviour
{
	/// <summary>
	/// The counter only runs while countMode is true, and countMode is never set here.
	/// </summary>
	private float battleCounterTime;
	private bool countMode = false;
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (countMode)
		{
			battleCounterTime -= Time.deltaTime;
			if (battleCounterTime <= 0.0f)
			{
			}
		}

	}
}
