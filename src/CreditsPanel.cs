/*
 * Credits panel that opens an external web page in the system browser whenever its team button is
 * clicked.
 */
using UnityEngine;

public class CreditsPanel : GuiPanel
{
	public GuiButton closeButton;
    [SerializeField] private GuiButton _teamButton;
	
	void Awake()
    {
		_teamButton.OnClicked += HandleTeamButtonClicked;
	}

	void HandleTeamButtonClicked (GuiButton button)
	{
		Application.OpenURL("http://www.studio.example");
	}
}
