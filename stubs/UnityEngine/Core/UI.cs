// Stand-in for Unity's UnityEvent/UnityAction, EventSystems pointer events and UI Button/Selectable (engine not available here).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	public abstract class UnityEventBase
	{
		// The inspector target a layout gives: a method on the nearest component at or above `from` that has it.
		internal GameObject from;
		internal string method, arg;

		protected void InvokePersistent()
		{
			if (method == null || !from) return;
			// `Type.Method`: the target is an object elsewhere in the scene, the live component of that type.
			int d = method.IndexOf('.');
			string name = method.Substring(d + 1);
			var levels = d > 0 ? new[] { Object.FindObjectsOfType(typeof(MonoBehaviour)).Where(o => o.GetType().Name == method.Substring(0, d)).Take(1).Cast<MonoBehaviour>() }
				: Levels(from.transform);
			foreach (var level in levels)
				foreach (var c in level)
				{
					var m = Messages.Find(c.GetType(), name, null);
					if (m == null) continue;
					var ps = m.GetParameters();
					object a = ps.Length == 0 ? null : ps[0].ParameterType == typeof(int) ? int.Parse(arg, CultureInfo.InvariantCulture) : (object)arg;
					Engine.Call(c, m, a);
					return;
				}
			Engine.LogError($"onClick target {method} not found above {from.name}");
		}
		static IEnumerable<IEnumerable<MonoBehaviour>> Levels(Transform t)
		{
			for (; t != null; t = t.parent) yield return t.gameObject.comps.OfType<MonoBehaviour>();
		}
		internal UnityEventBase CloneFor(Dictionary<object, object> map)
		{
			var e = (UnityEventBase)Activator.CreateInstance(GetType(), true);
			e.from = from != null && map.TryGetValue(from, out var f) ? (GameObject)f : from;
			e.method = method;
			e.arg = arg;
			return e;
		}
	}

	public class UnityEvent : UnityEventBase
	{
		readonly List<UnityAction> calls = new List<UnityAction>();
		public void AddListener(UnityAction call) => calls.Add(call);
		public void RemoveAllListeners() => calls.Clear();
		public void Invoke()
		{
			InvokePersistent();
			foreach (var c in calls.ToList()) Engine.Guard(() => c(), "UnityEvent listener");
		}
	}

	public class UnityEvent<T0> : UnityEventBase
	{
		readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) => calls.Add(call);
		public void Invoke(T0 arg0)
		{
			InvokePersistent();
			foreach (var c in calls.ToList()) Engine.Guard(() => c(arg0), "UnityEvent listener");
		}
	}
}

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler { }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }

	public class PointerEventData
	{
		/// <summary>
		/// The event system passed in is dropped here, while Unity keeps it on the event data.
		/// </summary>
		public PointerEventData(EventSystem eventSystem) { }
		public Vector2 position { get; set; }
	}
	public struct RaycastResult { }
	public abstract class UIBehaviour : MonoBehaviour { }

	// No geometry here: a pointer is over UI only while Engine.Click presses a UI object.
	public class EventSystem : MonoBehaviour
	{
		public static EventSystem current { get; set; }
		/// <summary>
		/// The pointerId is ignored in this stub, while Unity asks about that one pointer.
		/// </summary>
		public bool IsPointerOverGameObject(int pointerId) => Engine.pressOnUI;
		public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
		{
			// The list is not cleared first in this stub, while Unity's RaycastAll clears
			// raycastResults before it fills it.
			if (Engine.pressOnUI) raycastResults.Add(new RaycastResult());
		}
	}
}

namespace UnityEngine.UI
{
	public class Selectable : UIBehaviour
	{
		public bool interactable { get; set; } = true;
	}

	public class Button : Selectable, IPointerClickHandler
	{
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
		public virtual void OnPointerClick(PointerEventData eventData)
		{
			// This stub does not check which pointer button was used, while Unity's Button reacts
			// only to the left button.
			if (isActiveAndEnabled && interactable) onClick.Invoke();
		}
	}
}
