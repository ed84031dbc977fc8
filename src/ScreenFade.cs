using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// One full-screen colour overlay, drawn over everything else in OnGUI.
/// </summary>
public class ScreenFade : MonoBehaviour
{
	static ScreenFade _instance;
	Color _color;
	
	/// <summary>
	/// Fades the overlay's alpha from start to end over duration, after delay. The overlay is made
	/// when none is up, and removes itself at the end when asked.
	/// </summary>
	public static void Fade(Color color, float startAlpha, float endAlpha, float duration, float delay, bool destroyWhenComplete, Action completeCallback = null)
	{
		if(_instance == null)
		{
			_instance = new GameObject("ScreenFade").AddComponent<ScreenFade>();
		}
		_instance.StopAllCoroutines();
		_instance.StartCoroutine(_instance.ExecuteFade(color, startAlpha, endAlpha, duration, delay, destroyWhenComplete, completeCallback));
	}
	
	IEnumerator ExecuteFade(Color color, float startAlpha, float endAlpha, float duration, float delay, bool destroyWhenComplete, Action completeCallback)
	{
		_color = color;
		_color.a = startAlpha;
		
		if(delay > 0)
		{
			yield return new WaitForSeconds(delay);
		}
		
		float startTime = Time.time;
		float percentage = 0;
		
		while(percentage < 1)
		{
			yield return null;
			percentage = duration > 0 ? (Time.time - startTime) / duration : 1;
			_color.a = Mathf.Lerp(startAlpha, endAlpha, percentage);
		}
		
		if(completeCallback != null)
		{
			completeCallback();
		}
		
		if(destroyWhenComplete)
		{
			Destroy(gameObject);
		}
	}
	
	void OnGUI()
	{
		GUI.depth = -1000;
		GUI.color = _color;
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Texture2D.whiteTexture);
	}
}
