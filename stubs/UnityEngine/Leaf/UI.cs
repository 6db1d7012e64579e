// Stand-in for Unity's UnityEngine.UI graphics and widgets (Text, Image, RawImage, Slider, ScrollRect, GridLayoutGroup): state only, nothing is drawn (engine not available here).
using System;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Graphic : UIBehaviour
	{
		public Color color = Color.white;
		public RectTransform rectTransform => transform as RectTransform;
		/// <summary>
		/// This does nothing here, while Unity fades the graphic's rendered alpha over the
		/// duration.
		/// </summary>
		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { }
	}

	public class MaskableGraphic : Graphic { }

	public enum VerticalWrapMode { Truncate, Overflow }

	public class Text : MaskableGraphic
	{
		public string text = "";
		public Font font;
		public VerticalWrapMode verticalOverflow;
		public int resizeTextMinSize = 10;
	}

	public class Image : MaskableGraphic
	{
		float fill = 1;
		public Sprite sprite;
		public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
	}

	public class RawImage : MaskableGraphic
	{
		public Texture texture;
	}

	public class Slider : Selectable
	{
		float min, max = 1, val;
		public float minValue { get => min; set { min = value; this.value = val; } }
		public float maxValue { get => max; set { max = value; this.value = val; } }
		public float value { get => val; set => val = Mathf.Clamp(value, min, max); }
	}

	public class ScrollRect : UIBehaviour
	{
		public class ScrollRectEvent : UnityEvent<Vector2> { }
		public ScrollRectEvent onValueChanged = new ScrollRectEvent();
		public Vector2 velocity;
	}

	public class GridLayoutGroup : UIBehaviour
	{
		public Vector2 cellSize = new Vector2(100, 100);
	}
}
