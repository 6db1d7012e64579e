/*
 * Caches one scene-wide T on first access. Instance searches the loaded objects and may return
 * null, while newInstance also creates a new GameObject named after T and adds T to it when the
 * search finds nothing.
 */
using UnityEngine;

public class CSingletonMono<T> : MonoBehaviour where T : MonoBehaviour
{
    protected static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (T)FindObjectOfType(typeof(T));
            }
            return instance;
        }
    }

    public static T newInstance
    {
        get
        {
            if (instance == null)
            {
                instance = (T)FindObjectOfType(typeof(T));

                if (instance == null)
                {
                    GameObject gb = new GameObject(typeof(T).Name);
                    instance = (T)gb.AddComponent(typeof(T));
                }
            }
            return instance;
        }
    }
}
