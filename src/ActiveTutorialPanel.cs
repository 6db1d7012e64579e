/*
 * Runs one guided tutorial step at a time. It shows the step's message, points a finger image at
 * the control the player should use, and moves to the next table entry once the step's trigger
 * condition holds. SetTutorial stores an entry and calls UpdateProgress in init mode.
 * UpdateProgress checks the condition of the manager's current entry. It then either completes the
 * step and loads the next one through SetTutorial again, or re-attaches the finger and refreshes
 * the text. Update re-checks timed steps once per whole second and keeps the finger over a
 * followed music event. Music-play steps run a coroutine that taps through a code's notes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using ScottGarland;
using UnityEngine.EventSystems;

public class ActiveTutorialPanel : MonoBehaviour
{
	private string format = string.Empty;
	private int lang = -1;
	/// <summary>
	/// Rebuilds the cached format only when the language differs from the one it was built for;
	/// lang starts at -1, so the first read always loads it.
	/// </summary>
	public string MSG_FORM {
		get {
			if (tutorial == null) { return string.Empty; }
			if (lang != LanguageSetting.GetLang()) {
				lang = LanguageSetting.GetLang();
				format = EditText.Text(tutorial.progress_value_str);
			}
			return format;
		}
	}

	private Text main_text;
	private Tutorial tutorial;
	private Transform cover;
	private Button skip;
	private Image finger;
	private Transform follow;
	private Coroutine music_cor;
	private EventImageController music_event;

	private RectTransform _tr;
	public RectTransform TR{ 
		get {
			if(_tr == null)
				_tr = GetComponent<RectTransform>();
			return _tr;
		} 
	}

	/// <summary>
	/// Looks up each child only while its field is still null, so the skip listener is added once
	/// even if the panel is enabled many times; the Exit label is refreshed on every enable.
	/// </summary>
	public void OnEnable()
	{
		Transform tr = transform;
		if (main_text == null) { main_text = Util.Find_N_Get<Text>(tr, "main_text"); }
		if (cover == null) { cover = tr.Find("cover"); }
		if (finger == null) { finger = Util.Find_N_Get<Image>(tr, "finger"); }
		if(skip == null) { 
			skip = Util.Find_N_Get<Button>(tr, "Exit");
			if(skip != null) {
				skip.onClick.AddListener(SkipTutorial);
			}
		}
		Text txt = Util.Find_N_Get<Text>(transform, "Exit/text");
		if(txt != null) {
			GameScene.Instance.SetText(txt, 0);
		}
	}
	/// <summary>
	/// A null entry hides the panel and finger; either way UpdateProgress(true) runs next, so a
	/// step whose condition already holds is completed at once.
	/// </summary>
	public void SetTutorial(Tutorial tuto) {
		tutorial = tuto;
		gameObject.SetActive(tutorial != null);

		UIControlManager.Instance.SetTutorialSkip(gameObject.activeSelf);

		if(gameObject.activeSelf) {
			format = EditText.Text(tuto.progress_value_str);
			if(cover != null) {
				cover.gameObject.SetActive(false);
			}
		} else {
			DetachFinger();
		}

		int next = UpdateProgress(true);
		if(next == 0) {
			SaveData.saveTutorialData(string.Empty);
		}
	}
	public void RefreshMsg() {
		ActTutoMgr.eTRIGGER tri = tutorial == null ? ActTutoMgr.eTRIGGER.None : (ActTutoMgr.eTRIGGER)tutorial.progress_trigger;
		UpdateProgress(false, tri);
	}
	/// <summary>
	/// Checks the manager's current entry, not the stored one. It returns -1 while the step is
	/// still pending, and also when the step's next_num is 0. A non-None tri that differs from the
	/// current trigger returns -1 with no side effects, so events for other steps are ignored.
	/// </summary>
	public int UpdateProgress(bool init = false, ActTutoMgr.eTRIGGER tri = ActTutoMgr.eTRIGGER.None, int value = 0) {
		if(tutorial == null) { return -1; }
		int next = -1;
		Tutorial cur = ActTutoMgr.GET.TUTORIAL;
		Transform target = null;
		ActTutoMgr.eTRIGGER cur_tri = cur == null ? ActTutoMgr.eTRIGGER.None : (ActTutoMgr.eTRIGGER)cur.progress_trigger;
		// Disarms the per-second check in Update until a TIME step sets a new end time.
		if(init) { endtime = -1; }
		if(tri != ActTutoMgr.eTRIGGER.None && cur_tri != tri) { return next; }
		switch(cur_tri) {
			case ActTutoMgr.eTRIGGER.OASIS_LEVEL :
				// When the level goal isn't reached, the target depends on what is open. With the
				// menu closed it is the menu icon. With another tab open it is the tab button. On
				// the Oasis tab it is the panel's Button, so the finger leads the player one click
				// at a time.
				if(cur.progress_value <= GameScene.Instance.OASIS_LV) {
					next = cur.next_num;
				} else if(UIControlManager.Instance.IS_MENU) {
					if(PanelMenu.CUR_TAB == MenuIndex.Oasis) {
						PanelCommon cmn = UIControlManager.Instance.GetPanel<PanelCommon>(0);
						if(cmn != null) {
							target = cmn.transform.Find("Button");
						}
					} else {
						target = UIControlManager.Instance.MENU.Find("Panel_Buttons/Button1");
					}
				} else {
					target = UIControlManager.Instance.STATIC_ROOT.Find("Left/IconButton_Menu");
				}
				break;
			case ActTutoMgr.eTRIGGER.OASIS_RESET :
				if(cur.progress_value <= GameScene.Instance.m_Achievement.ResetCount) {
					next = cur.next_num;
				}
				break;
			case ActTutoMgr.eTRIGGER.QUEST_LEVELUP:
				if(cur.progress_sub_value <= GameScene.Instance.GetLevel(cur.progress_value)) {
					next = cur.next_num;
				} else if(UIControlManager.Instance.IS_MENU) {
					if(PanelMenu.CUR_TAB == MenuIndex.Quest) {
						// Panel index is the quest id minus the Quest1 tab value; for example,
						// progress_value equal to Quest1 + 2 selects panel 2.
						PanelCommon cmn = UIControlManager.Instance.GetPanel<PanelCommon>(cur.progress_value - (int)QuestTabIndex.Quest1);
						if(cmn != null) {
							target = cmn.transform.Find("Button");
						}
					} else {
						target = UIControlManager.Instance.MENU.Find("Panel_Buttons/Button2");
					}
				} else {
					target = UIControlManager.Instance.STATIC_ROOT.Find("Left/IconButton_Menu");
				}
				break;
			case ActTutoMgr.eTRIGGER.QUEST_REWARD:
				// Completes only on an explicit QUEST_REWARD event whose value matches the entry's
				// progress_value; polling calls only move the finger.
				if(tri == cur_tri && value == cur.progress_value) {
					next = cur.next_num;
				} else if(UIControlManager.Instance.IS_MENU) {
					if(PanelMenu.CUR_TAB == MenuIndex.Quest) {
						PanelCommon cmn = UIControlManager.Instance.GetPanel<PanelCommon>(cur.progress_value - (int)QuestTabIndex.Quest1);
						if(cmn != null) {
							target = cmn.transform.Find("ButtonIcon");
						}
					} else {
						target = UIControlManager.Instance.MENU.Find("Panel_Buttons/Button2");
					}
				} else {
					target = UIControlManager.Instance.STATIC_ROOT.Find("Left/IconButton_Menu");
				}
				break;
			case ActTutoMgr.eTRIGGER.HEART_TOTAL :
				// The goal is widened to BigInteger so it can be compared with the saved heart
				// total.
				if(new BigInteger((long)cur.progress_value) <= CalcSystem.Instance.SAVE_HEART) {
					next = cur.next_num;
				}
				break;
			case ActTutoMgr.eTRIGGER.MUSIC :
				// Completion needs the matching MUSIC event; init only shows the event and
				// attaches the finger to the panel itself.
				if(init) {
					AttachFinger(transform);
					ShowEventMusic();
					UIControlManager.Instance.ShowMenu(false, false);
				} else if(tri == cur_tri) {
					next = cur.next_num;
				}
				break;
			case ActTutoMgr.eTRIGGER.MUSIC_PLAY:
				if(init) {
					ShowEventMusic();
					UIControlManager.Instance.ShowMenu(false, false);
				} else if(tri == cur_tri) {
					next = cur.next_num;
				}
				break;
			case ActTutoMgr.eTRIGGER.TIME:
				if(init) {
					// For example, Time.time 100 and progress_value 5 give endtime 105, and the
					// per-second call from Update completes the step once Time.time reaches 105.
					endtime = Time.time + cur.progress_value;
					// A focus_obj path is looked up only if it is longer than five characters.
					if(!string.IsNullOrEmpty(cur.focus_obj) && cur.focus_obj.Length > 5) {
						target = UIControlManager.Instance.transform.Find(cur.focus_obj);
					}
				} else if(endtime <= Time.time) {
					next = cur.next_num;
				}
				break;
			case ActTutoMgr.eTRIGGER.SEED_USING :
				if(init) {
					// Ensures at least one seed exists so the player can complete the seed step.
					if(CalcSystem.Instance.SAVE_SEED == 0) {
						CalcSystem.Instance.SAVE_SEED = 1;
					}
					target = UIControlManager.Instance.STATIC_ROOT.Find("Right/Seed");
				} else if(tri == cur_tri) {
					next = cur.next_num;
				} else {
					target = UIControlManager.Instance.STATIC_ROOT.Find("Right/Seed");
				}
				break;
		}

		// Stops following and any note coroutine, hides the finger, reports completion, and clears
		// saved progress before loading the next entry. A missing ID loads null, which hides the
		// panel.
		if(next != -1) {
			follow = null;
			music_event = null;
			if(music_cor != null) { StopCoroutine(music_cor); }
			music_cor = null;
			DetachFinger();
			ActTutoMgr.GET.CompleteTutorial(tutorial, true);
			SaveData.saveTutorialData(string.Empty);
			SetTutorial(Table.Data_Tutorial.ContainsKey(next) ? Table.Data_Tutorial[next] : null);
			if(next == 0) {
				return -1;
			}
		} else {
			// A null target hides the finger instead of leaving it on an old control.
			AttachFinger(target);
			UpdateProgressText(init, cur_tri);
		}
		return next;
	}
	/// <summary>
	/// Re-parents the finger to the panel before hiding it, so it stays under the panel rather than
	/// a control elsewhere.
	/// </summary>
	void DetachFinger() {
		if(finger == null) { return; }
		finger.transform.parent = transform;
		finger.gameObject.SetActive(false);
	}
	/// <summary>
	/// Clones the finger prefab only when there is a target to point at. It places the finger at
	/// the target's anchor with unit scale and shows it only for a non-null root.
	/// </summary>
	void AttachFinger(Transform root) {
		if(finger == null) {
			if(root == null) { return; }
			GameObject clone = ResourceManager.Instance.ClonePrefab ("finger");
			if(clone != null) {
				finger = clone.GetComponent<Image>();
			}
		}
		if(finger == null) { return; }
		finger.transform.parent = root == null ? transform : root;
		RectTransform rect = finger.GetComponent<RectTransform>();
		if(rect != null) {
			rect.anchoredPosition = Vector2.zero;
			finger.transform.localScale = Vector3.one;
		}
		finger.gameObject.SetActive(root != null);
	}
	/// <summary>
	/// The counted triggers rewrite the text on every refresh with current values; other triggers
	/// write the plain message only on init.
	/// </summary>
	public void UpdateProgressText(bool init, ActTutoMgr.eTRIGGER trigger) {
		if(string.IsNullOrEmpty(MSG_FORM)) {
			Util.SetText(main_text, string.Empty);
			return;
		}
		if(main_text.font != LanguageSetting.GetFont()){
			main_text.font = LanguageSetting.GetFont();
		}
		switch (trigger) {
			case ActTutoMgr.eTRIGGER.OASIS_LEVEL :
				Util.SetText(main_text, string.Format(MSG_FORM, tutorial.progress_value, GameScene.Instance.OASIS_LV));
				break;
			case ActTutoMgr.eTRIGGER.HEART_TOTAL :
				Util.SetText(main_text, string.Format(MSG_FORM, CalcSystem.Instance.SAVE_HEART_STR, tutorial.progress_value));
				break;
			case ActTutoMgr.eTRIGGER.QUEST_LEVELUP :
				// progress_value is the quest, progress_sub_value its goal level.
				Util.SetText(main_text, string.Format(MSG_FORM, GameScene.Instance.GetLevel(tutorial.progress_value), tutorial.progress_sub_value));
				break;
			default :
				if(init) {
					Util.SetText(main_text, MSG_FORM);
				}
				break;
		}
	}
	/// <summary>
	/// Clears the manager's tutorial ID and the saved data, then hides the panel.
	/// </summary>
	public void SkipTutorial() {
		ActTutoMgr.GET.TUTORIAL_ID = -1;
		SaveData.saveTutorialData(string.Empty);
		SetTutorial(null);
	}

	/// <summary>
	/// Maps the followed object's viewport position into the panel rect. For example, width 1000,
	/// rect.x -500 and viewport x 0.5 give anchored x 0, the centre.
	/// </summary>
	void Update() {
		if(tutorial == null) { return; }
		if(follow != null && finger != null) {
			if(!finger.gameObject.activeSelf) { finger.gameObject.SetActive(true); }
			Vector3 wPos = Camera.main.WorldToViewportPoint(follow.transform.position);
			finger.GetComponent<RectTransform>().anchoredPosition = new Vector3(TR.rect.width *  wPos.x + TR.rect.x, TR.rect.height * wPos.y + TR.rect.y, 0);
		}
		// update_check holds the last whole second seen, so the block below runs at most once per
		// second.
		if(update_check != (int)Time.time) {
			update_check = (int)Time.time;
			// Music steps re-run ShowEventMusic, which returns early while the same event is shown
			// and reacts only when the event appears or changes.
			if(tutorial.progress_trigger == (int)ActTutoMgr.eTRIGGER.MUSIC || tutorial.progress_trigger == (int)ActTutoMgr.eTRIGGER.MUSIC_PLAY) {
				ShowEventMusic();
				return;
			}
			if(endtime == -1) { return; }
			UpdateProgress(false);
		}
	}
	int update_check = 0;
	float endtime = -1;

	void ShowEventMusic() {
		EventImageController evt = GameScene.Instance.GetEvent(0, true);
		if(evt == null) {
			evt = GameScene.Instance.SetEventMusic(true);
		}
		if(evt != null) {
			if(music_event == evt) { return; }
			music_event = evt;
			if(tutorial.progress_trigger == (int)ActTutoMgr.eTRIGGER.MUSIC) {
				follow = evt.TR;
			} else if(tutorial.progress_trigger == (int)ActTutoMgr.eTRIGGER.MUSIC_PLAY) {
				follow = null;
				if(music_cor != null) { StopCoroutine(music_cor); }
				music_cor = StartCoroutine(ShowMusicPlay(evt.GetMusicIndex()));
			}
		}
	}

	/// <summary>
	/// Returns at once for index 0 or below or an unknown code. Otherwise it loops until stopped:
	/// wait 1.5 s, then for each upper-cased code character point at Note_&lt;char&gt; for 0.48 s
	/// and hide for 0.3 s.
	/// </summary>
	IEnumerator ShowMusicPlay(int index) {
		if(index <= 0 || !Table.Data_MusicCode.ContainsKey(index)) { yield break; }

		char[] chars = Table.Data_MusicCode[index].Code.ToUpper().ToCharArray();
		while(true) {
			yield return new WaitForSeconds(1.5f);
			for(int i = 0; i < chars.Length; i++) {
				Transform target = UIControlManager.Instance.STATIC_ROOT.Find(string.Format("Panel_Notes/Note_{0}", chars[i]));
				AttachFinger(target);
				yield return new WaitForSeconds(0.48f);
				DetachFinger();
				yield return new WaitForSeconds(0.3f);
			}
		}
	}
}
