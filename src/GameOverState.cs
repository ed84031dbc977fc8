/*
 * Game over screen: on entry it shows the panel with a random saying, requests an ad and
 * subscribes to the panel buttons, and Exit undoes each of these and resets the camera. Play Again
 * goes to the tutorial or straight to gameplay, and Close goes to the main menu.
 */
using UnityEngine;

public class GameOverState : ApplicationStateBase 
{
	const int STOP_FTUE_THRESHOLD = 25;

	public GameoverPanel gameoverPanel;
	public TextAsset randomSayings;
	
	protected override void Enter ()
	{
		GuiManager.ShowPanel(gameoverPanel);
		ShowRandomText();

		ReferenceManager.adManager.ShowAd();
		gameoverPanel.playAgainButton.OnClicked += HandlePlayAgainClicked;
		gameoverPanel.closeButton.OnClicked += HandleCloseClicked;

	}
	
	protected override void Exit ()
	{
		ReferenceManager.cameraController.Reset();
		ReferenceManager.adManager.HideAds();
		GuiManager.HidePanel(gameoverPanel);

		gameoverPanel.playAgainButton.OnClicked -= HandlePlayAgainClicked;
		gameoverPanel.closeButton.OnClicked -= HandleCloseClicked;
	}

	private void ShowRandomText()
	{
		// Splitting on each newline character turns a CRLF pair into an empty entry between lines;
		// empty picks are retried by recursion, so the text needs at least one non-empty line.
		string[] actionAndFeedback = randomSayings.text.Split(System.Environment.NewLine.ToCharArray());
		int rand = Random.Range(0, actionAndFeedback.Length);

		// A literal backslash-n in the text becomes a real line break.
		string msg = actionAndFeedback[rand].Replace("\\n", "\n");
		if(!string.IsNullOrEmpty(msg))
			gameoverPanel.SetRandomText(msg);
		else
			ShowRandomText();
	}

	void HandlePlayAgainClicked (GuiButton button)
	{
		Debug.Log("HandlePlayAgainClicked");
		AudioController.Play("ButtonPress");
		if(Data.Instance.persistent.showFTUE)
		{
			// The tutorial keeps being offered after runs scoring under 25; a run of 25 or more,
			// for example 30, turns it off in persisted data and goes straight to Gameplay.
			if(Data.Instance.runtime.score < STOP_FTUE_THRESHOLD)
				stateMachine.ChangeState("FTUE", true);
			else
			{
				Data.Instance.persistent.showFTUE = false;
				stateMachine.ChangeState("Gameplay", true);
			}
		}
		else
		{
			stateMachine.ChangeState("Gameplay", true);
		}
	}
	
	void HandleCloseClicked (GuiButton button)
	{
		Debug.Log("HandleCloseClicked");
		AudioController.Play("ButtonPress");
		stateMachine.ChangeState("MainMenu", true);
	}
}
