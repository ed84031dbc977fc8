/*
 * Home panel that refreshes the stored high score label each time it is shown, floored and
 * zero-padded to four digits.
 */
using UnityEngine;

public class HomePanel : GuiPanel
{
	public GuiButton startButton;
	public GuiButton creditsButton;
    public UILabel highScore;

    protected override void OnShown()
    {
        base.OnShown();
        highScore.text = ((int)Mathf.Floor(Data.Instance.persistent.highScore)).ToString("0000");
    }
}
