/*
 * Sets the particle renderer's material texture to the one configured for the current
 * Public_Argument event type. The lookup and assignment run at most once per component instance.
 * Later calls return the cached texture, which may be null.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using MBS;
using UnityEngineInternal ;


public class DayEevntParticle : MonoBehaviour {
   /// <summary>
   /// Set before the lookup, so a failed lookup is never retried.
   /// </summary>
   bool loaded;
   public bool start_n_load = true;
   public bool load_n_show = true;
   public List<DayEventTexture> event_textures = new List<DayEventTexture>() ;
   
   Texture event_Texture;
   
   [System.Serializable]
   public class DayEventTexture
   {
      public Public_Argument.eEVENT event_Type;
      public Texture event_texture;
   }
   
   public void Start()
   {
      if (start_n_load && event_textures.Count > 0)
      {
         LoadTexture(load_n_show);
      }
   }

   /// <summary>
   /// On first activation Unity calls OnEnable before Start, so Start's call returns through the
   /// loaded check.
   /// </summary>
   public void OnEnable()
   {
      if (start_n_load && event_textures.Count > 0)
      {
         LoadTexture(load_n_show);
      }
   }
   
   public DayEventTexture GetEventTexture()
   {
      for (int i = 0; i < event_textures.Count; i++)
      {
         // The first entry whose type matches wins, and later duplicates are ignored.
         if (event_textures[i].event_Type == Public_Argument.GET.EVENT_TYPE)
         {
            return event_textures[i];
         }
      }
      return null;
   }
   
   public Texture LoadTexture(bool show)
   {
      if (loaded)
      {
         return event_Texture;
      }
      loaded = true;
      DayEventTexture data = GetEventTexture();
      
      if (data == null || data.event_texture == null)
      {
         return null;
      }
      
      ParticleSystemRenderer rend = GetComponent<ParticleSystemRenderer>();
      
      if (rend != null && rend.material != null)
      {
         // Reading rend.material makes a per-renderer copy of the material, so only this
         // renderer's texture changes.
         event_Texture = rend.material.mainTexture = data.event_texture;
      }
      
      return event_Texture;
   }
}
