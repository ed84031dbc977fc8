/*
 * Base for a component that hooks its Enter and Exit methods into an ApplicationStateMachine under
 * a state name. Awake runs before OnEnable, so it can first fill a missing name from the
 * GameObject and a missing machine from the parent. OnEnable then registers, and OnDisable
 * unregisters, so the callbacks only fire while the component is enabled. The three-argument
 * ChangeState fades to a color, switches state when that fade ends, then fades back.
 */
using UnityEngine;

public abstract class ApplicationStateBase : MonoBehaviour
{
	public ApplicationStateMachine stateMachine;
	public string stateName;
	
	[HideInInspector] public bool isRunning;
	string _nextState;
	Color _transitionColor;
	float _transitionDuration;
	
	protected abstract void Enter();
	protected abstract void Exit();
	
	void OnEnable()
	{
		if(stateMachine != null)
		{
			stateMachine.Register(stateName, Enter, Exit, this);
		}
		
		OnEnabled();
	}
	
	void OnDisable()
	{
		OnDisabled();
		
		if(stateMachine != null)
		{
			stateMachine.UnRegister(stateName, Enter, Exit,	this);
		}
	}
	
	void Awake()
	{
		if(stateName == string.Empty)
		{
			stateName = gameObject.name;
			Debug.LogWarning("Gameobject '" + name + "' registered name as state name since one was not provided.");
		}
		
		ApplicationStateMachine parentSM = transform.parent.GetComponent<ApplicationStateMachine>();
		if(stateMachine == null && parentSM != null)
		{
			//automatic setup and registration
			stateMachine = parentSM;
			Debug.LogWarning("Gameobject '" + name + "' registered to parent's state machine since one was not provided.");
		}
		else if(stateMachine == null)
		{
			Debug.LogWarning("Gameobject '" + name + "' state machine not set and parent is not a state machine to allow for automatic setup.  This state will not respond to state changes.");
		}
		OnAwake();
	}
	
	public void ChangeState(string state)
	{
		stateMachine.ChangeState(state);
	}
	
	public void ChangeState(string state, Color color, float duration)
	{
		// The target and the fade settings are kept in fields because TransitionComplete takes no
		// arguments. A second call before the first fade ends overwrites them.
		_nextState          = state;
		_transitionColor    = color;
		_transitionDuration = duration;
		ScreenFade.Fade(_transitionColor, 0, 1, _transitionDuration, 0, false, TransitionComplete);
	}
	
	void TransitionComplete()
	{
		stateMachine.ChangeState(_nextState);
		ScreenFade.Fade(_transitionColor, 1, 0, _transitionDuration, 0.1f, true);
	}
	
	protected virtual void OnEnabled() {}
	protected virtual void OnDisabled() {}
	protected virtual void OnAwake()   {}
}
