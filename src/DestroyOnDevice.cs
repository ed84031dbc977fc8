/*
 * Removes its game object at wake-up in any player build and keeps it only when running in the
 * editor.
 */
using UnityEngine;

public class DestroyOnDevice : MonoBehaviour
{
	void Awake()
	{
		if(!Application.isEditor)
			Destroy(gameObject);
	}
}
