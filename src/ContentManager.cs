/*
 * Lazily created singleton that, when enabled, finds the ContentController on every loaded
 * GameObject and lets each one apply its shown state.
 */
using UnityEngine;
using System.Collections.Generic;

public class ContentManager : MonoBehaviour
{
	private static ContentManager _instance;
	public static ContentManager Instance
	{
		get
		{
			if(_instance == null)
			{
				GameObject go = new GameObject("ContentManager");
				_instance = go.AddComponent<ContentManager>();
			}
			return _instance;
		}
	}
	
	/// <summary>
	/// Each enabled instance replaces the static reference, so Instance returns the most recently
	/// enabled manager.
	/// </summary>
	void OnEnable()
	{
		_instance = this;
		
		List<ContentController> contentControllers = CatalogAllContentControl();
		
		foreach(ContentController controller in contentControllers)
		{
			controller.Initialize();
		}
	}
	
    public static List<ContentController> CatalogAllContentControl()
    {
        List<ContentController> toReturn = new List<ContentController>();
        // FindObjectsOfTypeAll also returns inactive objects and can include prefab assets, so
        // controllers on those are initialized too.
        foreach (GameObject obj in (GameObject[])Resources.FindObjectsOfTypeAll(typeof(GameObject)))
        {
            // Only these two exact flag values are skipped; objects carrying other flag
            // combinations still pass.
            if (obj.hideFlags == HideFlags.NotEditable || obj.hideFlags == HideFlags.HideAndDontSave)
                continue;

            ContentController controller = obj.GetComponent<ContentController>();

            if (controller == null) 
            	continue;

            toReturn.Add(controller);
        }
        return toReturn;
    }
}
