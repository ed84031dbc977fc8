// Stand-in for the FingerGestures library, a small working replacement: the first subscriber brings
// up a recognizer that turns a one-finger touch into a drag.
using UnityEngine;

public enum ContinuousGesturePhase { None, Started, Updated, Ended }

public class Gesture { }

public class DragGesture : Gesture
{
	public ContinuousGesturePhase Phase { get; internal set; }
	public Vector2 DeltaMove { get; internal set; }
}

public static class FingerGestures
{
	public delegate void GestureEventHandler(Gesture gesture);

	static GestureEventHandler handlers;
	static DragRecognizer recognizer;

	public static event GestureEventHandler OnGestureEvent
	{
		add
		{
			if (recognizer == null) recognizer = new GameObject("FingerGestures").AddComponent<DragRecognizer>();
			handlers += value;
		}
		remove { handlers -= value; }
	}

	internal static void Raise(Gesture gesture)
	{
		if (handlers != null) handlers(gesture);
	}

	internal static void Reset()
	{
		handlers = null;
		recognizer = null;
	}
}

// DeltaMove is the pixels moved since the last frame.
class DragRecognizer : MonoBehaviour
{
	Vector2 _last;
	bool _dragging;

	void Update()
	{
		if (Input.touchCount != 1)
			return;
		Touch touch = Input.touches[0];
		var gesture = new DragGesture { DeltaMove = _dragging ? touch.position - _last : Vector2.zero };
		_last = touch.position;
		if (touch.phase == TouchPhase.Began)
		{
			_dragging = true;
			gesture.Phase = ContinuousGesturePhase.Started;
		}
		else if (!_dragging)
			return;
		else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
		{
			_dragging = false;
			gesture.Phase = ContinuousGesturePhase.Ended;
		}
		else
			gesture.Phase = ContinuousGesturePhase.Updated;
		FingerGestures.Raise(gesture);
	}
}
