/*
 * Gives each MonoBehaviour type T one shared, lazily created component. Instance returns the
 * cached component if there is one, otherwise a scene object of type T, otherwise a new GameObject
 * named after T with T added. Destroying an instance or quitting the application sets a static
 * flag, after which Instance returns null for that T.
 */
using UnityEngine;


public abstract class ISN_Singleton<T> : MonoBehaviour where T : MonoBehaviour {
	
	
	
	
	private static T _instance;

	protected ISN_Singleton() { }

	
	
	/// <summary>
	/// Static fields are separate for each T. Nothing shown resets this flag once it is true.
	/// </summary>
	private static bool applicationIsQuitting = false;

	//We keep instance property for backward compatibility 
	[System.Obsolete("instance is deprecated, please use Instance instead.")]
	public static T instance { get { return ISN_Singleton<T>.Instance; } }
	
	public static T Instance {
		get {
			//Needed for destroying the object in editor mode using DestroyImmediate()
			//Fixes a strange behaviour when using DestroyImmediate() after DestroyObject() was already called
			
			if(applicationIsQuitting) {
				if(!IOSNativeSettings.Instance.DisablePluginLogs) {
					ISN_Logger.Log(typeof(T) + " [Mog.Singleton] is already destroyed. Returning null. Please check HasInstance first before accessing instance in destructor.", LogType.Warning);
				}
				return null;
			}
			
			
			
			if (_instance == null) {
				// A scene search comes before creating a new object, so an existing component is
				// reused.
				_instance = FindObjectOfType(typeof(T)) as T;
				if (_instance == null) {
					
					_instance = new GameObject().AddComponent<T>();
					_instance.gameObject.name = typeof(T).Name;
				}
				
				
			} 
			
			return _instance;
		}
	}
	
	
	/// <summary>
	/// Unlike Instance, this never creates a component. It only reports whether one is cached.
	/// </summary>
	public static bool HasInstance {
		get {
			if(IsDestroyed) {
				return false;
			} else {
				return true;
			}
		}
	}
	
	public static bool IsDestroyed {
		get {
			if (_instance == null ) {
				return true;
			} else {
				return false;
			}
		}
	}
	
	
	/// <summary>
	/// Destroying any instance, for example on a scene unload, makes later Instance calls return
	/// null rather than recreate the component.
	/// </summary>
	protected void OnDestroy() {
		_instance = null;
		applicationIsQuitting = true;
		
	}
	
	protected virtual void OnApplicationQuit() {
		_instance = null;
		applicationIsQuitting = true;
		
	}
}
