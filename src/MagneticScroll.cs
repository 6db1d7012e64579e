/*
 * Snaps a ScrollRect's grid content to whole cells. After release, once scroll velocity falls to
 * limit_velocity or below, it stops the scroll and eases to the nearest cell over move_time. It
 * then reports the cell indices through move_complete. The component removes itself if no
 * ScrollRect or child GridLayoutGroup exists.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
using System;

public class MagneticScroll : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

	public float move_time = 0.3f;
	public float limit_velocity = 200.0f;
	public Action<int, int> move_complete;

	private RectTransform rc;
	private Vector2 upPos = Vector2.zero;
	private Vector2 targetPos = Vector2.zero;
	float end_time = 0;

	private GridLayoutGroup grid;
	private ScrollRect scroll;

	private bool up = false;
	private bool down = false;

	void Awake() {
		scroll = gameObject.GetComponent<ScrollRect>();
		if (null == scroll)
		{
			GameObject.Destroy(this);
			return;
		}

		grid = gameObject.GetComponentInChildren<GridLayoutGroup>();
		if( null == grid )
		{
			GameObject.Destroy (this);
			return;
		}
		rc = grid.GetComponent<RectTransform> ();
		scroll.onValueChanged.AddListener(OnScrollValueChanged);
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		down = true;
		up = false;
		targetPos = upPos = Vector2.zero;
		end_time = 0f;
	}
	
	public void OnPointerUp(PointerEventData eventData)
	{
		down = false;
		up = true;
	}

	/// <summary>
	/// Rounds to the nearest cell and then adds the offset. With cell size 200 and position -330:
	/// idx -1, gap -130, |gap| &gt; 100 so idx -2 and target -400.
	/// </summary>
	private void CalcPos(int x = 0, int y = 0)
	{
		up = false;
		upPos = rc.anchoredPosition;
		Vector2 idx = new Vector2((int)(upPos.x / grid.cellSize.x), (int)(upPos.y / grid.cellSize.y));
		Vector2 gap = new Vector2(upPos.x % grid.cellSize.x, upPos.y % grid.cellSize.y);

		if(Mathf.Abs(gap.x) > grid.cellSize.x * 0.5f) {
			idx.x += gap.x < 0 ? -1 : 1;
		}
		if(Mathf.Abs(gap.y) > grid.cellSize.y * 0.5f) {
			idx.y += gap.y < 0 ? -1 : 1;
		}
		idx.x += x;
		idx.y += y;
		targetPos = new Vector2(idx.x * grid.cellSize.x, idx.y * grid.cellSize.y);
		
		end_time = Time.time + move_time;
	}
	
	void Update() {
		if(rc == null || end_time == 0f) return;
		if(end_time <= Time.time) {
			SetTargetPos();
			return;
		}

		// Ease-out cubic: per is 0 at the start and reaches 1 at end_time.
		float per= 1 - Mathf.Pow((end_time - Time.time) / move_time, 3);
		rc.anchoredPosition = Vector2.Lerp(upPos, targetPos, per);
	}

	void SetTargetPos() {
		end_time = 0;
		rc.anchoredPosition = targetPos;
		up = false;
		if(move_complete != null) {
			// Indices are negated content positions, so target -400 with cell 200 reports 2.
			move_complete((int)(targetPos.x / grid.cellSize.x * -1), (int)(targetPos.y / grid.cellSize.y * -1));
		}
	}

	public void OnScrollValueChanged(Vector2 pos)
	{
		// While the pointer is held, nothing snaps; a fast fling also arms the snap without a
		// pointer release.
		if(down) return;
		if(up == false)
		{
			if(scroll.velocity.magnitude > limit_velocity)
			{
				up = true;
			}
		}
		
		if(up)
		{
			if(scroll.velocity.magnitude <= limit_velocity)
			{
				scroll.velocity = Vector2.zero;
				CalcPos();
			}
		}
	}

	/// <summary>
	/// Offsets are negated because content moves opposite to the reported index; immediate skips
	/// the easing.
	/// </summary>
	public void ToMove(int x, int y, bool immediate = false) {
		CalcPos(-x, -y);
		if(immediate) {
			SetTargetPos();
		}
	}
}
