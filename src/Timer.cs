using UnityEngine;

/// <summary>
/// Timer.
/// </summary>
public class Timer : MonoBehaviour 
{
	#region Properties
    /// <summary>
    /// Gets the elapsed time.
    /// </summary>
    /// <value>
    /// The elapsed time.
    /// </value>
    public float elapsedTime
    {
        get { return time; }
    }
    /// <summary>
    /// Gets the minutes.
    /// </summary>
    /// <value>
    /// The minutes.
    /// </value>
    public int minutes
    {
        get {
            // Whole minutes, e.g. 125.7 seconds gives 2.
            return (int)(time / 60);
        }
    }
    /// <summary>
    /// Gets the seconds.
    /// </summary>
    /// <value>
    /// The seconds.
    /// </value>
    public int seconds
    {
        get 
        {
            // Seconds within the current minute, e.g. 125.7 gives 5.
            return (int)(time % 60);
        }
    }
    /// <summary>
    /// Gets the miliseconds.
    /// </summary>
    /// <value>
    /// The miliseconds.
    /// </value>
    public int miliseconds
    {
        get 
        {
            // Two digits of fraction, e.g. 125.7 gives about 70, or 69 after float rounding.
            float totalMiliSeconds = time - (int)time;
            totalMiliSeconds *= 100;
            return ((int)totalMiliSeconds);
        }
    }
    /// <summary>
    /// Gets the time stamp.
    /// </summary>
    /// <value>
    /// The time stamp.
    /// </value>
    public string timeStamp
    {
        get
        {
            string m = minutes + string.Empty;
            if (minutes < 10)
                m = "0" + m;

            string s = seconds + string.Empty;
            if (seconds < 10)
                s = "0" + s;

            string o = miliseconds + string.Empty;
            if (miliseconds < 10)
                o = "0" + o;

            // Only minutes and seconds go into the stamp, e.g. 125.7 gives "02:05".
            return m + ":" + s;
        }
    }
	#endregion
	
	#region Events
    public System.Action OnTick;
    public System.Action OnTimeUp;
	#endregion
	
	#region Public Variables
    ////////////////////////////////////

    //time and scale:
    public float scale = 1;
    public float startTime;
    public float time;
    public bool countDown = false;
    public bool count = false;
    private int _previousSeconds;
	
	#endregion
	#region Update
	////////////////////////////////////

	void Update ()
	{
        if(!count)
            return;
        if(!countDown)
        {
           time += Time.deltaTime * scale;
        }
        else
        {
            time -= Time.deltaTime * scale;
            // The last frame can take time slightly below zero, and the timer stops before
            // OnTimeUp runs, so a handler may restart it.
            if(time <= 0)
            {
                StopTimer();
                if(OnTimeUp != null)
                    OnTimeUp();
            }
        }
        // Fires whenever the whole second changes, whether counting up or down, including the
        // frame a countdown ends.
        if(_previousSeconds != seconds)
        {
            _previousSeconds = seconds;
            if(OnTick != null)
                OnTick();
        }
	}
	
    /// <summary>
    /// Starts the timer.
    /// </summary>
    public void StartTimer()
    {
        if(!countDown)
        {
            count = true;
        }
        else
        {
            // A countdown always restarts from startTime, while counting up resumes from the
            // current time.
            time = startTime;
            count = true;
        }
    }
    /// <summary>
    /// Stops the timer.
    /// </summary>
    public void StopTimer()
    {
        count = false;
    }
    /// <summary>
    /// Resets the timer.
    /// </summary>
    public void ResetTimer()
    {
        // Only zeroes the time, so a running timer keeps counting from zero.
        time = 0;
    }

	////////////////////////////////////
	#endregion
}
