/*
 * Shows content tied to the current Public_Argument event type. It either instantiates a
 * configured prefab under this transform, or it sets a sprite on the attached Image. On Start and
 * OnEnable the prefab list takes priority, and the sprite list is used only when event_datas is
 * empty. The prefab path looks up and instantiates once, and later calls only toggle its active
 * state. The sprite path repeats its lookup on every call.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using MBS ;
using UnityEngine.UI ;

public class DayEventController : MonoBehaviour {
	/// <summary>
	/// Guards LoadObject only, and LoadUI ignores it.
	/// </summary>
	bool loaded ;
   public bool start_n_load = true;
   public bool load_n_show = true;

   public List<DayEventData> event_datas = new List<DayEventData>();
   public List<DayEventDataUI> event_UIs = new List<DayEventDataUI>();
   
   GameObject event_Object;
   Sprite event_sprite;

   [System.Serializable]
	public class DayEventData
	{
      public Public_Argument.eEVENT event_Type;
      public GameObject event_object;
	}

   [System.Serializable]
   public class DayEventDataUI
   {
      public Public_Argument.eEVENT event_Type;
      public Sprite event_ui;
      public int check_value;
      
      /// <summary>
      /// A check_value of 0 matches any check. For example, check_value 2 matches only check 2.
      /// Start passes the default check 0, so entries with a non-zero check_value never match
      /// there.
      /// </summary>
      public bool IsAble(int check)
      {
         if (check_value == 0)
         {
            return true;
         }
         return check_value == check;
      }
   }
	
	public void Start()
	{
      if (start_n_load)
      {
         if (event_datas.Count > 0)
         {
            LoadObject(load_n_show);
         }
         else if (event_UIs.Count > 0)
         {
            LoadUI(load_n_show);
         }
      }
	}

	public void OnEnable()
	{
      if (start_n_load)
      {
         if (event_datas.Count > 0)
         {
            LoadObject(load_n_show);
         }
         else if (event_UIs.Count > 0)
         {
            LoadUI(load_n_show);
         }
      }
	}

	public DayEventData GetEvent()
	{
      for (int i = 0; i < event_datas.Count; i++)
		{
         if (event_datas[i].event_Type == Public_Argument.GET.EVENT_TYPE)
			{
				return event_datas[i];
			}
		}
		return null ;
	}

   public DayEventDataUI GetEventUI(int check)
   {
      for (int i = 0; i < event_UIs.Count; i++)
      {
         // An entry must match both the event type and IsAble, and the first such entry in list
         // order is returned.
         if (event_UIs[i].event_Type == Public_Argument.GET.EVENT_TYPE && event_UIs[i].IsAble(check))
         {
            return event_UIs[i];
         }
      }
      return null;
   }

	public GameObject LoadObject(bool show)
	{
		// Later calls skip the lookup. If the first lookup found nothing, event_Object stays null
		// for this instance's lifetime.
		if (loaded) {
         if (event_Object != null)
         {
            event_Object.SetActive(show);
         }
			return event_Object ;
		}

		loaded = true;

		if (event_Object == null)
		{
			DayEventData data = GetEvent ();
         if (data != null && data.event_object != null)
			{
				event_Object = Instantiate( data.event_object ) ;
				if (event_Object != null)
				{
					// Setting transform.parent keeps the world pose, so the local position, scale
					// and rotation are reset to sit the copy at this object's origin.
					event_Object.transform.parent = transform;
					event_Object.transform.localPosition = Vector3.zero;
					event_Object.transform.localScale = Vector3.one;
					event_Object.transform.localEulerAngles = Vector3.zero;
				}
			}
		}

      if (event_Object != null)
      {
         event_Object.SetActive(show);
      }
		return event_Object ;
   }

   public Sprite LoadUI(bool show , int check = 0)
   {
      // Needs an Image on the same GameObject, and returns null without one.
      Image img = GetComponent<Image>();
      if (img == null)
      {
         return null;
      }

      DayEventDataUI data = GetEventUI(check);
      // When nothing matches, the Image keeps whatever sprite it already had.
      if (data == null || data.event_ui == null)
      {
         return null;
      }

      event_sprite = img.sprite = data.event_ui;
      img.enabled = event_sprite != null;

      return data.event_ui ;
   }
	
}
