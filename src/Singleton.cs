/*
 * Gives each subclass T one lazily found or created scene instance. The first access looks for
 * existing T objects in the scene and keeps one if there is exactly one. If there are none or
 * several, it makes a new persistent GameObject that carries T.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour 
    where T : Singleton<T>
{
    private static T _mInstance;

    protected static Singleton<T> mInstance
    {
        get
        {
            // Unity's bool check is also false for a destroyed object, so a destroyed instance is
            // found again or replaced.
            if (!_mInstance)
            {
                T[] managers = FindSceneObjectsOfType(typeof(T)) as T[];

                if (managers.Length != 0)
                {
                    if (managers.Length == 1)
                    {
                        _mInstance = managers[0];
                        _mInstance.gameObject.name = typeof(T).Name;
                        return _mInstance;
                    }
                    else
                    {
                        Debug.LogError("You have more than one " + typeof(T).Name + " in the scene. You only need 1, it's a singleton!");
                        // Every duplicate is destroyed, then control falls through to create a
                        // fresh instance.
                        foreach (T manager in managers)
                        {
                            Destroy(manager.gameObject);
                        }
                    }
                }

                // Only this created object survives scene loads; a single found instance does not
                // get DontDestroyOnLoad.
                GameObject go = new GameObject(typeof(T).Name, typeof(T));
                _mInstance = go.GetComponent<T>();
                DontDestroyOnLoad(go);
            }

            return _mInstance;
        }
        // A value that is not a T is stored as null.
        set { _mInstance = value as T; }

    }
}
