/*
 * Turns finger drags into rotation of this object about one local axis, with momentum and an
 * optional snap. While enabled it listens to the global gesture event. A drag start captures the
 * current rotation and starts SpinTo, which eases toward a target that drag updates add to.
 * Release stops the easing and hands the last frame's movement to SpinOut, which decays it with
 * friction; below the threshold, Snap may turn the child nearest the camera toward it. Coroutines
 * are started by name so StopCoroutine with the same string can cancel them.
 */
using UnityEngine;
using System;
using System.Collections;

public class DragSpinner : MonoBehaviour
{
    public event Action OnDragBegin, OnDragEnd;
    public event Action OnSpinOutBegin, OnSpinOutEnd;
    public event Action OnSnapBegin, OnSnapEnd;

    public bool enabledOnAwake = true;

    public Axis spinAxis = Axis.Y;
    public ScreenAxis controllingDragAxis;
    public float dragMultiplier = 1.0f;

    public float minVelocityBeforeSnap = 0.1f;
    public bool snapToNearest;
    public float snapTime = 0.4f;
    /// <summary>
    /// Per-frame multiplier on the spin velocity. Example: a release of 10 degrees per frame with
    /// 0.87 falls to 0.1 or below after 34 frames.
    /// </summary>
    public float friction = 0.87f;
    /// <summary>
    /// The clamp runs after friction, so a release of 80 becomes 69.6 and then 50 on the first
    /// frame.
    /// </summary>
    public float maxAngularVelocity = 50.0f;
    public Camera renderingCamera;
    public Transform closestToCamera;

    private float _angularVelocity;
    private float _releasedDeltaMove;
    private Transform _renderingCameraTransform;
    private Transform _transform;
    private Quaternion startRotation, _transformRotation;
    void Awake()
    {
        // The cached camera transform drives both the snap direction and the nearest-child search.
        if (renderingCamera == null)
        {
            renderingCamera = Camera.mainCamera;
        }
        _renderingCameraTransform = renderingCamera.transform;

        _transform = transform;
        startRotation = _transform.localRotation;

        if (enabledOnAwake)
        {
            Enable();
        }

    }

    public void Enable()
    {
        // This adds the handler to a static event; calling Enable twice subscribes twice, so each
        // gesture is handled twice.
        FingerGestures.OnGestureEvent += HandleFingerGesturesOnGestureEvent;
    }

    public void Disable()
    {
        FingerGestures.OnGestureEvent -= HandleFingerGesturesOnGestureEvent;
    }

    void OnDestroy()
    {
        // Removing the handler on destroy stops the static event from calling into a destroyed
        // component.
        Disable();
    }

    void HandleFingerGesturesOnGestureEvent(Gesture gesture)
    {
        if (gesture is DragGesture)
        {
            DragGesture dragGesture = (DragGesture)gesture;
            if (dragGesture != null)
            {
                float delta = 0;
                switch (dragGesture.Phase)
                {
                    case ContinuousGesturePhase.Started:
                        if (OnDragBegin != null){ OnDragBegin(); }

                        // The target starts from the present rotation so the first update does not
                        // jump back to an old target.
                        _transformRotation = _transform.localRotation;
                        
                        // Any spin or snap in progress is cancelled so only SpinTo writes the
                        // rotation while the finger is down.
                        StopCoroutine("SpinOut");
                        StopCoroutine("Snap");
                        StartCoroutine("SpinTo");
                        break;
                    case ContinuousGesturePhase.Updated:
                        delta = 0;
                        switch (controllingDragAxis)
                        {
                            case ScreenAxis.X:
                                // Negated: for example, a drag of +5 on screen X with multiplier 1
                                // gives -5 degrees.
                                delta = -dragGesture.DeltaMove.x * dragMultiplier;
                                break;
                            case ScreenAxis.Y:
                                delta = -dragGesture.DeltaMove.y * dragMultiplier;
                                break;
                        }
                        switch (spinAxis)
                        {
                            case Axis.X:
                                // Multiplying on the right applies the step in the object's local
                                // frame, about its own axis.
                                _transformRotation *= Quaternion.Euler(new Vector3(delta, 0, 0));
                                break;
                            case Axis.Y:
                                _transformRotation *= Quaternion.Euler(new Vector3(0, delta, 0));
                                break;
                            case Axis.Z:
                                _transformRotation *= Quaternion.Euler(new Vector3(0, 0, delta));
                                break;
                        }
                        break;
                    case ContinuousGesturePhase.Ended:
                        // Easing stops here, so any gap left between the shown rotation and the
                        // dragged target is dropped rather than closed.
                        StopCoroutine("SpinTo");

                        switch (controllingDragAxis)
                        {
                            case ScreenAxis.X:
                                // Only the final frame's movement becomes the launch velocity, in
                                // degrees per frame. A slow last frame gives little spin even
                                // after a fast drag.
                                _releasedDeltaMove = -dragGesture.DeltaMove.x * dragMultiplier;
                                break;
                            case ScreenAxis.Y:
                                _releasedDeltaMove = -dragGesture.DeltaMove.y * dragMultiplier;
                                break;
                        }
                        if (OnDragEnd != null){ OnDragEnd(); }

                        StartCoroutine("SpinOut");
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Returns the launch value from the latest release; SpinOut decays its own copy in
    /// _angularVelocity.
    /// </summary>
    public float GetDelta()
    {
        return _releasedDeltaMove;
    }

    IEnumerator SpinTo()
    {
        while(true)
        {
            // Each frame covers a deltaTime*20 share of the remaining turn, about one third at 60
            // fps. The rotation approaches the target but lands on it only when that factor
            // reaches 1.
            _transform.localRotation = Quaternion.Lerp(_transform.localRotation, _transformRotation, Time.deltaTime*20);
            yield return null;
        }
    }

    IEnumerator SpinOut()
    {
        _angularVelocity = _releasedDeltaMove;

        // need a min velocity for qualifying snap
        if(minVelocityBeforeSnap < 0.1f){minVelocityBeforeSnap = 0.1f;}
        if (OnSpinOutBegin != null){ OnSpinOutBegin(); }
        while (true)
        {
            // Velocity is per frame and not scaled by Time.deltaTime, so the spin's length in
            // seconds depends on the frame rate.
            _angularVelocity*=friction;
            _angularVelocity = Mathf.Clamp(_angularVelocity, -maxAngularVelocity, maxAngularVelocity);
            
            switch (spinAxis)
            {
                case Axis.X:
                    // Rotate with only a vector turns in local space, matching the axis used while
                    // dragging.
                    _transform.Rotate(new Vector3(_angularVelocity, 0, 0));
                    break;
                case Axis.Y:
                    _transform.Rotate(new Vector3(0, _angularVelocity, 0));
                    break;
                case Axis.Z:
                    _transform.Rotate(new Vector3(0, 0, _angularVelocity));
                    break;
            }
            // The check comes after the rotation, so the frame that drops below the threshold
            // still turns the object.
            if (Mathf.Abs(_angularVelocity) <= minVelocityBeforeSnap)
            {
                if (OnSpinOutEnd != null){ OnSpinOutEnd(); }
                if (snapToNearest)
                {
                    StartCoroutine("Snap");
                }
                yield break;
            }
            yield return null;
        }
    }

    IEnumerator Snap()
    {
        // Cleared first because LocateNearest only replaces the field. With no direct children it
        // stays null.
        closestToCamera = null;

        LocateNearest();

        // Vector from this object to the nearest child
        Vector3 snapVector = (closestToCamera.position - _transform.position);

        // Get rid of all but the horizontal components, since we want to snap horizontally
        snapVector.y = 0.0f;

        // Normalize the vectors to get the direction only
        snapVector.Normalize();

        // Vector pointing back towards the camera
        Vector3 cameraVector = _renderingCameraTransform.forward * -1;

        // Get rid of all but the horizontal components here too
        cameraVector.y = 0.0f;

        // Normalize this vector as well
        cameraVector.Normalize();

        // Get the angle between our two vectors to get the angle of rotation
        float targetAngle = Vector3.Angle(cameraVector, snapVector);

        // Get the dot product with the camera's right vector to tell us clockwise vs. counterclockwise
        float snapVectorDot = Vector3.Dot(_renderingCameraTransform.right, snapVector);
        // Both vectors have y zeroed, so the angle is measured in the world horizontal plane
        // whatever spinAxis is. Vector3.Angle gives 0 to 180, and a child to the camera's right
        // makes the turn positive while one to its left makes it negative.
        float spinDirection = (snapVectorDot >= 0.0f) ? 1 : -1;
        // Figure out our target rotation
        float targetRotationValue = targetAngle * spinDirection;

        // The turn is added to the current Euler angle on the spin axis; for example, y of 350
        // plus 30 gives 380, which Quaternion.Euler treats as 20.
        Vector3 targetRotation = _transform.localEulerAngles;
        
        switch (spinAxis)
        {
            case Axis.X:
                targetRotation.x += targetRotationValue;
                break;
            case Axis.Y:
                targetRotation.y += targetRotationValue;
                break;
            case Axis.Z:
                targetRotation.z += targetRotationValue;
                break;
        }

        // Real time makes the snap take snapTime seconds regardless of Time.timeScale.
        float startTime = Time.realtimeSinceStartup;

        if (OnSnapBegin != null){ OnSnapBegin(); }

		while(true)
        {
            // Each frame lerps from the already moved rotation by a growing fraction, so most of
            // the turn happens early. The exact assignment once the fraction reaches 1 removes
            // what remains.
            float percentage = (Time.realtimeSinceStartup - startTime) / snapTime;

			// How much should we rotate
			_transform.localRotation = Quaternion.Lerp(_transform.localRotation, Quaternion.Euler(targetRotation), percentage);

			// Are we done yet?
            if (percentage >= 1.0f)
            {
                // Properly snap us down to the exact angle
                _transform.localEulerAngles = targetRotation;
                if (OnSnapEnd != null){ OnSnapEnd(); }
            
                yield break;
            }
			
			yield return null;
		}
    }

    /// <summary>
    /// Compares world distance from the camera to each direct child, keeping the first of equal
    /// ones.
    /// </summary>
    public void LocateNearest()
    {
        float closestDistance = float.MaxValue;

        foreach (Transform child in _transform)
        {
            if (child.parent == _transform)
            {
            	float childDistance = Vector3.Distance(_renderingCameraTransform.position, child.position);
                if (childDistance < closestDistance)
                {
                    closestDistance = childDistance;
                    closestToCamera = child;          
                }
            }
        }
    }
}
