/*
 * Pauses and resumes every registered IPauseable through static calls, then raises OnPause or
 * OnResume. A member that throws during Pause or Resume is removed from the list. Repeat calls in
 * the same state return at once.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class PauseManager : MonoBehaviour 
{
	public static Action OnPause;
	public static Action OnResume;
	
	public bool debug;
	
	public static bool isPaused;
	
	private static List<IPauseable> _pausables = new List<IPauseable>();
	private static List<IPauseable> _deadPausables;
	
	/// <summary>
	/// The list is static, so disabling this component clears the registrations of every member.
	/// </summary>
	private void OnDisable()
	{
		_pausables.Clear();
	}
	
	public static void Register( IPauseable pausable )
	{
		if( _pausables == null)
			_pausables = new List<IPauseable>();
		
		// The same item can be added twice and would then be paused twice.
		_pausables.Add( pausable );
	}
	
	public static void Deregister( IPauseable pausable )
	{
		_pausables.Remove( pausable );
	}
	
	public static void Pause()
	{
		if( isPaused )
			return;
		
		// Items that throw are collected here, because removing them from _pausables during the
		// foreach would break the enumeration.
		_deadPausables = new List<IPauseable>();
		foreach( var pausable in _pausables )
		{
			try
			{
				pausable.Pause();
			}
			catch( Exception)
			{	
				_deadPausables.Add( pausable );
			}
		}
		
		if( _deadPausables.Count > 0 )
			Debug.Log( "Pause Manager: " + _deadPausables.Count + " items were removed from list of pauseable items." );
		
		// Runs after the first log, which has to read the count before DeathRow clears it.
		DeathRow();
		
		// Reached only when some failed, since DeathRow has emptied the list; the count is those
		// left.
		if( _deadPausables.Count > 0 )
			Debug.Log( "Pause Manager: " + _pausables.Count + " items were succesfully paused." );
		
		// Set after the members are paused, so the flag changes even when some of them failed.
		isPaused = true;
		
		if( OnPause != null )
			OnPause();
	}
	
	public static void Resume()
	{
		if(!isPaused )
			return;
		
		_deadPausables = new List<IPauseable>();
		foreach( var pausable in _pausables )
		{
			try
			{
				pausable.Resume();
			}
			catch( Exception)
			{	
				_deadPausables.Add( pausable );
			}
		}
		
		if( _deadPausables.Count > 0 )
			Debug.Log( "Pause Manager: " + _deadPausables.Count + " items were removed from list of pauseable items." );
		
		DeathRow();
		
		if( _deadPausables.Count > 0 )
			Debug.Log( "Pause Manager: " + _pausables.Count + " items were succesfully resumed." );
		
		isPaused = false;

		if( OnResume != null )
			OnResume();
	}
	
	private static void DeathRow()
	{
		if( _deadPausables.Count == 0 )
			return;
		
		foreach( var deadPausable in _deadPausables )
			_pausables.Remove( deadPausable );
		
		_deadPausables.Clear();
	}
	
	/// <summary>
	/// With debug on, draws a button that flips between Pause and Resume and shows the current
	/// state.
	/// </summary>
	private void OnGUI()
	{
		if( !debug )
			return;
		
		if( GUILayout.Button( "Paused " + isPaused ) )
		{
			if( isPaused )
				Resume();
			else
				Pause();
		}
	}
}
