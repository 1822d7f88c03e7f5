/*
 * Scrolls the prolog message up over 37 seconds. From 35 seconds a black sprite fades in over
 * about one second, and one second after that OnEnd is called.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class Opening_Prolog : OpeningBase
{
	const int OBJECT_MSG = 0;
	const int OBJECT_FADE = 1;


	public Opening_Prolog(ViewLabels objs) : base(objs) { }
	public IEnumerator TitleMove()
	{
		{
			GameObject objMove = objects.objs[OBJECT_MSG].gameObject;
			iTween.MoveTo(objMove, iTween.Hash("y", 200, "islocal", true, "time", 37f, "easeType", iTween.EaseType.linear));
		}

		yield return new WaitForSeconds(35f);

		float coler = 0;
		while (true)
		{
			SpriteRenderer fadeSprite = objects.objs[OBJECT_FADE].GetComponent<SpriteRenderer>();
			fadeSprite.color = new Color(0, 0, 0, coler);
			coler += Time.deltaTime;
			if (coler >= 1)
			{
				break;
			}
			yield return null;

		}


		yield return new WaitForSeconds(1.0f);
		// OnEnd must have a handler by now, since invoking a null delegate throws.
		OnEnd();
	}
}
