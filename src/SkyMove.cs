/*
 * Scrolls a set of textures to the left and gives each one a new random speed, height and start
 * point whenever it passes x -600.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkyMove : MonoBehaviour {
	[SerializeField] private List<UITexture> clouds;

	/// <summary>
	/// Speed for each cloud, kept in step with clouds by index, so the clouds list must not change
	/// length after Start.
	/// </summary>
	private List<float> cloudSpeed;

	//----------------------------------------------------------
	void Start () {
		cloudSpeed = new List<float>();
		for (int i = 0; i < clouds.Count;i++) {
			cloudSpeed.Add (0);
			// Parking each cloud at -5000 with speed 0 makes the first Update respawn it at once
			// with random values.
			clouds [i].transform.localPosition = new Vector3 (-5000, 0, 0);
		}
	}
	//----------------------------------------------------------

	//----------------------------------------------------------
	void Update () {
		for (int i = 0; i < clouds.Count; i++) {

			Vector3 pos = clouds [i].transform.localPosition;
			pos.x -= Time.deltaTime * cloudSpeed [i];

			if (pos.x <= -600) {
				// Integer Random.Range excludes its upper bound, so x lands in 500–954, speed in
				// 20–99 and y in 250–454.
				pos.x = 500 + Random.Range (0, 455);
				cloudSpeed[i] = Random.Range (20,100);
				pos.y = Random.Range (250, 455);
			}


			clouds [i].transform.localPosition = pos;
		}
	}
}
//----------------------------------------------------------
