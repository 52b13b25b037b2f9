using UnityEngine;

/// <summary>
/// One live instance of T: Instance finds it, or creates a GameObject holding it. The instance is
/// kept across scene loads, so the helpers made in the loading scene serve every scene.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
                if (instance == null)
                {
                    instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
            }
            return instance;
        }
    }

    protected virtual void Awake()
    {
        if (instance == null)
        {
            instance = this as T;
        }
        DontDestroyOnLoad(gameObject);
    }
}
