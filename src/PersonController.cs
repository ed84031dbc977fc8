/*
 * A person placed beside the player. An instance that has not been spawned by the time Start runs
 * destroys itself, so only copies placed through Spawn survive. Spawn parents it to a placeholder
 * and mirrors it on x when its designed look direction differs from the one its slot needs.
 */
using UnityEngine;

public class PersonController : MonoBehaviour
{
	public LookDirection DesignedLookDirection;
	public string name;
	private bool _spawned = false;
	
	void Start()
	{
		if(!_spawned)
			Destroy(this.gameObject);
	}
	
	public void Spawn(Transform location, LookDirection targetLookDirection)
	{
		_spawned = true;
		
		transform.parent = location;
		transform.localPosition = Vector3.zero;
		transform.localRotation = Quaternion.identity;
		
		if(DesignedLookDirection == targetLookDirection)
		{
			transform.localScale = Vector3.one;	
		}
		else
		{
			transform.localScale = new Vector3(-1,1,1);	
		}
	}
	
	public void DeSpawn()
	{
		Destroy(this.gameObject);	
	}
	
	public void ThingsJustGotAkward()
	{
		Debug.Log("Things Just Got Akward with " + name);
		ReferenceManager.audioManager.GotAkwardWithPerson(name);
	}
}
