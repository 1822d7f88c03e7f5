/*
 * Holds the view labels and end callback shared by opening sequences.
 */
using UnityEngine;
using System;

public class OpeningBase
{

	public Action OnEnd;

	protected ViewLabels objects;

	public OpeningBase(ViewLabels objs)
	{

		objects = objs;
	}

}
