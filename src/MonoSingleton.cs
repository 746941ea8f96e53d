/*
 * Gives each subclass T one shared component. The instance getter returns the cached one,
 * otherwise finds one in the scene, and otherwise creates a new GameObject carrying T.
 */
using UnityEngine;

public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
	
	private static T _instance = null;

	public static T instance
	{
		get
		{
			if (_instance==null)
			{
				_instance=FindObjectOfType(typeof(T)) as T;
				if (_instance==null)
				{
					_instance= new GameObject("instance of" + typeof(T).ToString(),typeof(T)).GetComponent<T>();
					// Init runs only for an instance created here, not for one found in the scene
					// or claimed in Awake.
					_instance.Init();
				}
			}
			return _instance;
		}
	}

	protected MonoSingleton(){}

	void Awake()
	{
		if (_instance==null)
		{
			_instance= this as T;
		}
	}

	public virtual void Init()
	{

	}

	void OnApplicationQuit()
	{
		_instance=null;
	}
}
