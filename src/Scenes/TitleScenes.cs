using UnityEngine;

/// <summary>
/// The scenes "title" (build index 0) and "opening", as their Unity scenes held them.
/// </summary>
public static class TitleScenes
{
	public static void BuildTitle()
	{
		SceneParts.Add<FadeMove>("Fade");
		SceneParts.Add<UI_Title>("UI_Title");
	}

	public static void BuildOpening()
	{
		SceneParts.Add<FadeMove>("Fade");
		OpeningManager opening = SceneParts.Add<OpeningManager>("OpeningManager");
		SceneParts.Set(opening, "openingTitleObj", OpeningView("OpeningTitle", opening.transform));
		SceneParts.Set(opening, "openingPrologObj", OpeningView("OpeningProlog", opening.transform));
	}

	// objs[0] is what moves, objs[1] the black sprite that fades in over it.
	private static ViewLabels OpeningView(string name, Transform parent)
	{
		ViewLabels view = SceneParts.View(name, parent, objs: new[] { "Move", "Fade" });
		view.objs[1].AddComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
		return view;
	}
}
