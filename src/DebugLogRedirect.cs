/*
 * Appends every log message to one growing string and shows it in an on-screen scroll view opened
 * by a toggle button. The callback is removed on destroy.
 */
using UnityEngine;

public class DebugLogRedirect : MonoBehaviour 
{
	string _message;
	bool _debug;
	Vector2 _scrollPosition;

	void Awake()
	{
		Application.RegisterLogCallback(LogHandler);
	}

	void OnDestroy()
	{
		Application.RegisterLogCallback(null);
	}

	void LogHandler(string log, string stack, LogType type)
	{
		// Stack trace and log type are dropped, and the text is never trimmed.
		_message += log + "\n";
	}

	void OnGUI()
	{
		if(GUILayout.Button((_debug?"-":"+")))
		{
			_debug=!_debug;
		}
		
		if(!_debug) { return; }
		
		_scrollPosition = GUILayout.BeginScrollView(_scrollPosition);

		GUILayout.Label(_message);
		 
		GUILayout.EndScrollView();
	}
}
