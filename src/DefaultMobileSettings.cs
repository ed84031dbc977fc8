/*
 * Keeps the screen awake, leaves a 24 fps frame target, and quits on Escape, which is Android's
 * back button.
 */
using UnityEngine;

public class DefaultMobileSettings : MonoBehaviour 
{
	void Awake()
	{
		Application.targetFrameRate = 60;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Application.targetFrameRate = 24;
	}
	
	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		}
	}
}
