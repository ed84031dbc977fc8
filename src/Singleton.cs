using UnityEngine;

/// <summary>
/// Basic Singleton.  Derive from this class to quicklcy create a singleton.
/// IMPORTANT:  RegisterSingleton must be called in each child class to setup the singleton!
/// Example:
/// 
/// public class MyClass : Singleton<MyClass>
/// {
///     void Awake()
///     {
///         RegisterSingleton(this);
///     }
/// }
/// </summary>
/// <typeparam name="T"></typeparam>
public class Singleton<T> : MonoBehaviour
{
    private static T _instance;
	
    public static T Instance 
    {
        get
        {
			if (_instance == null)
			{
				// Until RegisterSingleton runs, callers get default(T), so an Awake that reads
				// Instance may see nothing, depending on script order.
				Debug.LogError("Singleton error!  Make sure you run RegisterSingleton at object startup and that an object in your scene is running your intended singleton!");
				return default(T);
			}
			
			return _instance;
        }
    }
	
	public void RegisterSingleton(T instance)
	{
		// The last registration wins, so a second instance silently replaces the first.
		_instance = instance;
	}
}
