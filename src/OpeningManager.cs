/*
 * Chains the opening: the title sequence runs, its end callback starts the prolog, and the
 * prolog's end restores normal speed, marks the opening finished, saves and loads the game scene.
 * Each frame, a held touch raises the time scale to 4.5.
 */
using UnityEngine;

public class OpeningManager : MonoBehaviour
{

	[SerializeField]
	private ViewLabels openingTitleObj;
	[SerializeField]
	private ViewLabels openingPrologObj;



	private Opening_Title openingTitle;
	private Opening_Prolog openingProlog;


	// Use this for initialization
	void Start ()
	{
		openingTitle = new Opening_Title(openingTitleObj);
		openingProlog = new Opening_Prolog(openingPrologObj);


		StartCoroutine(openingTitle.TitleMove());

		// Subscribing after StartCoroutine still works because TitleMove waits eight seconds
		// before it calls OnEnd.
		openingTitle.OnEnd += () =>
		{
			StartCoroutine(openingProlog.TitleMove());
		}
		;


		openingProlog.OnEnd += () =>
		{
			Library.timeScaleChange(1.0f);
			SaveLoad.SetStoryProgress(SaveStoryTool.STORY_PROGRESS.OPENING_END);
			SaveLoad.SaveAll();
			UnityEngine.SceneManagement.SceneManager.LoadScene("game");
		}
		;

	}


	void Update ()
	{
		if (!Library.IsTouch())
		{
			Library.timeScaleChange(1.0f);
		}
		else
		{
			Library.timeScaleChange(4.5f);
		}
	}

}
