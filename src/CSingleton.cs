/*
 * Creates a single T on the first read of Instance and returns it thereafter.
 */
using UnityEngine;

public class CSingleton<T> where T : new()
{
    static T instance;
    CSingleton() { }

    public static T Instance
    {
        get
        {
            if (instance == null) instance = new T();

            return instance;
        }
    }
}
