using UnityEngine;

public class Data : Singleton<Data> 
{
    public PersistentData persistent;
    public RuntimeData runtime;
    public string persistentDataKey = "persistentData!";

	/// <summary>
	/// Loads on enable. Saving on disable, pause and quit keeps data when the OS suspends the app.
	/// </summary>
	void OnEnable()
	{
        RegisterSingleton(this);
        persistent = StateStorage.LoadData<PersistentData>(persistentDataKey);
	}

    public void Save()
    {
        StateStorage.SaveData<PersistentData>(persistentDataKey, persistent, true); 
    }

    /// <summary>
    /// Removes only stored data. The in-memory persistent object is kept, and the next Save writes
    /// it back.
    /// </summary>
    public void Clear()
    {
        StateStorage.ClearData(persistentDataKey);
    }

    void OnDisable()
    {
        Save();
    }

    void OnApplicationPause(bool isPaused)
    {
        if (isPaused)
        {
            Save();
        }
    }

    void OnApplicationQuit()
    {
        Save();
    }

}
