/*
 * Initialize caches this GameObject and activates or deactivates it to match isShown.
 */
using UnityEngine;

public class ContentController : MonoBehaviour
{
	public bool isShown;
	GameObject _gameObject;
	
	public void Initialize()
	{
		_gameObject = gameObject;
		if(isShown)
		{
			_gameObject.SetActive(true);
		}
		else
		{
			_gameObject.SetActive(false);
		}
	}
}
