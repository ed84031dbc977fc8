/*
 * Declares marker found and lost events plus public fields for tracking state, a lost-marker
 * timeout and a custom projection matrix.
 */
using UnityEngine;
using System;
using iarSDK;
using iarSDK.iOS;

public class ARManager : MonoBehaviour
{
	public event Action<ARTargetEventHandler> OnMarkerFound;
	public event Action<ARTargetEventHandler> OnMarkerLost;
	
	public bool isTracking;
	public float lostMarkerTimeout;
	public Matrix4x4 customProjection;
}
