/*
 * Panel whose FTUEFinished method raises a callback and does nothing when no listener is attached.
 */
using UnityEngine;

public class FTUEPanel : GuiPanel
{	
	public System.Action OnFTUEFinished;
	
	public void FTUEFinished()
	{
		if(OnFTUEFinished != null)
			OnFTUEFinished();
	}
}
