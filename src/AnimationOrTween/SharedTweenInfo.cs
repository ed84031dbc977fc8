public enum TweenDirection {
	None,
	Forward,
	Reverse
}

public enum TweenActivity {
	Idle,
	Animating
}

#region Animation or Tween
// Namespace required to prevent clashing with Unity's Animation,
// and the mess that comes from declaring "using UnityEngine"
namespace AnimationOrTween
{
	// Direction that the active Tween should head in
	public enum Direction
	{
		Reverse	= -1,
		Toggle	= 0,
		Forward	= 1,
	}

	// Condition to check before disabling the object after tweening
	public enum DisableCondition
	{
		DisableAfterReverse	= -1,
		DoNotDisable		= 0,
		DisableAfterForward	= 1
	}

	// Condition to check before enabling the object before tweening forward
	public enum EnableCondition
	{
		//do nothing
		DoNothing		= 0,
		//enable the object and play the tween simultaneously
		EnableThenPlay	= 1
	}

	// Event that's responsible for firing the tween
	public enum Trigger
	{
	    OnClick,
		OnHover,
		OnPress,
	    OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,
		OnActivate,
		OnActivateTrue,
		OnActivateFalse,
		OnDoubleClick,
	    OnSelect,
	    OnSelectTrue,
	    OnSelectFalse
	}
}
#endregion
