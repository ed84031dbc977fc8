/*
 * Moves the object about its starting local position with Perlin noise, each axis staying between
 * min and max. Awake records the start position before OnEnable starts the coroutine.
 */
using UnityEngine;
using System.Collections;

public class PerlinMovement : MonoBehaviour 
{
	public bool runOnEnable = true;

	public Vector3 min = -Vector3.one;
	public Vector3 max = Vector3.one;
	public Vector3 speed = Vector3.one;
	
	private Vector3 _offset;
	private Transform _transform;
	private Vector3 _startingPosition;
	
	void OnEnable()
	{
		if( runOnEnable )
			Run();
	}

	void Awake()
	{
		_transform = transform;
		_startingPosition = _transform.localPosition;
	}
	
	public void Run()
	{
		// A random offset per run puts each axis, and each instance, at a different point along
		// the noise.
		_offset = new Vector3( Random.Range( -100f, 100f ), Random.Range( -100f, 100f ), Random.Range( -100f, 100f ) );
		StartCoroutine( "Calculate" );
	}
	
	public void Stop()
	{
		StopCoroutine( "Calculate" );
	}
	
	IEnumerator Calculate()
	{
		// Taken once when the coroutine starts, so later edits to min or max take effect only
		// after Stop and Run.
		Vector3 range = max - min;
		
		while( true )
		{
			// Noise sampled along a row near 0 to 1, scaled by range. With min -1, max 1 and noise
			// 0.5, x ends at 0.
			float x = range.x * Mathf.PerlinNoise( ( Time.time + _offset.x ) * speed.x, 0.0f );
			float y = range.y * Mathf.PerlinNoise( ( Time.time + _offset.y ) * speed.y, 0.0f );
			float z = range.z * Mathf.PerlinNoise( ( Time.time + _offset.z ) * speed.z, 0.0f );
			
			Vector3 currentPosition = min + new Vector3( x, y, z );
			
			// Added to the starting position, so the motion is relative to where the object began.
			_transform.localPosition = currentPosition + _startingPosition;
			
			yield return null;
		}
	}
}
