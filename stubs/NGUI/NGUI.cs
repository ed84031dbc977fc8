// Stand-in for the NGUI UI library: panels, labels and sprites keep plain values (the art is a blank
// placeholder), while UITweener plays its factor over time as the library does.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public float alpha = 1;
}

public class UILabel : MonoBehaviour
{
	public string text = string.Empty;
}

public class UISprite : MonoBehaviour
{
	public enum Type { Simple, Sliced, Tiled, Filled, Advanced }

	public string spriteName;
	public int width = 100;
	public int height = 100;
	public float fillAmount = 1;
	public Type type;

	public Vector2 localSize { get { return new Vector2(width, height); } }

	// The art is a blank placeholder, so its size stays as it is.
	public void MakePixelPerfect() { }
}

public static class NGUITools
{
	public static BoxCollider AddWidgetCollider(GameObject go) { return go.AddComponent<BoxCollider>(); }
}

public class EventDelegate
{
	public delegate void Callback();

	readonly Callback _callback;

	public EventDelegate(Callback callback) { _callback = callback; }

	public static void Add(List<EventDelegate> list, Callback callback) { list.Add(new EventDelegate(callback)); }

	public static void Execute(List<EventDelegate> list)
	{
		foreach (EventDelegate d in list.ToArray()) d._callback();
	}
}

/// <summary>
/// Plays its factor from where it is on to 1, or back to 0, over duration, while enabled.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
	public int tweenGroup;
	public float duration = 1;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	float _factor;
	bool _forward = true;

	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.duration = duration;
		comp._factor = 0;
		comp.Play(true);
		return comp;
	}

	public void Play(bool forward)
	{
		_forward = forward;
		enabled = true;
	}

	public void Reset()
	{
		Sample(_forward ? 0 : 1, false);
	}

	public void Sample(float factor, bool isFinished)
	{
		_factor = Mathf.Clamp01(factor);
		OnUpdate(_factor, isFinished);
	}

	void Update()
	{
		float step = duration > 0 ? Time.deltaTime / duration : 1;
		_factor = Mathf.Clamp01(_factor + (_forward ? step : -step));
		bool finished = _forward ? _factor >= 1 : _factor <= 0;
		if (!finished)
		{
			OnUpdate(_factor, false);
			return;
		}
		Sample(_factor, true);
		enabled = false;
		EventDelegate.Execute(onFinished);
	}

	protected abstract void OnUpdate(float factor, bool isFinished);
}

public class Localization : MonoBehaviour
{
	static Localization _instance;

	public TextAsset[] languages = new TextAsset[0];
	public string currentLanguage;

	void Awake() { _instance = this; }

	public static Localization instance
	{
		get
		{
			if (_instance == null) _instance = new GameObject("Localization").AddComponent<Localization>();
			return _instance;
		}
	}
}
