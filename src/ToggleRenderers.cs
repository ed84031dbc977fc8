using UnityEngine;

//Toggle renderers on the children of game objects to de-clutter the editor:
public class ToggleRenderers : MonoBehaviour
{
	public bool enableOnAwake = true;
	
	void OnEnable()
	{
		if(!enableOnAwake)
			return;
		
		Renderer[] childrenRenderers = GetComponentsInChildren<Renderer>();
		foreach(Renderer child in childrenRenderers)
		{
			child.enabled = true;
		}
		
		// Runs once: after enabling every child renderer found, the component removes itself, so
		// re-enabling the object later does nothing.
		Destroy(this);			
	}
}
