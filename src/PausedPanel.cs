/*
 * Pause panel that, when shown or when mute is clicked, switches between the muted and unmuted
 * indicators using the stored mute flag and shows the high score as four digits.
 */
using UnityEngine;

public class PausedPanel : GuiPanel
{
	public GuiButton closeButton;
	public GuiButton mainMenuButton;
	
	[SerializeField] private UILabel 		_scoreLabel;
	 [SerializeField] private GuiButton 		_muteButton;
	
	[SerializeField] private GameObject 	_mutedHolder;
	 [SerializeField] private GameObject 	_unmutedHolder;
	
	public System.Action					OnMuteClicked;
	
	protected override void OnInitialize ()
	{
		base.OnInitialize ();
		_muteButton.OnClicked += HandleMutePressed;
	}
	
	protected override void OnShown ()
	{
		base.OnShown ();
		UpdateUI();
	}
	
	void HandleMutePressed (GuiButton button)
	{
		if(OnMuteClicked != null)
			OnMuteClicked();
		
		// Runs after the callback, so the indicators reflect whatever the listener changed in the
		// stored mute flag.
		UpdateUI();
	}
	
	public void UpdateUI()
	{
		_mutedHolder.SetActive(Data.Instance.persistent.muted);
		_unmutedHolder.SetActive(!Data.Instance.persistent.muted);
		
        _scoreLabel.text = ((int)Mathf.Floor(Data.Instance.persistent.highScore)).ToString("0000");
	}
}
