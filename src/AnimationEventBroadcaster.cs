/*
 * Passes a string or float handed to its two public methods on to subscribers as an event,
 * together with this GameObject as the sender. It can log each call first when debug is on. With
 * no subscribers, a call does nothing beyond that optional log.
 */
using System;
using UnityEngine;

public class AnimationEventBroadcaster : MonoBehaviour
{
    public bool debug;
    public event Action<GameObject,string> OnBroadcastedString;
    public event Action<GameObject,float> OnBroadcastedFloat;
	
	public void BroadcastString(string eventName)
	{
		if(debug) { Debug.Log("Broadcasting animation event: " + eventName + " from " + gameObject.name); }
		if(OnBroadcastedString != null) { OnBroadcastedString(gameObject, eventName); }
	}
	
	public void BroadcastFloat(float value)
	{
		if(debug) { Debug.Log("Broadcasting animation event: " + value + " from " + gameObject.name); }
		if(OnBroadcastedFloat != null) { OnBroadcastedFloat(gameObject, value); }
	}
}
