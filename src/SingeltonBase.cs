using UnityEngine;

/// <summary>
/// One shared instance per type: the scene's own, or a new GameObject holding a new one when the scene has
/// none.
/// </summary>
public class SingeltonBase<T> : MonoBehaviour where T : MonoBehaviour {
    static T _instance;
    public static T Instance {
        get {
            if (_instance == null) {
                _instance = FindObjectOfType<T>();
                if (_instance == null) {
                    GameObject container = new GameObject(typeof(T).Name);
                    _instance = container.AddComponent<T>();
                }
            }
            return _instance;
        }
    }
}
