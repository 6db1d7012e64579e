/*
 * Root of the Updater tree: it claims the static Root in CustomAwake, sends Start once and Update
 * every frame with Time.deltaTime, and dispatches through the static root list. EVENT_TYPE records
 * the last event other than Update that it sent.
 */
using UnityEngine;

public class UpdaterRoot : Updater {
		Updater.eEVENT_TYPE		e_type = Updater.eEVENT_TYPE.Count;
		public Updater.eEVENT_TYPE		EVENT_TYPE { get {
						return	e_type;
				}
		}
		
		protected override void CustomAwake()
		{
				Updater.Root	= this;
		}

		public void Start()
		{
				CustomStart (0);
		}

		public void Update()
		{
				CustomUpdate (Time.deltaTime);
		}

		public override void RecurEvent(eEVENT_TYPE type, float delta)
		{
				if(type != Updater.eEVENT_TYPE.Update)
						e_type = type;
				for(int i = 0, max = root_child.Count; i < max; ++i)
				{
						if(root_child[i] != null && root_child[i].IsUpdateAble() && root_child[i].map_Event.ContainsKey(type))
								root_child[i].map_Event[type](delta);
				}
		}
}
