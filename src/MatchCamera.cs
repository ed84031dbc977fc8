/*
 * Two seconds after each enable, copies the field of view and projection matrix of targetCamera
 * onto this camera, once.
 */
using UnityEngine;
using System.Collections;

public class MatchCamera : MonoBehaviour 
{
	public Camera targetCamera;

	void OnEnable()
	{
		StartCoroutine( "Match" );
	}

	IEnumerator Match()
	{
		yield return new WaitForSeconds( 2.0f );
			
		camera.fieldOfView = targetCamera.fieldOfView;
		camera.projectionMatrix = targetCamera.projectionMatrix;
	}
}
