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
    /// Removes the stored data and starts over in memory, so the next Save writes no old data back.
    /// </summary>
    public void Clear()
    {
        StateStorage.ClearData(persistentDataKey);
        persistent = new PersistentData();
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
