/*
 * Drives a tabbed side menu. SetTab stores the chosen tab in a static field and shows or hides the
 * rebirth and quest-auto subpanels. It then builds an ordered list of table numbers and passes it
 * to ResetList, which clears the scroll content, resizes the list area and fills it with panels
 * fetched by prefab name from ResourceManager. CollectTab finds child references lazily. The
 * list-wide refreshers (UpdateCost, UpdateData, OnUpdate, CheckBtnInteractable) forward to every
 * stored panel, but only while is_active is set and the list root was found. SetActive opens the
 * menu on the Oasis tab or closes it, then slides it into place.
 */
#pragma warning disable 618

using UnityEngine.UI;
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;

public class PanelMenu : StaticPanel
{
	/// <summary>
	/// Static, so every instance shares it. It starts at MenuIndex.Max, which no tab button uses,
	/// so the first SetTab call always gets past the same-tab check.
	/// </summary>
	private static MenuIndex cur_tab = MenuIndex.Max;
	
	public static MenuIndex CUR_TAB { 
		get { return cur_tab; }
	}

	/// <summary>
	/// Set only by SetActive. It gates the list-wide refreshers, while UpdatePiece, UpdateGem and
	/// UpdateScope check gameObject.activeSelf instead.
	/// </summary>
	private bool is_active = false;
	public bool IS_ACTIVE { 
		get { return is_active; }
	}

	protected Text menu_piece;
	protected Text menu_gem;
	protected Text subinfo_scope;
	
	protected PanelSubInfo sub_info;
	protected BuyQuestAuto quest_auto;
	protected ReBirth rebirth;

	protected RectTransform list_panel;
	protected RectTransform list_root;
	protected Transform notice;

	protected override void CustomAwake()
	{
		base.CustomAwake();
		// The menu starts hidden until SetActive(true) turns it on.
		gameObject.SetActive(false);
		is_active = false;
	}
	
	public void SetData()
	{
		CollectTab();
		
		// Labels Button1 to Button6 with text keys 1 to 6; for example, i = 0 gives Button1 the
		// text for key 1.
		for(int i=0;i<6;++i)
		{
			GameScene.Instance.SetText(Util.Find_N_Get<Text>(TR, string.Format("Panel_Buttons/Button{0}/Text", i+1)), i+1);
		}	
	}
	
	protected void CollectTab()
	{
		// menu_gem marks that the lookup has run. If the Gem text path is missing, it stays null
		// and the lookups repeat on every call.
		if (menu_gem != null) {
			return;
		}
		
		Transform root =  TR.Find("Panel_List/Scroll/Content");
		// Left null when the path is missing, which makes ResetList and every list refresher
		// return early.
		list_root = root == null ? null : root.GetComponent<RectTransform>();

		Transform panel =  TR.Find("Panel_List");
		list_panel = panel == null ? null : panel.GetComponent<RectTransform>();
		
		rebirth = Util.Find_N_Get<ReBirth>(TR, "RebirthPanel");
		quest_auto = Util.Find_N_Get<BuyQuestAuto>(TR, "QuestAutoPanel");

		sub_info = Util.Find_N_Get<PanelSubInfo>(TR, "Panel_SubInfo");

		menu_piece = Util.Find_N_Get<Text>(TR, "Panel_Info/Info/Image/Artifact/Text");
		menu_gem =  Util.Find_N_Get<Text>(TR,"Panel_Info/Info/Image/Gem/Text");

		subinfo_scope = Util.Find_N_Get<Text>(TR,"Panel_SubInfo/Unit_btn/Btn_Text");
	}
	
	public void UpdatePiece()
	{
		// Skips while hidden; SetActive(true) activates the object before calling this so the
		// count is current when shown.
		if (!gameObject.activeSelf)
		{
			return;
		}

		CollectTab();

		Util.SetText(menu_piece, CalcSystem.Instance.SAVE_PIECE.ToString());

	} // UpdatePiece
	
	public void UpdateGem()
	{
		if (!gameObject.activeSelf)
		{
			return;
		}
		
		CollectTab();
		Util.SetText(menu_gem, CalcSystem.Instance.SAVE_GEM.ToString());

		// A gem change rechecks buttons only on the Quest tab (through the auto-buy panel) or on
		// the Heart tab (through every list panel).
		if(cur_tab == MenuIndex.Quest && quest_auto!=null)
		{
			quest_auto.CheckBtnInteractableGem();
		}
		else if(cur_tab == MenuIndex.Heart)
		{
			CheckBtnInteractable();
		}
	}

	public void CheckBtnInteractableHeart()
	{
		if(quest_auto ==null)
			return;

		quest_auto.CheckBtnInteractableHeart();
	}


	public void UpdateScope(int scope)
	{
		if (!gameObject.activeSelf)
		{
			return;
		}

		GameScene.Instance.SetText(subinfo_scope, 100053, scope);
		
		// With the default index of -1, every panel in the list is refreshed.
		UpdateData();

	}

	public void SelectButton(MenuIndex num)
	{
		Transform tr = TR.Find("Panel_Buttons").transform;
		
		// Each button is found by the enum's integer value, e.g. a value of 3 looks up "Button3".
		// The selected tab's button is made non-interactable to mark it; missing buttons are
		// skipped.
		for( var n=MenuIndex.Oasis;n<MenuIndex.Max; n++ )
		{
			var button = Util.Find_N_Get<Button>(tr,"Button"+(int)n);
			if (null != button)
			{
				button.interactable = ( n == num ) ? false : true;
			}
		}

		UpdateTabNew();
		
	} // SelectButton

	public void SetActive(bool act, bool immediate=false)
	{
		// Set before the refresh calls, since UpdateScope reaches UpdateData, which returns early
		// unless IS_ACTIVE is true.
		is_active = act;

		if (act)
		{
			gameObject.SetActive(act);

			UpdatePiece();
			UpdateGem();
			UpdateScope(GameScene.Instance.Scope);

			// absolute = true forces a rebuild even when Oasis is already current and skips
			// confirming points for the previous tab.
			SetTab(MenuIndex.Oasis, true);
		}
		else
		{
			// 갱신
			UpdatePoint.ConfirmPoint(CUR_TAB);
			// On close, points for the tab being left are confirmed first, then the tutorial state
			// is updated.
			UIControlManager.Instance.UpdateActiveTutorial(false);
		}

		// Animation 실행
		Animator ani = GetComponent<Animator>();
		if (immediate)
		{
			var pos = ((RectTransform)transform).anchoredPosition;
			// With immediate, the panel jumps to x = 360 when opened or -600 when closed, with no
			// animation.
			pos.x = act ? 360 : -600;
			((RectTransform)transform).anchoredPosition = pos;
		}
		else if (ani != null)
		{
			ani.Play( act ? "Menu":"MenuR");
		}

		// The note is shown while the menu is closed and hidden while it is open.
		UIControlManager.Instance.ShowNote(!act);

		return;
	}
	
	public void Close()
	{
		SoundManager.PlayEffect("menu_touch");
		SetActive(false);
	}

	public void ResetData()
	{
		if ( quest_auto != null )
		{
			quest_auto.ResetData();
		}
	}
	public void SetOasis()
	{
		SetTab(MenuIndex.Oasis);
		UIControlManager.Instance.TouchMenuSound();
	}
	public void SetQuest()
	{
		SetTab(MenuIndex.Quest);
		UIControlManager.Instance.TouchMenuSound();
	}
	public void SetArtifact()
	{
		SetTab(MenuIndex.Artifact);
		UIControlManager.Instance.TouchMenuSound();
	}
	public void SetExplore()
	{
		SetTab(MenuIndex.Explore);
		UIControlManager.Instance.TouchMenuSound();
	}
	public void SetHeart()
	{
		SetTab(MenuIndex.Heart);
		UIControlManager.Instance.TouchMenuSound();
	}
	public void SetShop()
	{
		SetTab(MenuIndex.Shop);
		UIControlManager.Instance.TouchMenuSound();
	}
	public void SetTab(MenuIndex tab, bool absolute = false)
	{
		// Tapping the current tab again does nothing, so the list is not rebuilt.
		if (cur_tab == tab && !absolute)
		{
			return ;
		}

		if (!absolute)
		{
			// Points are confirmed for the tab being left, before cur_tab changes.
			UpdatePoint.ConfirmPoint(CUR_TAB);
		}

		SetData();
		
		// Must be set before ResetList, which reads CUR_TAB to filter artifacts, and before
		// UpdateSubInfo, which switches on it.
		cur_tab = tab;

		List<int> lst = new List<int>();
		switch(tab)
		{
			case MenuIndex.Oasis:
				if (null != quest_auto)
				{
					quest_auto.DisableQuestAuto();
				}
				if(null != rebirth)
				{
					rebirth.gameObject.SetActive(true);
					rebirth.SetRebirthData();
				}
				lst = Table.Data_Oasis_Tab
						.OrderBy(pair => pair.Key)
						.Select(pair => pair.Key)
						.Distinct()
						.ToList();
				// Oasis and Quest pass sub = true, so ResetList lifts the list's bottom edge to
				// 170; these are the tabs that show the rebirth or quest-auto panel.
				ResetList<PanelController>(lst, "Panel", -255, 168, true);
			  break;
			case MenuIndex.Quest:
				if (null != quest_auto)
				{
					quest_auto.gameObject.SetActive(true);
					quest_auto.SetBuyQuestAutoData();
				}
				if(null != rebirth)
				{
					rebirth.DisableRebirthPanle();
				}
				lst = Table.Data_Quest_Tab
						.OrderBy(pair => pair.Key)
						.Select(pair => pair.Key)
						.Distinct()
						.ToList();
				ResetList<QuestPanel>(lst, "QuestPanel", -255, 168, true);
				break;
			case MenuIndex.Explore:
				if (null != quest_auto)
				{
					quest_auto.DisableQuestAuto();
				}
				if(null != rebirth)
				{
					rebirth.DisableRebirthPanle();
				}
				lst = Table.Data_Explore
						.OrderBy(pair => pair.Key)
						.Select(pair => pair.Key)
						.Distinct()
						.ToList();
				ResetList<ExplorePanel>(lst, "ExploerPanel", -184, 101, false);
				break;
			case MenuIndex.Artifact:
				// Recounts owned artifacts as those with a level above 0. If Artifact13 is still
				// locked and the count reaches its UnlockType (say 5 owned against an UnlockType
				// of 5), a notice popup is shown and its level is set to 0.
				GameScene.Instance.m_Achievement.ArtifactCount = 0;
                for(int i=0; i<Table.Data_Artifact.Count; ++i)
                {
                    if (GameScene.Instance.GetArtifactLevel(ArtifactTabIndex2.Artifact01+i) > 0)
                    {
						GameScene.Instance.m_Achievement.ArtifactCount++;
                    }
                }
				if (GameScene.Instance.IsArtifactLocked(ArtifactTabIndex2.Artifact13) && GameScene.Instance.m_Achievement.ArtifactCount >= Table.Data_Artifact[(int)ArtifactTabIndex2.Artifact13].UnlockType)
				{
					Notice_Popup popup = UIControlManager.Instance.ShowPopupNotice();

					if (null != popup)
					{
						popup.SetDataArtifact((int)ArtifactTabIndex2.Artifact13);
					}
					GameScene.Instance.SetArtifactLevel(ArtifactTabIndex2.Artifact13, 0);
				}

				if (null != quest_auto)
				{
					quest_auto.DisableQuestAuto();
				}
				if(null != rebirth)
				{
					rebirth.DisableRebirthPanle();
				}
				lst = Table.Data_Artifact
						.OrderBy(pair => pair.Key)
						.Select(pair => pair.Key)
						.Distinct()
						.ToList();
				ResetList<ArtifactPanel>(lst, "ArtifactPanel", -255, 168, false);
				break;
			case MenuIndex.Heart:
				if (null != quest_auto)
				{
					quest_auto.DisableQuestAuto();
				}
				if(null != rebirth)
				{
					rebirth.DisableRebirthPanle();
				}
				// Heart entries are ordered by Priority, and the list holds each entry's Num
				// rather than its table key.
				List<ShopHeart> hearts = Table.Data_ShopHeart.Values.ToList();
				hearts.Sort((a,b)=>(a.Priority.CompareTo(b.Priority)));
				lst = hearts.Select(a=>a.Num).ToList();
				ResetList<HeartPanel>(lst, "HeartShopPanel", -184, 168, false);
				break;
			case MenuIndex.Shop:
				if (null != quest_auto)
				{
					quest_auto.DisableQuestAuto();
				}
				if(null != rebirth)
				{
					rebirth.DisableRebirthPanle();
				}
				// Shop keys are taken in Priority order rather than key order.
				var shop_tab = Table.Data_ShopGem.OrderBy(pair => pair.Value.Priority);
				foreach(var pair in shop_tab)
				{
					lst.Add(pair.Key);
				}
				ResetList<GemPanel>(lst, "GemShopPanel", -184, 168, false);
				break;
		}

		// Runs after the list is built so the sub-info, button states and tutorial reflect the new
		// tab.
		UpdateSubInfo();

		SelectButton(tab);

		UIControlManager.Instance.UpdateActiveTutorial(false);
	}
	
	/// <summary>
	/// Panels from the last ResetList, in display order; GetPanel and the refreshers index into it.
	/// </summary>
	private List<PanelCommon> list_Panels = new List<PanelCommon>();
	
	// 입력된 리스트로 신규 생성
	private List<PanelCommon> ResetList<T>(List<int> lst, string name, float posY, float heigth, bool sub = false) where T : PanelCommon 
	{
		if (null == list_root || null == list_panel)
			return null;

		// Walks children from last to first so that indices of the remaining children stay valid
		// if EnqueFree detaches the current one.
		int child_count = list_root.childCount;
		for (int lp = child_count - 1; lp >= 0; lp--)
		{
			Transform child = list_root.GetChild(lp);
			if (null == child)
			{
				continue;
			}
			ResourceManager.EnqueFree(child.name, child.gameObject);
		}
		list_Panels.Clear();
		
		// posY sets the list area's top offset; the bottom offset is 170 when sub is true and 0
		// otherwise.
		Vector2 vec = list_panel.offsetMax;
		vec.y = posY;
		list_panel.offsetMax = vec;
		vec = list_panel.offsetMin;
		vec.y = sub ? 170 : 0;
		list_panel.offsetMin = vec;
		
		foreach (var num in lst)
		{
			#region Check CategoryIndex
			// On the Artifact tab, the five entries Artifact16 to Artifact20 are never listed.
			if(PanelMenu.CUR_TAB == MenuIndex.Artifact)
			{
				if(num == (int)ArtifactTabIndex2.Artifact16||
				num == (int)ArtifactTabIndex2.Artifact17 ||
				num == (int)ArtifactTabIndex2.Artifact20 ||
				num == (int)ArtifactTabIndex2.Artifact18 ||
				num == (int)ArtifactTabIndex2.Artifact19
				)
				{
					continue;
				}
			}
			#endregion

			GameObject obj = ResourceManager.GetFree(name);
			if (null == obj)
			{
				// If no free object is available, filling stops and all later entries are left
				// out.
				break;
			}
			obj.SetActive(true);
			obj.transform.SetParent(list_root);
			obj.transform.localScale = Vector3.one;
			
			T panel = obj.GetComponent<T>();
			list_Panels.Add(panel);
			
			panel.SetData(num);
		}

		list_root.anchoredPosition = new Vector2(list_root.anchoredPosition.x, 0);
		// Scroll resets to the top, and content height is panel count times height; for example,
		// 10 panels at 168 give 1680.
		list_root.sizeDelta = new Vector2(list_root.rect.width, list_Panels.Count * heigth);

		return list_Panels;

	} // ResetList
	
	// 지정된 구간으로 신규 생성
	private List<PanelCommon> ResetList<T>(int start, int end, string name, float posY, float heigth, bool sub = false) where T : PanelCommon 
	{
		if (null == list_root || null == list_panel)
			return null;

		int child_count = list_root.childCount;
		for (int lp = child_count - 1; lp >= 0; lp--)
		{
			Transform child = list_root.GetChild(lp);
			if (null == child)
			{
				continue;
			}
			ResourceManager.EnqueFree(child.name, child.gameObject);
		}
		list_Panels.Clear();
		
		Vector2 vec = list_panel.offsetMax;
		vec.y = posY;
		list_panel.offsetMax = vec;
		vec = list_panel.offsetMin;
		vec.y = sub ? 170 : 0;
		list_panel.offsetMin = vec;
		
		// Covers start to end - 1; for example, start 0 and end 3 gives numbers 0, 1 and 2.
		for (int num=start; num<end; ++num)
		{
			#region Check CategoryIndex
			if(PanelMenu.CUR_TAB == MenuIndex.Artifact &&
				(num == (int)ArtifactTabIndex2.Artifact16||
				num == (int)ArtifactTabIndex2.Artifact17 ||
				num == (int)ArtifactTabIndex2.Artifact20 ||
				num == (int)ArtifactTabIndex2.Artifact18 ||
				num == (int)ArtifactTabIndex2.Artifact19
				))
			{
				continue;
			}
			#endregion

			GameObject obj = ResourceManager.GetFree(name);
			if (null == obj)
			{
				break;
			}
			obj.SetActive(true);
			obj.transform.SetParent(list_root);
			obj.transform.localScale = Vector3.one;
			
			T panel = obj.GetComponent<T>();
			list_Panels.Add(panel);
			
			panel.SetData(num);
		}

		list_root.anchoredPosition = new Vector2(list_root.anchoredPosition.x, 0);
		list_root.sizeDelta = new Vector2(list_root.rect.width, list_Panels.Count * heigth);

		return list_Panels;

	} // ResetList
	
	public void CheckBtnInteractable()
	{
		if (!IS_ACTIVE || null == list_root)
		{
			return;
		}

		for (int lp = 0; lp < list_Panels.Count; lp++)
		{
			if (null == list_Panels[lp])
			{
				continue;
			}

			list_Panels[lp].CheckBtnInteractable();

		} // for lp
		
		// The rebirth reset button is rechecked along with the list panels.
		CheckRebirtBtn();
	}
	
	public void UpdateCost()
	{
		if (!IS_ACTIVE || null == list_root)
		{
			return;
		}

		for (int lp = 0; lp < list_Panels.Count; lp++)
		{
			if (null == list_Panels[lp])
			{
				continue;
			}

			list_Panels[lp].UpdateCost();

		} // for lp

	} // UpdateCost
	
	// 특정 Panel만 갱신
	public void UpdateData(int idx = -1)
	{
		if (!IS_ACTIVE || null == list_root)
		{
			return;
		}
		
		for (int lp = 0; lp < list_Panels.Count; lp++)
		{
			if (null == list_Panels[lp])
			{
				continue;
			}
			else if (idx >= 0 && list_Panels[lp].g_ListIndex != idx)
			{
				continue;
			}
			
			list_Panels[lp].UpdatePanelData();
		}
	}
	
	public T GetPanel<T>(int idx) where T : PanelCommon
	{
		// Uses the position in list_Panels, so after the artifact skips a position can differ from
		// the table number. Out-of-range positions give null.
		if (list_Panels.Count <= idx || idx < 0)
			return null;
		
		return list_Panels[idx].GetComponent<T>();
	}
	
	public void UpdateSubInfo()
	{
		if (null == sub_info)
		{
			return;
		}

		// Sub-info is shown only for Oasis, Quest and Artifact and hidden on every other tab.
		switch(cur_tab)
		{
			case MenuIndex.Oasis:
				sub_info.gameObject.SetActive(true);
				sub_info.SetOasisSubInfo();
				break;
			
			case MenuIndex.Quest:
				sub_info.gameObject.SetActive(true);
				sub_info.SetQuestSubInfo();
				break;

			case MenuIndex.Artifact:
				sub_info.gameObject.SetActive(true);
				sub_info.SetArtifactSubInfo();
				break;

			default:
				sub_info.gameObject.SetActive(false);
				break;
		}
	}
	
	public void ChangeScope()
	{
		GameScene.Instance.ChangeScope();
	}
	
	public Transform ShowNotice(bool show)
	{
		if (null == notice)
		{
			// Found once and cached; returns null if the child is missing.
			notice = TR.Find("Panel_Notice");

		}

		if (null == notice)
		{
			return null;
		}

		notice.gameObject.SetActive(show);
		return notice;

	} // ShowNotice
	
	public bool IsShowNotice()
	{
		// False until ShowNotice has found the notice at least once.
		return null != notice && notice.gameObject.activeSelf;
	}
	
	public void OnUpdate()
	{
		if (!IS_ACTIVE || null == list_root)
		{
			return;
		}

		for (int lp = 0; lp < list_Panels.Count; lp++)
		{
			if (null == list_Panels[lp])
			{
				continue;
			}

			list_Panels[lp].OnUpdate();

		} // for lp

	} // OnUpdate

	public void SetReBirthData()
	{
		if(rebirth==null)
			return;

		rebirth.SetRebirthData();
	}
	
	public void CheckRebirtBtn ()
	{
		if(rebirth==null)
			return;

		rebirth.CheckBtnInteractableReset();
	}

	public void SetRebirtText (TimeSpan t)
	{
		if(rebirth==null)
			return;

		rebirth.SetResetTimeText(t);
	}

    public void UpdateTabNew()
    {
        Transform tr = TR.Find("Panel_Buttons").transform;

        for (var n = MenuIndex.Oasis; n < MenuIndex.Max; n++)
        {
			// Each button's New badge follows UpdatePoint.IsPoint for its tab.
			Util.Find_N_Active(tr, string.Format("Button{0}/New", ((int)n).ToString()), UpdatePoint.IsPoint(n));
        }
    }

	void OnDisable ()
	{
		var rect = TR as RectTransform;

		if(rect == null)
			return;

		// When disabled, the panel snaps to x = 367 if marked active or -600 otherwise, keeping
		// its y position.
		Vector2 vec = rect.anchoredPosition;

		if(is_active)
		{
			rect.anchoredPosition = new Vector2(367f,vec.y);
		}
		else
		{
			rect.anchoredPosition = new Vector2(-600f,vec.y);
		}
	}
}
