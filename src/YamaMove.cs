/*
 * Scrolls each listed texture left at 40 units per second and jumps it back to x 500 once it
 * reaches -600; y is left unchanged.
 */
using UnityEngine;
using System.Collections.Generic;
public class YamaMove : MonoBehaviour {
	[SerializeField] private List<UITexture> yamas;

	//----------------------------------------------------------
	void Update () {
		for (int i = 0; i < yamas.Count; i++) {

			Vector3 pos = yamas [i].transform.localPosition;
			pos.x -= Time.deltaTime * 40;

			if (pos.x <= -600) {
				pos.x = 500;
			}

			yamas [i].transform.localPosition = pos;
		}
	}
}
//----------------------------------------------------------
