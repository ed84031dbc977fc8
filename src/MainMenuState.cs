/*
 * Main menu application state. Enter shows the home panel, fires the door-closed trigger,
 * activates the door camera, shows an ad and subscribes to button events; Exit hides the panel and
 * ads and unsubscribes. Start fires the door-open trigger, plays a sound and moves the state
 * machine to FTUE. The credits buttons swap between the home and credits panels.
 */
using UnityEngine;

public class MainMenuState : ApplicationStateBase
{
	public HomePanel 		homePanel;
	public CreditsPanel		creditsPanel;
    public Animator         MainDoor;
    public GameObject       mainDoorCamera;
	
	protected override void Enter ()
	{
		GuiManager.ShowPanel(homePanel);
        MainDoor.SetTrigger("DoorClosed");
        mainDoorCamera.SetActive(true);
		ReferenceManager.adManager.ShowAd();
		
		HookEvents();
	}
	
	protected override void Exit ()
	{
		GuiManager.HidePanel(homePanel);
		ReferenceManager.adManager.HideAds();
		
		// Unhooking here keeps handlers from stacking across repeated Enter calls, which would
		// otherwise run each handler more than once per click.
		UnhookEvents();
	}
	
	private void HookEvents()
	{
		homePanel.startButton.OnClicked += HandleStartClicked;
		homePanel.creditsButton.OnClicked += HandleCreditsClicked;
		creditsPanel.closeButton.OnClicked += HandleCreditsCloseClicked;
	}
	
	private void UnhookEvents()
	{
		homePanel.startButton.OnClicked -= HandleStartClicked;
		homePanel.creditsButton.OnClicked -= HandleCreditsClicked;
		creditsPanel.closeButton.OnClicked -= HandleCreditsCloseClicked;
	}
	
	private void HandleStartClicked (GuiButton button)
	{
		Debug.Log("HandleStartClicked");
	    MainDoor.SetTrigger("DoorOpen");
        AudioController.Play("StartGame");
        stateMachine.ChangeState("FTUE", true);
	}
	
	private void HandleCreditsClicked (GuiButton button)
	{
		Debug.Log ("HandleCreditsClicked");
        AudioController.Play("ButtonPress");
		GuiManager.HidePanel (homePanel);
		GuiManager.ShowPanel (creditsPanel);
	}
	
	private void HandleCreditsCloseClicked(GuiButton button)
	{
		Debug.Log ("HandleCreditsCloseClicked");
        AudioController.Play("ButtonPress");
		GuiManager.HidePanel (creditsPanel);
		GuiManager.ShowPanel (homePanel);
	}
}
