/*
 * In-game panel that shows the floored score and tints two sets of danger sprites on the left and
 * right edges. Alpha comes from a curve scaled by maxAlpha and is clamped to 0..1. Only one side
 * is lit at a time, and both sides are cleared on initialize and on hide.
 */
using UnityEngine;

public class GameplayPanel : GuiPanel
{
	public UILabel scoreLabel;
	public GuiButton pauseButton;

    public SpriteRenderer[] leftDangerSprites;
    public SpriteRenderer[] rightDangerSprites;

    public AnimationCurve colorWeightCurve;
    public float maxAlpha;
	
	protected override void OnInitialize ()
	{
        base.OnInitialize();
        UpdateAlpha(leftDangerSprites, 0);
        UpdateAlpha(rightDangerSprites, 0);
	}
	
	public void UpdateScore()
	{
		// Format 0000 pads to at least four digits, so a score of 57.9 shows as 0057.
		scoreLabel.text = Mathf.Floor(Data.Instance.runtime.score).ToString("0000");
	}
	
	// Negative progress lights the left side, otherwise the right side
	public void UpdateProgress(float progress)
	{
        // Example: if the curve gives -0.5 and maxAlpha is 0.8, alpha is 0.4. Abs makes negative
        // curve values still give visible alpha.
        float alpha = Mathf.Abs(colorWeightCurve.Evaluate(progress)) * maxAlpha;
        // Zero progress falls to the right side.
        if (progress < 0)
        {
            UpdateAlpha(leftDangerSprites, alpha);
            UpdateAlpha(rightDangerSprites, 0);
        }
        else
        {
            UpdateAlpha(leftDangerSprites, 0);
            UpdateAlpha(rightDangerSprites, alpha);
        }
	}
	

    void UpdateAlpha(SpriteRenderer[] spriteRenderers, float alpha)
    {
        foreach (SpriteRenderer sR in spriteRenderers)
        {
            Color color = sR.color;
            // Clamping keeps alpha in the valid color range even when maxAlpha or the curve goes
            // above 1.
            color.a = Mathf.Clamp01(alpha);
            sR.color = color;
        }
    }
	
	protected override void OnHidden ()
	{
		base.OnHidden ();
        UpdateAlpha(leftDangerSprites, 0);
        UpdateAlpha(rightDangerSprites, 0);
	}
}
