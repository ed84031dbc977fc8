/*
 * Keeps a list of named states and a history whose last entry is the current state. Each state has
 * multicast Enter and Exit callbacks that components add through Register. ChangeState looks up
 * the name and checks both transition masks. It then runs the old state's Exit, appends the new
 * state, logs an analytics event, runs Enter and raises OnStateChanged. A rejected move raises one
 * of the two cancel events instead. Start calls Initialize, which enters the configured default
 * state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


[Serializable]
public class ApplicationState
{
    public string name;
    public Action Enter, Exit;
    /// <summary>
    /// Bit n of fromFlags allows arriving from the state at position n of the machine's states
    /// list. Bit n of toFlags allows leaving toward that state.
    /// </summary>
    public int fromFlags, toFlags;
    [HideInInspector] public List<ApplicationStateBase> targets;
	
	[HideInInspector] public bool showFroms;
	[HideInInspector] public bool showTos;
	[HideInInspector] public bool configure;
	[HideInInspector] public int index;
 	
	public ApplicationState(string name)
	{
		this.name = name;
		// -1 has every bit set, so a new state accepts moves from and to any position.
		fromFlags = toFlags = -1;
	}
}


public class ApplicationStateMachine : MonoBehaviour
{
	public event Action OnStateChanged;
	public event Action OnStateChangeFromCancelled;
	public event Action OnStateChangeToCancelled;
	
    /// <summary>
    /// One-based position of the state that Initialize enters. 0 leaves the machine with no state
    /// until ChangeState is called.
    /// </summary>
    [HideInInspector] public int defaultState;
    public bool debugstates = true;
    public List<ApplicationState> states = new List<ApplicationState>();
    public bool initDefault = true;
    /// <summary>
    /// Each successful change appends here and nothing removes entries, so the current and previous
    /// states are the last two items.
    /// </summary>
    List<ApplicationState> history = new List<ApplicationState>();
	
	public ApplicationState CurrentState
	{
		get	{ return history.Count >= 1 ? history[history.Count-1] : null; }
	}
	
	public ApplicationState PreviousState
	{
		get { return history.Count > 1 ? history[history.Count-2] : null; }
	}
	
	public List<ApplicationState> History
	{
		get { return history; }
	}
	
	void Start()
	{
		Initialize();
	}

    /// <summary>
    /// Re-runs the current state's Enter subscribers without recording a change. A current state
    /// must already exist.
    /// </summary>
    public void Run()
    {
        CurrentState.Enter();
    }

    public void Stop()
    {
        CurrentState.Exit();
    }

    public void Register(string stateName, Action callOnEnter, Action callOnExit)
    {
		Register (stateName, callOnEnter, callOnExit, null);
    }
	
	public void Register(string stateName, Action callOnEnter, Action callOnExit, ApplicationStateBase target)
	{
        // Callbacks are combined into the state's multicast delegates, so registering the same
        // pair twice makes each run twice per change. UnRegister removes one copy.
        int stateIndex = Index(stateName);
        if (stateIndex > -1)
        {
            states[stateIndex].Enter += callOnEnter;
            states[stateIndex].Exit += callOnExit;
            if (target != null)
                states[stateIndex].targets.Add(target);
        }
        else
        {
            Debug.LogError("No state in state machine '" + this.name + "' by the name " + stateName + " was found while registering a state!");
        }
    }

    public void UnRegister(string stateName, Action callOnEnter, Action callOnExit) 
    {
		UnRegister (stateName, callOnEnter, callOnExit, null);
    }

    public void UnRegister(string stateName, Action callOnEnter, Action callOnExit, ApplicationStateBase target)
    {
        int stateIndex = Index(stateName);
        if (stateIndex > -1)
        {
            states[stateIndex].Enter -= callOnEnter;
            states[stateIndex].Exit -= callOnExit;
            states[stateIndex].targets.Remove(target);
        }
        else
        {
            Debug.LogError("No state in state machine '" + this.name + "' by the name " + stateName + " was found while unregistering a state!");
        }
    }

    public void ChangeState(string stateName, bool activate = true)
    {
        int stateIndex = Index(stateName), fromIndex, toIndex;
		
		// Masks are only checked when a current state exists. The very first change, such as the
		// one from Initialize, goes through whenever the name matches.
		if(CurrentState != null && stateIndex > -1)
		{ 
			//grab from state information to validate destination
			fromIndex = Index(CurrentState.name);
			
			// Example: moving from the state at position 2 to a state whose fromFlags is 5 (binary
			// 101) passes, since bit 2 is set. A fromFlags of 3 would cancel the move.
			if(!LayerMaskContainsLayer(states[stateIndex].fromFlags, fromIndex))
			{
				Debug.Log("Transition from " + CurrentState.name + " to " + states[stateIndex].name + " is not allowed as set by " + states[stateIndex].name + "'s list of valid from states. State change has been canceled.");
				if(OnStateChangeFromCancelled != null) {
					OnStateChangeFromCancelled();
				}
				return;
			}
			// The second check uses the current state's toFlags and the destination's bit, so both
			// masks must allow the move.
			if(!LayerMaskContainsLayer(states[fromIndex].toFlags, stateIndex))
			{
				Debug.Log("Transition from " + CurrentState.name + " to " + states[stateIndex].name + " is not allowed as set by " + states[stateIndex].name + "'s list of valid destination states. State change has been canceled.");
				if(OnStateChangeToCancelled != null) {
					OnStateChangeToCancelled();
				}
				return;
			}
		}

        // A change to the current state is not treated specially: its Exit and then its Enter run,
        // and history gains a duplicate entry.
        if (stateIndex > -1)
        {
            if (history.Count >= 1)
            {
                // The outgoing state's Exit runs and its components are marked not running before
                // the new state is appended. As a result, PreviousState already points at the old
                // state while Enter runs.
                int currentIndex = Index(CurrentState.name);
                if (debugstates) Debug.Log("(-) " + gameObject.name + " exited state: " + states[currentIndex].name);
                if (states[currentIndex].Exit != null)
                {
                    states[currentIndex].Exit();
                }
                else
                {
                    if (debugstates) Debug.Log("No objects subscribed to exit phase of " + states[currentIndex].name);
                }
                for (int i = 0; i < states[currentIndex].targets.Count; i++)
                {
                    states[currentIndex].targets[i].isRunning = false;
                }
            }
			
			//store last state for later reference
            history.Add(states[stateIndex]);
			
			//track event in flurry
			Flurry.LogEvent(FlurryEvents.ENTERED_STATE + states[stateIndex].name.ToUpper());
			
			if (debugstates) Debug.Log("(+) " + gameObject.name + " entered state: " + states[stateIndex].name);
            if (states[stateIndex].Enter != null)
            {
                // With activate false the state still becomes current and its components are still
                // marked running below. Only the Enter subscribers are skipped.
                if (activate)
                {
                    states[stateIndex].Enter();
                }
                else
                {
                    if (debugstates) Debug.Log("State changed without activation for " + states[stateIndex].name);
                }
            }
            else
            {
                if(debugstates) Debug.Log("No objects subscribed to enter phase of " + stateName);
            }

            for (int i = 0; i < states[stateIndex].targets.Count; i++)
            {
                states[stateIndex].targets[i].isRunning = true;
            }
			
			if(OnStateChanged != null) {
				OnStateChanged();
			}
        }
        else
        {
            Debug.LogError("No state by that name was found in the state machine!");
        }
    }


    public void Initialize()
    {
        if (defaultState > 0)
        {
            if (initDefault)
            {
                ChangeState(states[defaultState - 1].name, true);
            }
            else
            {
                ChangeState(states[defaultState - 1].name, false);
            }
        }
    }
	
    private int Index(string stateName)
    {
        // The match ignores case. Names that differ only in case resolve to the earliest one in
        // the list, and an unknown name gives -1.
        return states.FindIndex(x => x.name.ToLower() == stateName.ToLower());
    }
	
	bool LayerMaskContainsLayer(int mask, int layer)
	{
		// C# uses only the low five bits of an int shift count, so a state at position 32 tests
		// the same bit as position 0.
		return (mask & (1 << layer)) != 0 ? true : false;
	}
}
