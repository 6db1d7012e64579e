/*
 * Builds a tree of Updater components that passes lifecycle events, each a delegate taking a float
 * delta, down from a root. In Awake each instance maps every event type to its virtual Custom*
 * handler, then attaches to the nearest Updater on an ancestor transform, or to the static root
 * list. Each default handler calls RecurEvent, which raises the same event on active children, so
 * an event sent at the root reaches the whole tree unless an override stops it. OnDestroy detaches
 * by finding the parent again.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Updater : MonoBehaviour {


		private Transform _tr = null;
		public Transform TR {
				get {
							if(_tr == null)
							{
									_tr = this.transform;
							}
							return _tr;
				}
		}

		/// <summary>
		/// Root is shared by all Updaters. root_child is one static list of top-level children that
		/// UpdaterRoot dispatches to, while list_child holds each instance's own children.
		/// </summary>
		protected static Updater Root = null;
		protected static List<Updater> root_child = new List<Updater>();
		protected List<Updater> list_child = new List<Updater>();


		public enum eEVENT_TYPE {
				None	= 0,
				Start,
				LoadTemplate,
				Init,
				LoadData,
				LoadLand,
				StartGame,
				Update,
				Reset,
				ResetGem,
				CloudLoad,
				Enable,
				Disable,

				Count
		}

		/// <summary>
		/// Awake fills this with one entry per event type; None holds null because GetAction has no
		/// case for it.
		/// </summary>
		[HideInInspector]
		public Dictionary<eEVENT_TYPE, System.Action<float>> map_Event = new Dictionary<eEVENT_TYPE, System.Action<float>>();

		void Awake()
		{
				// CustomAwake runs first, so an UpdaterRoot sets Root before Attach checks it.
				CustomAwake();
				for(eEVENT_TYPE i = eEVENT_TYPE.None; i < eEVENT_TYPE.Count; ++i)
				{
						try {
							// A key that is already present, for example one added by a subclass
							// in CustomAwake, throws ArgumentException, and that entry is kept as
							// it is.
							map_Event.Add(i, GetAction(i));
						}
						catch(ArgumentException)
						{
						}
				}

				Attach();

		}

		/// <summary>
		/// The handlers are virtual, so the delegates call a subclass's override.
		/// </summary>
		Action <float> GetAction(eEVENT_TYPE e)
		{
				switch(e)
				{
				case eEVENT_TYPE.Start:
						return CustomStart;
				case eEVENT_TYPE.LoadTemplate:
						return CustomLoadTemplate;
				case eEVENT_TYPE.Init:
						return CustomInit;
				case eEVENT_TYPE.LoadData:
						return CustomLoadData;
				case eEVENT_TYPE.LoadLand:
						return CustomLoadLand;
				case eEVENT_TYPE.StartGame:
						return CustomStartGame;
				case eEVENT_TYPE.Update:
						return CustomUpdate;
				case eEVENT_TYPE.Reset:
						return CustomReset;
				case eEVENT_TYPE.ResetGem:
						return CustomResetGem;
				case eEVENT_TYPE.CloudLoad:
						return CustomCloudLoad;
				case eEVENT_TYPE.Enable:
						return CustomEnable;
				case eEVENT_TYPE.Disable:
						return CustomDisable;
				}
				return null;
		}

		protected virtual void CustomAwake(){}



		/// <summary>
		/// Count is read once, so children added during dispatch are not reached this time. Null
		/// children and children whose GameObject is not activeSelf are skipped, and so are their
		/// subtrees, since dispatch passes through them.
		/// </summary>
		public virtual void RecurEvent(eEVENT_TYPE type, float delta)
		{
				for(int i = 0, max = list_child.Count; i < max; ++i)
				{
						if(list_child[i] != null && list_child[i].IsUpdateAble() && list_child[i].map_Event.ContainsKey(type))
								list_child[i].map_Event[type](delta);
				}
		}

		public virtual void CustomStart(float delta){
				RecurEvent(eEVENT_TYPE.Start, delta);
		}
		public virtual void CustomLoadTemplate(float delta){
				RecurEvent(eEVENT_TYPE.LoadTemplate, delta);
		}
		public virtual void CustomInit(float delta){
				RecurEvent(eEVENT_TYPE.Init, delta);
		}
		public virtual void CustomLoadData(float delta){
				RecurEvent(eEVENT_TYPE.LoadData, delta);
		}
		public virtual void CustomLoadLand(float delta){
				RecurEvent(eEVENT_TYPE.LoadLand, delta);
		}
		public virtual void CustomStartGame(float delta){
				RecurEvent(eEVENT_TYPE.StartGame, delta);
		}
		public virtual void CustomUpdate(float delta){
				RecurEvent(eEVENT_TYPE.Update, delta);
		}
		public virtual void CustomReset(float delta){
				RecurEvent(eEVENT_TYPE.Reset, delta);
		}
		public virtual void CustomResetGem(float delta){
				RecurEvent(eEVENT_TYPE.ResetGem, delta);
		}
		public virtual void CustomCloudLoad(float delta){
				RecurEvent(eEVENT_TYPE.CloudLoad, delta);
		}
		public virtual void CustomEnable(float delta){
				RecurEvent(eEVENT_TYPE.Enable, delta);
		}
		public virtual void CustomDisable(float delta){
				RecurEvent(eEVENT_TYPE.Disable, delta);
		}



		/// <summary>
		/// When no Root exists yet, or this is the Root, the child goes to the static root list,
		/// even if a non-root Updater found it. So the order of Awake calls decides where early
		/// children land.
		/// </summary>
		public void AttachChild(Updater child)
		{
				if(Root == null && this is UpdaterRoot)
						Root = this;

				if(child == null)
						return;

				if(Root == null || Root == this)
				{
						root_child.Add(child);
				}
				else
				{
						list_child.Add(child);
				}
		}
		/// <summary>
		/// Only the first matching entry is removed; the root searches the static list and other
		/// instances search their own.
		/// </summary>
		public void DetachChild(Updater child)
		{
				if(child == null)
						return;
				if(Root == this)
				{
						for(int i = 0, max = root_child.Count; i < max; ++i)
						{
								if(root_child[i] == child)
								{
										root_child.RemoveAt(i); return;
								}
						}
				}
				else
				{
						for(int i = 0, max = list_child.Count; i < max; ++i)
						{
								if(list_child[i] == child)
								{
										list_child.RemoveAt(i); return;
								}
						}
				}
		}

		/// <summary>
		/// Only the object's own active flag counts, not its parents' flags or whether the
		/// component is enabled.
		/// </summary>
		public bool IsUpdateAble()
		{
				return gameObject.activeSelf;
		}


		/// <summary>
		/// Walks up from tr and returns the first Updater found on a transform, or Root once past
		/// the top. Callers pass transform.parent, so the object's own Updater is never returned.
		/// </summary>
		public Updater FindParent(Transform tr = null)
		{
				if(tr == null)
						return Root;
				
				Updater up	= tr.GetComponent<Updater>();

				if(up != null)
						return up;

				return FindParent(tr.parent);
		}

		/// <summary>
		/// If FindParent returns null (no Root and no ancestor Updater), the instance adds itself
		/// to root_child directly.
		/// </summary>
		public void Attach()
		{
				if(Root == null && this is UpdaterRoot)
						Root = this;

				if(Root == this)
				{
						return;
				}
				
				var	parent	= FindParent(transform.parent);

				if(parent != null)
				{
						parent.AttachChild(this);
				}
				else
				{
						root_child.Add (this);
				}
		}

		/// <summary>
		/// The parent is searched again when the object is destroyed; if the hierarchy changed
		/// since Attach, a different Updater may be asked and nothing is removed.
		/// </summary>
		public void Detach()
		{
				if(Root == this)
						return;

				var	parent	= FindParent(transform.parent);
				
				if(parent != null)
				{
						parent.DetachChild(this);
				}
				else
				{
						root_child.Remove (this);
				}
		}

		public void OnDestroy()
		{
				Detach();
		}
}
