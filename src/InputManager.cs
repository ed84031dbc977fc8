/*
 * Each frame turns every touch into screen coordinates normalized to 0..1 on both axes and raises
 * OnLeftDown or OnRightDown when the touch falls in the matching rect, passing true only on the
 * touch's first frame. A point inside both rects raises both events.
 */
using UnityEngine;
using System;

public class InputManager : MonoBehaviour
{
	public Rect leftAreaRect;
	public Rect rightAreaRect;

	public event Action<bool> OnLeftDown;
	public event Action<bool> OnRightDown;

	private void Update()
	{
		foreach(Touch touch in Input.touches)
		{
			ProcessInputPos(new Vector3(touch.position.x / Screen.width, touch.position.y / Screen.height), touch.phase == TouchPhase.Began);
		}
	}

	private void ProcessInputPos(Vector3 pos, bool start)
	{
		if(leftAreaRect.Contains(pos) && OnLeftDown != null)
			OnLeftDown(start);

		if(rightAreaRect.Contains(pos) && OnRightDown != null)
			OnRightDown(start);
	}
}
