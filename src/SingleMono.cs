using System.Linq;
using UnityEngine;

/// <summary>
/// Singleton access to the live instance of a script, found again when the cached one is gone.
/// </summary>
public class SingleMono<T> : MonoBehaviour where T : MonoBehaviour
{
    static T instance;
    public static T Instance
    {
        get
        {
            if (!instance)
            {
                instance = FindObjectOfType<T>();
            }
            return instance;
        }
    }
}

/// <summary>
/// Singleton kept across scene loads. A later copy destroys itself.
/// </summary>
public class SingleMonoDontDestroyOnLoad<T> : SingleMono<T> where T : MonoBehaviour
{
    protected bool Awake()
    {
        if (FindObjectsOfType<T>().Any(q => q != this))
        {
            Destroy(gameObject);
            return false;
        }
        DontDestroyOnLoad(gameObject);
        return true;
    }
}
