/*
 * Drives an NGUI panel's show and hide through its child tweeners and alpha fades. Initialize runs
 * once: it hooks the finish of each eligible child tweener and disables them. Tween plays one
 * group, counts the tweeners it must wait for and turns input off until HandleTweenComplete has
 * seen that many finishes; a hide then asks GuiManager to hide the panel. The IsActive setter
 * toggles the GameObject and fires OnShown or OnHidden. It uses _hiddenAfterTweens so that a
 * tweened hide does not report OnHidden twice.
 */
using UnityEngine;
using System;
using System.Collections;

[RequireComponent(typeof(UIPanel))]
[RequireComponent(typeof(GuiPanelControl))]
public abstract class GuiPanel : MonoBehaviour
{
	/// <summary>
	/// Receives the visibility passed to Tween once every counted tweener has finished.
	/// </summary>
	public Action<Visibility> OnTweenComplete;
	
    public bool         dontWaitForTweens;
    public bool         isShown;
	public int          index;
    public string       group;
    public string       showSound;
    public string       hideSound;
    public bool         mute;

    /// <summary>
    /// Tweeners whose group equals this value are neither hooked nor counted, though Tween still
    /// plays them when their group matches. The default of -1 excludes group -1.
    /// </summary>
    public int          ignoredTweenGroups = -1;

    public TweenActivity tweenActivity;

    [HideInInspector] public UIPanel uipanel;
    [HideInInspector] public bool    audioCapable;

    bool     _initialized;
    bool     _isInteractive = true;

    GameObject _gameObject;

    /// <summary>
    /// Set when a hide finished through tweening, so the IsActive = false that follows skips a
    /// second OnHidden. IsActive then clears it.
    /// </summary>
    bool _hiddenAfterTweens;
    int  _tweenInCompleteCount;
    int  _tweenOutCompleteCount;
    int  _activeTweensCount;
    int  _completedTweenCount;
    Visibility _visibilityWhenTweensComplete;

    public bool IsActive
    {
        get { return _gameObject.activeSelf; }
        set
        {
            // The getter reads _gameObject, which Initialize assigns, so the setter initializes
            // first.
            Initialize();

            if (value == false)
            {
                StopAllCoroutines();
                _gameObject.SetActive(false);

                if (_initialized && _hiddenAfterTweens == false)
                {
                    isShown = false;
                    OnHidden();
                }

                _hiddenAfterTweens = false;
            }
            else if(value == true)
            {
                _gameObject.SetActive(true);
                isShown = true;
                OnShown();
            }
        }
    }

    public bool IsInteractive
    {
        get { return _isInteractive; }
        set
        {
            if (value != _isInteractive)
            {
                _isInteractive = value;

                // Without the include-inactive flag, colliders on inactive children are not
                // switched and keep their own state.
                Collider[] colliders = GetComponentsInChildren<Collider>();

                foreach (Collider collider in colliders)
                {
                    collider.enabled = value;
                }
            }
        }
    }

    public void Initialize()
    {
        if(_initialized) { return; }

        // OnInitialize runs before _gameObject and uipanel are assigned, so overrides cannot use
        // them.
        OnInitialize();

        _gameObject = gameObject;
        uipanel     = GetComponent<UIPanel>();

        if(dontWaitForTweens == false)
        {
            UITweener[] tweeners = GetComponentsInChildren<UITweener>(true);

            foreach (UITweener tweener in tweeners)
            {
              if(tweener.tweenGroup == ignoredTweenGroups) { continue; }

              // Tweeners under a GuiButton are left to that button, as in Tween.
              bool underButton = false;
              for(Transform t = tweener.transform.parent; t != null; t = t.parent) { underButton |= t.GetComponent<GuiButton>() != null; }
              if(underButton) { continue; }

              // Only hooked tweeners ever call HandleTweenComplete, which is why Tween counts the
              // same set. The ignored group and tweeners under a GuiButton are left out in both
              // places.
              EventDelegate.Add(tweener.onFinished, HandleTweenComplete);
              tweener.enabled = false;
            }
        }

        _initialized = true;
    }

    public void InitializeVisuals()
    {
        if(isShown)
        {
            GuiManager.ShowPanel(this);
        }
        else
        {
            GuiManager.HidePanel(this);
        }
    }

    public void Tween(int tweenGroup, Visibility visibilityWhenComplete, TweenDirection direction = TweenDirection.None)
    {
        UITweener[] tweeners = GetComponentsInChildren<UITweener>(true);

        // Every child script with an OnTween method receives the group and direction; having such
        // a receiver is optional.
        BroadcastMessage("OnTween", new TweenInfo(tweenGroup, direction), SendMessageOptions.DontRequireReceiver);

        // Counters reset on every call. If a new tween starts before the previous one finishes,
        // late finishes from the old tweeners add to the new count.
        _completedTweenCount = 0;
        _activeTweensCount   = 0;
		_visibilityWhenTweensComplete = visibilityWhenComplete;
		
		// A hide marks the panel hidden and reports OnHidden at the start, before any animation
		// runs.
		if(visibilityWhenComplete == Visibility.Hidden)
		{
			isShown = false;
			OnHidden();
		}
		
        foreach(UITweener tweener in tweeners)
        {
			bool shouldSkip = false;
			
			for(Transform t = tweener.transform.parent; t != null; t = t.parent)
			{
				if(t.GetComponent<GuiButton>() != null)
				{
					shouldSkip = true;
					break;
				}
			}
			
			if(shouldSkip)
			{
				continue;
			}
			
            // Groups match by magnitude. Tween(-2) plays groups 2 and -2 backward from their end
            // pose when no direction is given, while Tween(2) plays them forward from the start.
            if (Mathf.Abs(tweener.tweenGroup) == Mathf.Abs(tweenGroup))
            {
                // With dontWaitForTweens set, no tweener was hooked, so none is counted and a hide
                // finishes at once below.
                if(dontWaitForTweens == false && tweener.tweenGroup != ignoredTweenGroups) { _activeTweensCount++; }
                tweener.enabled = false;
                
                switch (direction)
                {
                    case TweenDirection.None:

                        if (tweenGroup >= 0)
                        {
                            tweener.Sample(0.0f, false);
                            tweener.Play(true);
                        }
                        else
                        {
                            tweener.Sample(1.0f, false);
                            tweener.Play(false);
                        }
                        
                        break;
                    case TweenDirection.Forward:
                        tweener.Sample(0.0f, false);
                        tweener.Play(true);
                        break;
                    case TweenDirection.Reverse:
                        tweener.Sample(1.0f, false);
                        tweener.Play(false);
                        break;
                }
            }
        }

        // With no matching tweener to wait for, no completion will ever arrive, so a hide takes
        // effect immediately.
        if(_activeTweensCount > 0)
        {
            // Input stays off until HandleTweenComplete reaches the count.
            IsInteractive = false;
            tweenActivity = TweenActivity.Animating;
        }
        else if (visibilityWhenComplete == Visibility.Hidden)
        {
            _hiddenAfterTweens = true;
            GuiManager.HidePanel(this);
        }
    }

    public void Fade(float startAlpha, float endAlpha, float duration, float delay, Action completeCallback = null)
    {
        // Stopping all coroutines cancels any fade still running, so only one fade writes alpha at
        // a time.
        StopAllCoroutines();
        StartCoroutine(ExecuteFade(startAlpha, endAlpha, duration, delay, completeCallback));
    }

    /// <summary>
    /// Starts from the panel's current alpha. When the panel is inactive in the hierarchy, it only
    /// stops the running coroutines and starts nothing.
    /// </summary>
    public void Fade(float endAlpha, float duration, float delay, Action completeCallback = null)
    {
        StopAllCoroutines();

        if(_gameObject.activeInHierarchy)
        {
            StartCoroutine(ExecuteFade(uipanel.alpha, endAlpha, duration, delay, completeCallback));
        }
    }

    void LateUpdate()
    {
        // Cleared late in every frame, so a true value set elsewhere holds only for the rest of
        // that frame.
        audioCapable = false;
    }

    void HandleTweenComplete()
    {
        _completedTweenCount++;

        // The test is for equality, so finishes beyond the count pass without effect.
        if (_completedTweenCount == _activeTweensCount)
        {
            IsInteractive = true;
            tweenActivity = TweenActivity.Idle;
            
            switch (_visibilityWhenTweensComplete)
            {
                case Visibility.Shown:
                    if(OnTweenComplete != null) { OnTweenComplete(Visibility.Shown); }
                break;
                case Visibility.Hidden:
                    _hiddenAfterTweens = true;
                    if(OnTweenComplete != null) { OnTweenComplete(Visibility.Hidden); }
                    GuiManager.HidePanel(this);
                break;
            }
        }
    }
    
    /// <summary>
    /// The delay is in scaled time but the fade itself uses real time. Example: fading 0 to 1 over
    /// 0.5 s reaches 0.5 at 0.25 s.
    /// </summary>
    IEnumerator ExecuteFade(float startAlpha, float endAlpha, float duration, float delay, Action completeCallback)
    {
        if(delay > 0)
        {
            // The start alpha is applied before waiting so the panel does not keep its old alpha
            // during the delay.
            uipanel.alpha = startAlpha;
            
            yield return new WaitForSeconds(delay);
        }
        
        float startTime = Time.realtimeSinceStartup;

        while (true)
        {           
            float percentage = (Time.realtimeSinceStartup - startTime)/duration;
            uipanel.alpha = Mathf.Lerp(startAlpha, endAlpha, percentage);
            
            // Mathf.Lerp clamps the fraction, so the final frame sets alpha exactly to endAlpha
            // before the callback runs.
            if(percentage >= 1.0f)
            {
                if (completeCallback != null)
                {
                    completeCallback();
                }                
                break;
            }
            
            yield return null;
        }
    }
    
    protected virtual void OnShown()       {}
    protected virtual void OnHidden()      {}
    protected virtual void OnInitialize()  {}
}
