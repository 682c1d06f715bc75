// Stand-in for the Ultimate Mobile plug-in's singleton base (not its code): one component per type, on an object
// of its own that outlives scene loads.
using UnityEngine;

public abstract class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    static T _instance;

    public static T instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameObject(typeof(T).Name).AddComponent<T>();
                DontDestroyOnLoad(_instance);
            }
            return _instance;
        }
    }
}
