using UnityEngine;

//manually set the render queue of an object at start:
public class RenderQueueSetter : MonoBehaviour
{
	//offset allows the copied material to be 1000, 2000, 3000 etc, while being offset for custom rendering.
	public int offset;
	public RenderQueue queue = RenderQueue.Geometry;
	void Awake ()
	{
		// Only the first shared material is set here, and since it is shared, every renderer using
		// it changes too.
		renderer.sharedMaterial.renderQueue = (int)queue + offset; 
	}
	public void SetRenderQueue()
	{
		foreach(Material mat in renderer.sharedMaterials)
		{
			// Queue plus offset, e.g. an offset of 5 lands five slots after the chosen queue.
			mat.renderQueue = (int)queue + offset;
		}
	}
}
