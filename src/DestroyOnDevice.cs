using UnityEngine;

public class DestroyOnDevice : MonoBehaviour
{
	void Awake()
	{
		Destroy(gameObject);
	}
}
