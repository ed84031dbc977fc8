/*
 * Declares marker found and lost events that pass the handler itself to subscribers.
 */
using UnityEngine;
using iarSDK.iOS;
using iarSDK;
using System;



public class ARTargetEventHandler : MonoBehaviour
{
    public event Action<ARTargetEventHandler> OnMarkerFound;
    public event Action<ARTargetEventHandler> OnMarkerLost;
}
