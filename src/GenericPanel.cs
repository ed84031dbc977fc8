/*
 * A GuiPanel whose show and hide hooks are both empty.
 */
using UnityEngine;

public class GenericPanel : GuiPanel 
{
	protected override void OnShown()
	{

	}
	
	protected override void OnHidden()
	{

	}
}
