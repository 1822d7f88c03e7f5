/*
 * Scrolls a row of tiles left at 120 units per second, laying them out 250 apart starting from the
 * first tile.
 */
using UnityEngine;
using System.Collections.Generic;
public class ZimenMove : MonoBehaviour {
	[SerializeField] private List<UITexture> zimens;

	//----------------------------------------------------------
	void Update () {
		float posx = zimens [0].transform.localPosition.x;

		float num = 250;
		// Once the lead tile reaches -500 it moves to the end of the list, so the next tile, 250
		// to its right, becomes the base.
		if (posx <= -(num * 2)) {
			UITexture zi = zimens [0];
			zimens.Add (zi);
			zimens.Remove (zimens [0]);
		}

		posx = zimens [0].transform.localPosition.x;
		posx -= Time.deltaTime * 120;

		for (int i = 0; i < zimens.Count; i++) {
			Vector3 vec = zimens [i].transform.localPosition;
			vec.x = posx + num * i;
			zimens [i].transform.localPosition = vec;
		}
		return;
	}
}
//----------------------------------------------------------
