/*
 * Gives each component type T one shared instance. Instance returns the cached one, otherwise
 * finds one in the scene, otherwise adds a new T to a hidden GameObject. Awake keeps the object
 * across scene loads and destroys later duplicates.
 */
using UnityEngine;

public class SingeltonBase<T> : MonoBehaviour where T : Component {
    static T _instance;

    public static T Instance {
        get {
            if(_instance == null) {
                _instance = FindObjectOfType(typeof(T)) as T;
                if(_instance == null) {
                    var singletonObject = new GameObject
                    {
                        hideFlags = HideFlags.HideAndDontSave
                    };
                    _instance = singletonObject.AddComponent(typeof(T)) as T;
                }
            }
            return _instance;
        }
    }

    public virtual void Awake() {
        DontDestroyOnLoad(gameObject);
        if(_instance == null) {
            _instance = this as T;
        }
        else if(_instance != this) {
            Destroy(gameObject);
        }
    }
}
