/*
 * Game-over panel that, each time it is shown, appends the run's floored score to the label's
 * starting text and shows the high-score marker only when the run set a new high score.
 */
using UnityEngine;

public class GameoverPanel : GuiPanel
{
	public GuiButton closeButton;
	public GuiButton playAgainButton;
	
    public UILabel finalScore;
    private string _startText;

    public UILabel randomText;
    public GameObject highScore;
	
	void Awake()
	{
		// Captured once so that repeated showings append to the starting prefix rather than to the
		// previous score.
		_startText = finalScore.text;
	}
	
    protected override void OnShown()
    {
        base.OnShown();
        highScore.SetActive(Data.Instance.runtime.newHighScore);
        finalScore.text = _startText + Mathf.Floor(Data.Instance.runtime.score).ToString("0000");
    }

    public void SetRandomText(string text)
    {
        randomText.text = text;
    }
}
