using UnityEngine;

public class PlayerAnimationController : AnimationStateController
{
	// Additional Face parts animation controller
	public Animator faceParts;
	
	public void Reset()
	{
		UpdateProgress(0);
	}
	
	/// <summary>
	/// Calls the base <see cref="UpdateProgress(float)"/>
	/// </summary>
	public override void UpdateProgress (float progress)
	{
		base.UpdateProgress(progress);
	}
	
	private void MainBlink()
	{
		faceParts.ResetTrigger("Blink");
		faceParts.SetTrigger("Blink");
	}
}
