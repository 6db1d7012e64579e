/*
 * Lazily provides one instance of T, found in the scene or created on a new GameObject. The static
 * reference is cleared when the component is destroyed or the application quits, so a later access
 * searches again. Awake calls the overridable initial hook.
 */
using UnityEngine;
using System.Collections.Generic;   // リストを利用する場合は必要

public class SingletonDestroyMonoBehaviour <T> : MonoBehaviour where T: class {

	protected virtual void Awake () {
		initial ();
	}
		
    /// <summary>
    ///     スタティックのアプリケーション終了時の処理
    /// </summary>
    protected virtual void OnApplicationQuit ()
    {
        m_Instance = null;
    }

	/// <summary>
	///     一部領域ごと破棄する際のスタティックOnDestroy処理
	/// </summary>
	protected virtual void OnDestroy ()
	{
		StopAllCoroutines ();
        m_Instance = null;
	}

	/// <summary>
	///     アプリケーション実行時に常にインスタンスが生成されている状態を取得する
	/// </summary>
	protected static T m_Instance;

	public static T ins
    {
		get
		{
			if (m_Instance != null)
			{
				return m_Instance;
			}

			// T の型で検索し、存在していたら返却
			m_Instance = FindObjectOfType (typeof(T)) as T;
			if (m_Instance != null)
			{
				return m_Instance;
			}
            
            // 存在していない場合は新規に作成
			var obj = new GameObject (typeof(T).Name);
			m_Instance = obj.AddComponent(typeof(T)) as T;
            
            return m_Instance;
        }
        set
        {
            m_Instance = value;
        }
	}

	protected virtual void initial()
	{
	}
}
