using UnityEngine;

// Base for the managers that exist once in a scene. Instance is the live one in the scene, or null
// where none exists; nothing is created on demand.
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _Instance;

    public static T Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = FindObjectOfType<T>();
            }
            return _Instance;
        }
    }

    public static T InstanceAwake()
    {
        return Instance;
    }
}
