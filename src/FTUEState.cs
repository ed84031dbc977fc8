/*
 * Tutorial state: on entry it resets the camera, eye, player animation and sweat, shows the
 * tutorial panel after startDelay and changes to Gameplay after startDelay plus ftueTime. A mouse
 * click or more than one touch skips ahead, and stopping the coroutines first keeps the timer from
 * changing state a second time.
 */
using UnityEngine;
using System.Collections;

public class FTUEState : ApplicationStateBase {

	public FTUEPanel ftuePanel;
	public float startDelay = 1;
	public float ftueTime = 4;

	protected override void Enter ()
	{
		ReferenceManager.cameraController.Reset();
		ReferenceManager.eyeController.Reset();
		ReferenceManager.playerAnimationController.Reset();
		ReferenceManager.sweatManager.CoolThatShitDown();
		
		StartCoroutine("StartFTUE");
		StartCoroutine("WaitForFTUE");
	}
	
	protected override void Exit ()
	{
		GuiManager.HidePanel(ftuePanel);	
	}

	IEnumerator StartFTUE()
	{
		yield return new WaitForSeconds(startDelay);
		GuiManager.ShowPanel(ftuePanel, 0);
	}

	IEnumerator WaitForFTUE()
	{
		yield return new WaitForSeconds(startDelay);
		
		yield return new WaitForSeconds(ftueTime);
		stateMachine.ChangeState("Gameplay", true);
	}

	void Update()
	{
		if(isRunning == false)
			return;

		// One finger alone does not skip; it takes two or more touches or a mouse click.
		if(Input.GetMouseButtonDown(0) || Input.touchCount > 1)
		{
			StopAllCoroutines();
			stateMachine.ChangeState("Gameplay", true);
		}
	}
}
