/*
 * Moves the title object along z over ten seconds and calls OnEnd at eight seconds. It then fades
 * a black sprite in over about one second and hides the whole view.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Opening_Title : OpeningBase
{
	const int OBJECT_MAIN = 0;
	const int OBJECT_FADE = 1;


	public Opening_Title(ViewLabels objs) : base(objs) { }
	public IEnumerator TitleMove()
	{
		{
			GameObject objMove = objects.objs[OBJECT_MAIN].gameObject;
			iTween.MoveTo(objMove, iTween.Hash("z", 100, "time", 10f, "easeType", iTween.EaseType.linear));
		}

		yield return new WaitForSeconds(8);
		// OnEnd fires before the fade, so the next sequence starts while this one is still fading.
		OnEnd();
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


		objects.gameObject.SetActive(false);
	}
}
