/*
 * Runs one skill button through three states, normal, running and cooldown, chosen each frame by
 * comparing two stored end times with the client clock. A Start*Skill method plays a sound, sets
 * the run end and the cooldown end, saves them with ES2 and switches to running. Update keeps the
 * state in step with the clock and, for Cloud, pays out hearts in ticks during the run. The STATUS
 * setter applies the visuals and effects on each change. LoadRemainTime restores and clamps the
 * saved times at Start.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class SkillButtonControler : MonoBehaviour
{
	public int g_Index;
	/// <summary>
	/// eNone is the default value of _status, so the first assignment of any other state runs its
	/// branch in the setter.
	/// </summary>
	private enum eBtnStatus { eNone,eNormal, eUsing, eCooltime, }
	public Button	g_Skillbtn;
	public Image	g_Img;
	public Text		g_Text;
	public GameObject g_Disable;

	private eBtnStatus _status;
	/// <summary>
	/// Hearts still owed by the Cloud skill; each payout tick subtracts from it, and whatever
	/// remains when cooldown begins is credited at once.
	/// </summary>
	int total_value;
	/// <summary>
	/// Seconds between Cloud payouts, 1 / VALUE (VALUE 4 gives 0.25 s); entering normal resets it
	/// to 0 so the next run recomputes it.
	/// </summary>
	double tick_value;

	/// <summary>
	/// Time of the last Cloud payout, saved under TAG_UPDATE.
	/// </summary>
	DateTimeEX pre_time = new DateTimeEX( DateTime.MinValue);
	DateTimeEX skill_end = new DateTimeEX(DateTime.MinValue);

	DateTimeEX using_end = new DateTimeEX(DateTime.MinValue);
	/// <summary>
	/// Last whole second written to the countdown text; -1 forces the next frame to rewrite it.
	/// </summary>
	int pre_remain_time = -1;

	/// <summary>
	/// Cached save tags; an empty string means the tag has not been built yet.
	/// </summary>
	string _tag_cool = string.Empty;
	string _tag_use = string.Empty;
	string _tag_update = string.Empty;

	/// <summary>
	/// The setter returns early on an unchanged value, so Update can assign every frame and effects
	/// still run only on transitions.
	/// </summary>
	private eBtnStatus STATUS {
		get { return _status; }
		set {
			if (_status == value) return;
			_status = value;
			switch (value) {
				case eBtnStatus.eNone:
					SetEffect( false);
					break;
				case eBtnStatus.eNormal:
					tick_value = 0;
					pre_remain_time = -1;
					FillGauge( 0);
					SetEffect( false);
					SetActiveBtn( true);
					UIControlManager.Instance.UpdatePanelSubInfo( );
					break;
				case eBtnStatus.eUsing:
					pre_remain_time = -1;
					FillGauge(1);
					SetEffect( true);
					SetActiveBtn( false, true);
					UIControlManager.Instance.UpdatePanelSubInfo();
					break;
				case eBtnStatus.eCooltime:
					FillGauge( 0);
					pre_time.DATE = DateTime.MinValue;
					SetEffect( false);
					SetActiveBtn( false, true);
					UIControlManager.Instance.UpdatePanelSubInfo( );
					break;
			}
		}
	}

	/// <summary>
	/// Seconds from the client clock to the cooldown end, negative once it has passed; assigning 0
	/// puts the end at the current time.
	/// </summary>
	public float SKILL_COOL_REMAIN_S {
		get {
			return (float)(skill_end.DATE - CWebManager.Instance.CLIENT_T).TotalSeconds;
		}
		set {
			skill_end.DATE = value == 0 ? CWebManager.Instance.CLIENT_T : CWebManager.Instance.CLIENT_T.AddSeconds(value);
		}
	}

	public float SKILL_REMAIN_S {
		get {
			return (float)(using_end.DATE - CWebManager.Instance.CLIENT_T).TotalSeconds;
		}
		set {
			using_end.DATE = value == 0 ? CWebManager.Instance.CLIENT_T : CWebManager.Instance.CLIENT_T.AddSeconds(value);
		}
	}

	int LEVEL {
		get {
			return GameScene.Instance.GetLevel( g_Index);
		}
	}

	/// <summary>
	/// InitValue plus HeartIncrease per level above 1, e.g. InitValue 5, HeartIncrease 2, level 3
	/// gives 9; returns 0 without a table row or with a negative index or level.
	/// </summary>
	int VALUE {
		get {
			if (Table.Data_Oasis_Tab.ContainsKey(g_Index) == false || g_Index < 0 || LEVEL < 0) {
				return 0;
			}
			return Table.Data_Oasis_Tab[g_Index].InitValue + Table.Data_Oasis_Tab[g_Index].HeartIncrease * (LEVEL - 1);
		}
	}

	/// <summary>
	/// Run and cooldown lengths in seconds from the table row, 0 when the row is missing.
	/// </summary>
	int RUNTIME {
		get {
			if (Table.Data_Oasis_Tab.ContainsKey(g_Index) == false || g_Index < 0) {
				return 0;
			}
			return Table.Data_Oasis_Tab[g_Index].RunTime;
		}
	}

	int COOLTIME {
		get {
			if (Table.Data_Oasis_Tab.ContainsKey(g_Index) == false || g_Index < 0) {
				return 0;
			}
			return Table.Data_Oasis_Tab[g_Index].CoolTime;
		}
	}

	public OasisTapIndex OASIS_TAB {
		get {
			return (OasisTapIndex)g_Index;
		}
	}

	string TAG {
		get {
			return ES2EX.GetTag(((OasisTapIndex)g_Index).ToString());
		}
	}

	/// <summary>
	/// Built once from the tab's enum name plus a suffix, then cached.
	/// </summary>
	string TAG_COOL {
		get {
			if (string.IsNullOrEmpty(_tag_cool)) {
				_tag_cool = ES2EX.GetTag(((OasisTapIndex)g_Index).ToString() + "Time2");
			}
			return _tag_cool;
		}
	}

	string TAG_USE {
		get {
			if (string.IsNullOrEmpty(_tag_use)) {
				_tag_use = ES2EX.GetTag(((OasisTapIndex)g_Index).ToString() + "use2");
			}
			return _tag_use;
		}
	}

	string TAG_UPDATE {
		get {
			if (string.IsNullOrEmpty(_tag_update)) {
				_tag_update = ES2EX.GetTag(((OasisTapIndex)g_Index).ToString() + "update2");
			}
			return _tag_update;
		}
	}

	/// <summary>
	/// True only during the run; cooldown counts as off.
	/// </summary>
	public bool IS_ON {
		get {
			return CWebManager.Instance.CLIENT_T < using_end.DATE; // 살아남아 있음.
		}
	}

	void Start() {
		g_Text.enabled = false;
		LoadRemainTime();
		return;
	}

	/// <summary>
	/// g_isLoading keeps this out while LoadRemainTime is rebuilding the times.
	/// </summary>
	void Update() {
		if (g_isLoading) return;

		DateTime now = CWebManager.Instance.CLIENT_T;
		if (now < using_end.DATE) {
			STATUS = eBtnStatus.eUsing;
			var remain = using_end.DATE - now;
			if (OASIS_TAB == OasisTapIndex.Cloud && total_value > 0) {
				if (tick_value == 0) {
					tick_value = 1.0 / VALUE;
				}
				// Whole ticks due since the last payout, capped at what is owed; pre_time moves
				// back by the leftover fraction so it carries over, e.g. tick 0.25 and elapsed 0.6
				// pay 2 and set pre_time to now minus 0.1 s.
				double elapsed = (now - pre_time.DATE).TotalSeconds;
				if (elapsed >= tick_value) {
					int ticks = (int)(elapsed / tick_value);
					if (total_value < ticks) {
						ticks = total_value;
					}
					pre_time.DATE = now.AddSeconds(ticks * tick_value - elapsed);
					total_value -= ticks;
					CalcSystem.Instance.CheckCalcType((int)eCASH.TYPE_TAP, CalcSystem.Instance.TAP_HEART * ticks, true);
					GameScene.Instance.GetHearts(CalcSystem.Instance.TAP_HEART);
					SaveUpdateTime();
				}
			}
			// The gauge drains from 1 to 0 over the run; RUNTIME 0 yields 0 instead of dividing by
			// zero.
			FillGauge(RUNTIME == 0 ? 0 : (float)remain.TotalSeconds / RUNTIME);
			// The text is rewritten only when the whole remaining second changes.
			if (pre_remain_time != (int)remain.TotalSeconds) {
				pre_remain_time = (int)remain.TotalSeconds;
				g_Text.SetText(remain.GetTimeString("mmss"));
			}
		} else if(now < skill_end.DATE) {
			var remain = skill_end.DATE - now;
			if (total_value > 0) {
				CalcSystem.Instance.CheckCalcType((int)eCASH.TYPE_TAP, total_value * CalcSystem.Instance.TAP_HEART, true);
				total_value = 0;
			}
			pre_time.DATE = now;
			SaveUpdateTime();
			STATUS = eBtnStatus.eCooltime;
			if (pre_remain_time != (int)remain.TotalSeconds) {
				pre_remain_time = (int)remain.TotalSeconds;
				g_Text.SetText(remain.GetTimeString("mmss"));
			}
		} else if(IsSkillActive() == false) {
			STATUS = eBtnStatus.eNormal;
		}

		return;
	}

	public void FillGauge( float value = 0) {
		if (g_Img == null)
			return;
		g_Img.fillAmount = value;
	}

	public bool IsSkillActive() {
		if (g_Skillbtn == null)
			return false;
		return g_Skillbtn.interactable;
	}

	/// <summary>
	/// The countdown text is shown exactly when the button is disabled; the overlay needs both a
	/// disabled button and disable true.
	/// </summary>
	public void SetActiveBtn( bool act, bool disable = true) {
		if (g_Text != null) {
			g_Text.enabled = !act;
		}

		if (g_Skillbtn != null) {
			g_Skillbtn.interactable = act;
		}

		if (g_Disable != null) {
			g_Disable.SetActive( !act && disable);
		}
	}

	/// <summary>
	/// The cooldown end is counted from the run end, so RUNTIME 30 and COOLTIME 60 run until now+30
	/// and lock until now+90; pre_time starts Cloud payouts at the current time.
	/// </summary>
	void SetCoolTime()
	{
		pre_time.DATE = CWebManager.Instance.CLIENT_T.AddSeconds( 0);
		SKILL_REMAIN_S = RUNTIME;
		SKILL_COOL_REMAIN_S = SKILL_REMAIN_S + COOLTIME;
		SaveAllTime();
		return;
	}

	/// <summary>
	/// Rain and Wind publish VALUE to CalcSystem while on and 0 when off; Cloud only toggles its
	/// visual; other tabs do nothing.
	/// </summary>
	void SetEffect(bool on) {
		switch (OASIS_TAB) {
			case OasisTapIndex.Cloud:
				SuperManager.ins.SetCloud( on);
				break;
			case OasisTapIndex.Rain:
				CalcSystem.Instance.isUsingRain = on;
				CalcSystem.Instance.RainValue = on ? VALUE : 0;
				SuperManager.ins.SetCherry( on);
				break;
			case OasisTapIndex.Wind:
				CalcSystem.Instance.isUsingWind = on;
				CalcSystem.Instance.WindValue = (on ? VALUE : 0);
				SuperManager.ins.SetBuffDandelion( on);
				break;
		}
	}

	void UseSkill()
	{
		SoundManager.PlayEffect("use_skill");
		// Times are set and saved before STATUS switches, so the running state starts from the new
		// end times.
		SetCoolTime();
		STATUS = eBtnStatus.eUsing;
	}

	public void StartCloudSkill() {
		UseSkill( );
		// Set after UseSkill: hearts per second times run seconds, e.g. VALUE 4 and RUNTIME 30 owe
		// 120.
		total_value = VALUE * RUNTIME;
	}

	/// <summary>
	/// Needs an object tagged Effect with a Camera; spawns BigHeart 25 units in front of the screen
	/// centre and credits TAP_HEART times VALUE immediately before starting the timers.
	/// </summary>
	public void StartWaterholeSkill() {
		var obj = GameObject.FindGameObjectWithTag("Effect");
		var cam = obj.GetComponent<Camera>();
		var vec = cam.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height / 2, 25));
		GameObject go = ResourceManager.Clone( "BigHeart");
		go.transform.position = vec;
		CalcSystem.Instance.CheckCalcType((int)eCASH.TYPE_SKILL, CalcSystem.Instance.TAP_HEART * VALUE, false);

		UseSkill();
	}

	public void StartRainSkill() {
		UseSkill();
	}

	public void StartWindSkill() {
		UseSkill();
	}

	public void SaveAllTime() {
		SaveProtectedTime();
		SaveUpdateTime();
	}

	void SaveUpdateTime() {
		ES2.Save( pre_time.ToString(), TAG_UPDATE );
	}

	void SaveProtectedTime()
	{
		ES2.Save( skill_end.ToString(), TAG_COOL);
		ES2.Save( using_end.ToString(), TAG_USE);
	}

	bool g_isLoading = false;
	public void LoadRemainTime() {
		g_isLoading = true;

		// Clamps a loaded cooldown end into 0..RUNTIME+COOLTIME seconds from now (the most SetCoolTime
		// stores), so clock changes cannot lengthen it.
		if( ES2EX.CheckNLoad<string>(TAG_COOL, (date) => {
			skill_end = new DateTimeEX(date);
			if (SKILL_COOL_REMAIN_S > RUNTIME + COOLTIME) {
				SKILL_COOL_REMAIN_S = RUNTIME + COOLTIME;
			} else if(SKILL_COOL_REMAIN_S < 0 ) {
				SKILL_COOL_REMAIN_S = 0;
			}
		}) == false ) {
			skill_end.DATE = CWebManager.Instance.CLIENT_T.AddSeconds( 0);
		}

		// More than 1.2 times RUNTIME left is reset to 0, ending the run; between RUNTIME and that
		// it is clamped, e.g. RUNTIME 30: 35 becomes 30, 40 becomes 0.
		if (ES2EX.CheckNLoad<string>(TAG_USE, (date) => {
			using_end = new DateTimeEX(date);
			if (SKILL_REMAIN_S > RUNTIME * 1.2f) {
				SKILL_REMAIN_S = 0;
			} else if (SKILL_REMAIN_S > RUNTIME) {
				SKILL_REMAIN_S = RUNTIME;
			}
		}) == false) {
			using_end.DATE = CWebManager.Instance.CLIENT_T.AddSeconds( 0);
		}

		if (ES2EX.CheckNLoad<string>(TAG_UPDATE, (date) => {
			pre_time = new DateTimeEX(date);
		}) == false) {
			pre_time.DATE = CWebManager.Instance.CLIENT_T.AddSeconds( 0);
		}

		// Rebuilds Cloud's owed hearts as seconds from the last payout to the run end times VALUE,
		// only when pre_time lies within VALUE*RUNTIME seconds before the end.
		if (OASIS_TAB == OasisTapIndex.Cloud && pre_time.DATE < using_end.DATE) {
			var date = using_end.DATE.AddSeconds(-VALUE * RUNTIME);
			if ( pre_time.DATE >= date) {
				total_value = (int)((using_end.DATE - pre_time.DATE).TotalSeconds * VALUE);
			}
		}
		g_isLoading = false;
	}

	/// <summary>
	/// Puts both end times at the current time and saves them; the STATUS setter does nothing if
	/// already normal.
	/// </summary>
	public void StopSkill() {
		SKILL_COOL_REMAIN_S = 0;
		SKILL_REMAIN_S = 0;
		pre_time.DATE = CWebManager.Instance.CLIENT_T.AddSeconds( 0);
		SaveAllTime();
		STATUS = eBtnStatus.eNormal;
	}

	/// <summary>
	/// Invoke finds HideEffect by its name, so renaming it stops the effect from hiding after 3 s.
	/// </summary>
	public void ShowEffect() {
		this.transform.Find_N_Active( "SkillAppear", true);
		Invoke( "HideEffect", 3f);
	}

	public void HideEffect() {
		this.transform.Find_N_Active( "SkillAppear", false);
	}
}
