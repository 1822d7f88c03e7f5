using UnityEngine;

public class uiTest : MonoBehaviour
{
	public uiTest ()
	{
	}

	/// <summary>
	/// Destroying in Awake removes the object before Start or Update of this component can run.
	/// </summary>
	void Awake()
	{
		//ここで消えるのが一番早いんじゃないかな？
		Destroy(this.gameObject);
	}

	// Update is called once per frame
	void Update ()
	{
	
	}
}
