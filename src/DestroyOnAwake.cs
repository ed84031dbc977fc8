/*
 * Removes its whole GameObject as soon as the component wakes.
 */
using UnityEngine;

public class DestroyOnAwake : MonoBehaviour 
{
	void Awake()
	{
		Destroy(gameObject);
	}
}
