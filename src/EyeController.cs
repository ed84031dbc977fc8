using UnityEngine;

public class EyeController : AnimationStateController
{
	public void Reset()
	{
		UpdateProgress(0);
		animator.CrossFade(STATE_IDLE, 0);
	}

	/// <summary>
	/// Calls the base <see cref="UpdateProgress(float)"/>
	/// </summary>
	public override void UpdateProgress (float progress)
	{
		base.UpdateProgress(progress);
	}
}
