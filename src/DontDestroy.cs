/*
 * Keeps a single UI-tagged object across scene loads and destroys this one when another already
 * exists.
 */
using UnityEngine;

public class DontDestroy : MonoBehaviour {

    void Awake()
    {
        GameObject[] objs = GameObject.FindGameObjectsWithTag("UI");
        if(objs.Length > 1)
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
    }
}
