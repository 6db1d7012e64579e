using System.Linq;
using UnityEngine;

/// <summary>
/// On the piano (StaticPanel/Panel_Notes): its note keys show once the oasis level reaches the first
/// Music_Lv row, when music events begin.
/// </summary>
public class NoteController : MonoBehaviour
{
	static NoteController instance = null;
	public static NoteController Instance { get { return instance; } }

	void Awake()
	{
		instance = this;
	}

	public void SetNote()
	{
		bool open = Table.Data_Music_Lv != null && Table.Data_Music_Lv.Values.Any(a => a.OasisLv <= GameScene.Instance.OASIS_LV);
		foreach (Transform note in transform)
			note.gameObject.SetActive(open);
	}
}
