/*
 * Lazily provides one instance per T, finding it in the scene or creating a GameObject named after
 * T with it added.
 */
using UnityEngine;

public class SingletonMonoBehaviour<T> : MonoBehaviour
	where T : class
{
	protected static T m_Instance;

	public static T Instance
	{
		get
		{
			if (m_Instance == null)
			{
				m_Instance = FindObjectOfType (typeof(T)) as T;
			}

			if (m_Instance == null)
			{
				var obj = new GameObject(typeof(T).Name);
				m_Instance = obj.AddComponent(typeof(T)) as T;
			}

			return m_Instance;
		}
	}
}
