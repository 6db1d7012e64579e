/*
 * Runs the main game loop of the oasis idle game as a singleton Updater. It loads and converts
 * saved progress with ES2, computes heart yields for taps, seeds and ten timed quests, and moves
 * quest timers and offline rewards forward against the web manager's client clock. The lifecycle
 * overrides run in this order: CustomStart, CustomInit, CustomLoadData (which loads saves and sets
 * isLoading), then CustomStartGame once a land scene has loaded. CustomUpdate and FixedUpdate do
 * nothing until isLoading is true. Level changes flow through CheckOasisLv, LevelUpQuest and the
 * Refresh methods, which write their results into Heart and CalcSystem. The class also holds
 * rewarded-ad readiness, purchase restore and payment calls, event image spawning, note-driven
 * weather and a registry of localized texts.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;
using ScottGarland;

public class GameScene : Updater
{
	#region static members
	public const string EVENT_TAG = "Event";
	/// <summary>
	/// Assigned in CustomAwake, so Instance stays null until this component has awoken; every other
	/// manager reaches this class through that static.
	/// </summary>
	private static GameScene instance;
	public static GameScene Instance { get { return instance; } }
	#endregion static members
	[HideInInspector]	public List<string> listGroup = new List<string>();
	/// <summary>
	/// The lands the player owns; SELECT_LAND refuses any value not listed here, so by default only
	/// 900 and 901 can be selected.
	/// </summary>
	[HideInInspector]	public List<int> has_land = new List<int>(new int[]{900,901});
	private int _select_land = 900;
	/// <summary>
	/// The setter silently ignores a land number that is missing from Table.Data_Land or from
	/// has_land, leaving the current land and save-file prefix unchanged; a valid number also
	/// switches SceneNameSelecter to that land's prefix.
	/// </summary>
	public int SELECT_LAND
	{
		get { return _select_land; }
		set
		{
			if ( !Table.Data_Land.ContainsKey( value ) )		return;
			if ( has_land.Count(a=>a==value) <= 0 )				return;
			_select_land = value;

			//점령지 파일저장명 변경
			SceneNameSelecter.GET.SetPreFix( Table.Data_Land[value].PreFix );
		}
	}

	/// <summary>
	/// Backing store for every level and auto flag that GetLevel, GetAuto, SetQuestLevel and
	/// SetExploreLevel read and write, and the source of BeforeOasisLv, which CheckOasisLv uses to
	/// apply each level-up row only once.
	/// </summary>
	public LvSaveData m_LvSave = new LvSaveData();
	[HideInInspector]	public int GroupNum = 0;
	[HideInInspector]	public int Scope = 1;
	[HideInInspector]	public string SoundNote = string.Empty;

	/// <summary>
	/// Event image tuning: the Max values cap how many music and dialog images may exist at once,
	/// the Loop values are the InvokeRepeating period in seconds used by StartEventMusicDialog, and
	/// the Chance values are percentages compared against a random number from 1 to 99.
	/// </summary>
	public int g_EventMusicMax = 0;
	public int g_EventDialogMax = 0;
	public int g_EventLoopMusic = 0;
	public int g_EventLoopDialog = 0;
	public int g_EventEndMusic = 0;
	public int g_EventEndDialog = 0;
	public int g_EventMusicChance = 0;
	public int g_EventDialogChance = 0;

	public List<EventImageController> list_Music = new List<EventImageController>();			///< 스넵샷 이미지 리스트 ( 카메라로 찍는 )
	public List<EventImageController> list_Dialog = new List<EventImageController>();			///< 스넵샷 이미지 리스트 ( 폴라로이드 사진 )

	[HideInInspector] public bool g_isGrow = false;
	[HideInInspector] public bool startLoad = true;

	/// <summary>
	/// Together with bisNoteRemove this clears the played-note buffer SoundNote after five seconds
	/// with no new note; PlayNote resets the timer on every note.
	/// </summary>
	private float NoteRemovetimer = 0.0f;						//피아노 노트 초기화
	private bool bisNoteRemove = false;
	[HideInInspector]	public bool isLoading = false;
	[HideInInspector] public bool g_isOasisLevup = false;
	[HideInInspector] public int g_ElapsedTime = 0;									/// < 앱 끄고 켠 시간차이
	private bool quest_loaded = false;

	/// <summary>
	/// All three arrays are sized 10 in CustomStart and indexed by the zero-based quest element
	/// (quest index minus QuestTabIndex.Quest1); CalcQuestHeart fills them and the Get*Quest*
	/// readers return 0 or -1 for out-of-range elements.
	/// </summary>
	[HideInInspector] public BigInteger[] quest_tick_heart;				/// < 퀘스트 1틱당 수급하트 량
	[HideInInspector] public float[] quest_per_sec;						/// < 퀘스트 1틱 시간
	[HideInInspector] public BigInteger[] quest_sec_heart;				/// < 퀘스트 1초당 수급하트 량

	/// <summary>
	/// Callbacks queued here run once on the first CustomUpdate after quest yields have been
	/// computed (quest_loaded), then the list is cleared.
	/// </summary>
	public List<System.Action> list_LoadedAction = new List<System.Action>();

	public AdTime m_AdTime = new AdTime();
	public AdTimeDate m_AdTimeDate = new AdTimeDate();

	/// <summary>
	/// DateTime.MinValue means no boost is active, because IS_HEART_BOOST compares the client time
	/// against this end time.
	/// </summary>
	protected DateTime _heart_boost = DateTime.MinValue;			/// < 하트보스터 인터벌
	private DateTimeEX _reset_end_date = new DateTimeEX(DateTime.Now);			/// < Rebirth 초기화 일시

	/// <summary>
	/// The coroutine handles are kept so that SetHeartAdTime and SetGemAdTime can stop a running
	/// countdown before starting a new one, which avoids two timers updating the same UI.
	/// </summary>
	private IEnumerator AdGemCoroutine;
	private IEnumerator AdHeartCoroutine;
	private IEnumerator ResetTimeCoroutine;

	public ResetData m_resetData = new ResetData();					/// < 초기화 데이터
	public QuestSaveDataEx[] m_QuestSave;							/// < 퀘스트 저장 데이터

	public ArtifactData m_ArtifactData = new ArtifactData();						/// < 유물 데이터
	public AchievementData m_Achievement = new AchievementData();						/// < 업적 데이터
	public OptionDataEX m_Option = new OptionDataEX();
	
	public BigInteger g_TotalBonus = new BigInteger( 0 );							/// < 총 보상 ( 앱끄고 켠)
	public BigInteger g_AmountAdHeart = new BigInteger( 0 );						/// < 광고보고 받는 하트

	/// <summary>
	/// Cached sum of per-second yields of all quests with level above zero;
	/// GetTotalHeartPerSec(false) returns it without recomputing.
	/// </summary>
	[HideInInspector]	public BigInteger g_TotalHeartPerSec = new BigInteger();			/// < 초당 하트 수급량
	Daytime dayState;
	[HideInInspector] public bool pkgBooster = false;
	[HideInInspector] public bool isBuyPiecePkg = false;
	[HideInInspector] public bool isBuyHeartPkg = false;
	[HideInInspector] public bool isBuyGemPkg = false;
	[HideInInspector] public bool isReviewOn = false;
	[HideInInspector] public bool isBuyAdsOff = false;
	/// <summary>
	/// Always kept within 800 up to 799 plus the BGM table count by the BG_MUSIC setter.
	/// </summary>
	[HideInInspector] private int _bgMusic = 800;
	private bool isBackupLoad = false;
	
	/// <summary>
	/// Prevents a second ShowVideoAd while one is playing; cleared by VideoFinish, by the SDK error
	/// or non-completed finish handlers, or at once when the placement is not ready.
	/// </summary>
	private bool isAdplaying = false;
	/// 전면광고
	[HideInInspector] public float g_InterstitialADTimer	= 0;	/// < 전면 광고 재생 시간 ( 게임을 플레이해야 재생되는 로직이므로 )
	[HideInInspector] public bool	g_InterstitialAD		= false;	/// < 액티브중

	/// <summary>
	/// Bit 1 marks a pending main save and bit 2 a pending backup save; GameSave(false) and
	/// GameSaveBackup(false) only set these bits, and CustomUpdate turns them into full saves once
	/// the intro has passed.
	/// </summary>
	protected int save_flag = 0;
	/// <summary>
	/// Highest offline-bonus achievement id unlocked during this run, so RewardRest does not unlock
	/// the same id again; resetAch and questAch play the same role for reset and quest-level
	/// achievements.
	/// </summary>
	private int bonusAch = -1;

	/// <summary>
	/// Gate for ShowRewardedNotice: false while a notice popup is open, set back to true by that
	/// popup's close_action.
	/// </summary>
	private bool pop_able = true;
	private Queue<string> rewarded_items = new Queue<string>();
	private UnityEngine.Coroutine rewarded_co = null;

	/// <summary>
	/// Whole second of Time.time at the last music-helper check, so FixedUpdate refreshes that
	/// countdown once per second rather than every fixed step.
	/// </summary>
	private int last_update = -1;
	/// <summary>
	/// Unscaled time at which the treasure box should appear; 0 means no spawn is scheduled, and
	/// FixedUpdate schedules one on the next step.
	/// </summary>
	private float treasure_time = 0f;
	private Camera effect_cam = null;
	/// <summary>
	/// Candidate event-image hosts; GetEventImageController removes each picked entry, so retries
	/// within one SetEventDialog or SetEventMusic call never pick the same object twice.
	/// </summary>
	private List<GameObject> event_objs = null;
	/// <summary>
	/// Collects the level-up rows that CheckOasisLv must apply; reset to null at the start of each
	/// check and created lazily by UpdateOasis.
	/// </summary>
	private UpdateInfo update_info = null;

	/// <summary>
	/// The ad placement that VideoFinish rewards; set by ShowVideoAd and overwritten by the SDK
	/// finish handler with the placement it reports.
	/// </summary>
	private static int typeVideo = 0;
	private bool m_bMusicHelper = false;
	private DateTime m_dtHelperEnd = DateTime.Now;
	private int resetAch = 0;
	private bool m_bLoginChecker = false;

	private GameObject obj_start;
	private Transform obj_login;
	private Transform obj_treasure;

	/// <summary>
	/// Every Text passed to SetText, keyed by its instance id, so ChangeLangSet can rewrite all of
	/// them in the new language.
	/// </summary>
	private Dictionary<int, sText> dicText = new Dictionary<int, sText>();
	private int questAch = 0;

	private AndroidJavaClass m_UnityPlayer;
	private AndroidJavaObject m_UnityActivity;
	/// <summary>
	/// Readiness per ad placement number, true after the SDK's ready event and set false when that
	/// placement is shown.
	/// </summary>
	private Dictionary<int, bool> m_dicReadyAds = new Dictionary<int, bool>();
	/// <summary>
	/// Purchasable products keyed by gem shop tab index, filled once by SettingPaymentItem and read
	/// by BuyPaymentItem.
	/// </summary>
	public Dictionary<int, stPaymentItem> dicPaymentItem = new Dictionary<int, stPaymentItem>();

	public int EVENT_MUSIC_CNT  {	get { return list_Music.Count; } }
	public int EVENT_DIALOG_CNT  {	get { return list_Dialog.Count; } }

	public DateTime HEART_BOOST_END
	{
		get{ return _heart_boost; }
		set{ _heart_boost = value; }
	}
	/// <summary>
	/// The getter turns negative once the boost has ended; the setter clears the boost for values
	/// of zero or less, and recomputes tap, seed and quest yields because all three are multiplied
	/// while a boost is active.
	/// </summary>
	public int HEART_BOOST_REMAIN_SEC
	{
		get{ return (int)(_heart_boost - CWebManager.Instance.CLIENT_T).TotalSeconds; }
		set{ if ( value <= 0 )	_heart_boost = DateTime.MinValue;	
				 else				_heart_boost = CWebManager.Instance.CLIENT_T.AddSeconds( value ); 
			RefreshTapHeart();
			RefreshSeed();
			RefreshQuestHeart();
			UIControlManager.Instance.UpdatePanelMenu();
		}
	}

	public bool IS_HEART_BOOST
	{
		// Compares against HEART_BOOST_END, so a cleared boost (MinValue) always reads as
		// inactive.
		get{ return CWebManager.Instance.CLIENT_T < HEART_BOOST_END;	}
	}
	public DateTime AD_HEART_END { get { return m_AdTimeDate.Heart; } }			/// < 무료 광고 획득 일시
	/// <summary>
	/// Negative once the free-heart cooldown has passed; UpdateHeartNew treats zero or less as
	/// ready. The setter starts a new cooldown of that many seconds from the client time.
	/// </summary>
	public int AD_HEART_REMAIN_SEC
	{
		get{ return (int)(m_AdTimeDate.Heart - CWebManager.Instance.CLIENT_T).TotalSeconds; }
		set{ 
			m_AdTimeDate.Heart = CWebManager.Instance.CLIENT_T.AddSeconds( value );
		}
	}
	public DateTime AD_GEM_END{ 
		get { 	return m_AdTimeDate.Gem; }
	}			/// < 무료 광고 획득 일시
	public int AD_GEM_REMAIN_SEC
	{
		get{ return (int)(m_AdTimeDate.Gem - CWebManager.Instance.CLIENT_T).TotalSeconds; }
		set{ m_AdTimeDate.Gem = CWebManager.Instance.CLIENT_T.AddSeconds( value ); }
	}

	/// <summary>
	/// The setter rebuilds the rebirth end date from the client time; ResetFree sets it to
	/// OASIS_RESET_S and then starts ReBirthResetTimer.
	/// </summary>
	public int RESET_REMAIN_SEC{ 
		get{ return _reset_end_date.REMAIN_S; }
		set{ _reset_end_date = new DateTimeEX( CWebManager.Instance.CLIENT_T.AddSeconds( value ) ); }
	}			/// < Rebirth 초기화 남은 시간 ( 초 )

	/// <summary>
	/// Out-of-range values wrap to 800; for example, with 5 BGM rows, setting 805 stores 800, which
	/// lets CheckNPlayJukeBox increment past the last track and start again at the first.
	/// </summary>
	public int BG_MUSIC
	{
		get{ return _bgMusic; }
		set{ _bgMusic = value; 
			if ( _bgMusic < 800 || _bgMusic >= 800+Table.Data_BGM.Count ) { _bgMusic = 800; }
		}
	}

	/// <summary>
	/// Values of zero or less are stored as 1. Every assignment runs CheckOasisLv, which may unlock
	/// land groups, change scenes, unlock achievements and recompute tap and seed yields.
	/// </summary>
	public int OASIS_LV
	{
		get { return m_LvSave.OasisLv; }
		set
		{
			m_LvSave.OasisLv = value;
			if (m_LvSave.OasisLv <= 0)	m_LvSave.OasisLv = 1;
			CheckOasisLv();
		}
	}

	/// <summary>
	/// Values of zero or less are stored as 1, and the seed yield is recomputed at once.
	/// </summary>
	public int SEED_LV
	{
		get { return m_LvSave.SeedLv; }
		set
		{
			m_LvSave.SeedLv = value;
			if (m_LvSave.SeedLv <= 0)	m_LvSave.SeedLv = 1;
			RefreshSeed();
		}
	}

	/// <summary>
	/// The string form from GetResetTimeStr can be fed back here to restore the rebirth end date.
	/// </summary>
	public void SetResetTime( string time ) { _reset_end_date = new DateTimeEX( time ); }
	public string GetResetTimeStr() { return _reset_end_date.ToString(); }

	/// <summary>
	/// First lifecycle step: fixes the frame rate and resolution, loads options, asks the web
	/// manager for server time, loads public arguments and sizes the quest yield arrays.
	/// </summary>
	public override void CustomStart( float delta )
	{
		// -1 is Unity's SleepTimeout.NeverSleep, so the screen stays on during idle play.
		Screen.sleepTimeout = -1;
		pkgBooster = false;

		Application.targetFrameRate = 30;
		// Caps the resolution by screen height: a 1440 px screen becomes 1920x1080, a 900 px
		// screen 1280x720 and a 600 px screen 900x506; screens of 506 px or less keep their size.
		if ( Screen.height > 1080 )		Screen.SetResolution(1920,1080,true);
		else if ( Screen.height > 720 )		Screen.SetResolution(1280,720,true);
		else if ( Screen.height > 506 )		Screen.SetResolution(900,506,true);

		SceneNameSelecter.GET.SetPreFix("Land_");

		// Prefers the newer OptionDataEx save; when only the older OptionData exists, its three
		// flags are copied into a fresh OptionDataEX and the remaining options keep their
		// defaults.
		if ( ES2.Exists(ES2EX.GetTag("OptionDataEx")) )
		{	m_Option = ES2.Load<OptionDataEX>(ES2EX.GetTag("OptionDataEx")); }
		else if ( ES2.Exists(ES2EX.GetTag("OptionData")) )
		{
			OptionData pre_opdata = ES2.Load<OptionData>(ES2EX.GetTag("OptionData"));
			m_Option.IsBgOn = pre_opdata.IsBgOn;
			m_Option.IsEffectOn = pre_opdata.IsEffectOn;
			m_Option.IsShadowOn = pre_opdata.IsShadowOn;
		}

		CWebManager.Instance.TimeServer();

		SuperManager.ins.dataManager.Pubulic_Argument_Load();
		// The length must stay at 10, because UpdateQuestNew, RefreshQuestHeart and RewardRest all
		// loop over exactly ten quests.
		int quest_cnt = 10;
		quest_tick_heart = new BigInteger[quest_cnt];
		quest_sec_heart = new BigInteger[quest_cnt];
		quest_per_sec = new float[quest_cnt];
	}

	/// <summary>
	/// Runs each time a land scene finishes loading. It applies options, starts event spawning and
	/// ad timers, recomputes yields and red dots, unlocks the saved land groups, and on the first
	/// load also pays the offline reward, starts music and sets up the ad SDK.
	/// </summary>
	public override void CustomStartGame( float delta )
	{
		SuperManager.ins.LightSetting( m_Option.IsShadowOn? LightShadows.Soft: LightShadows.None );
		
		AudioOptionPlayer.SOUND = m_Option.IsEffectOn;

		SuperManager.ins.SetCloud( SkillButtonManager.IsSkillOn(0) );
		
		base.CustomStartGame( delta );
		// OnUI is delayed so the fade-in and scene objects are in place before the UI and popups
		// are shown.
		Invoke( "OnUI", 2f );

		StartEventMusicDialog();
		FindTreasureBox();

		SetHeartAdTime();
		SetGemAdTime();
		SetResetTime();
		UIControlManager.Instance.CheckArtifactAchievement();
		RefreshTapHeart();
		RefreshSeed();
		RefreshQuestHeart();

		UpateArtifactNew();
		UpdateQuestNew();
		UpdateExploreNew();
		UpdateOasisNew();
		UIControlManager.Instance.CheckExploreSlider(true);

		//오아시스 배경 시간설정
		SuperManager.ins.CheckDaytime(dayState);

		// An instant fade-out followed by camera setup and a two-second fade-in hides the camera
		// repositioning.
		CameraManager.Instance.FadeOut( CameraManager.FADE_TYPE.INGAME, 0f, ()=>{
			CameraManager.Instance.SetblSetup(35f);
			CameraManager.Instance.FadeIn( CameraManager.FADE_TYPE.INGAME, 2f, ()=>{} );
		});

		//오아시스 데이터 로딩된 상태에 따른 해금처리
		GameObject _treeRoot = LandRoot.GET.TREE.gameObject;
		// Re-enables every land group recorded in listGroup, since a freshly loaded scene starts
		// with those groups in their scene defaults; names that do not exist in this scene are
		// skipped.
		for ( int i=0; i<listGroup.Count; i++ )
		{
			string _group = listGroup[i];

			Transform node = _treeRoot.transform.FindChild( _group );
			if ( node == null )		continue;
			GameObject group = node.gameObject;
			group.SetActive( group );
			foreach ( Transform child in group.transform ) { if ( child != null )	child.gameObject.SetActive( true ); }
		}

		// Only the first StartGame after launch pays the offline reward and starts the jukebox;
		// startLoad is cleared at the end of this method.
		if ( startLoad )
		{
			RewardRest();
			PlayJukeBox();
		}
		//퀘스트 데이터 maxcap 적용
		for ( int i=0; i<m_QuestSave.Length; i++ )
		{
			if ( m_QuestSave[i] == null ) continue;
			// Limits each quest's end time to one slider period from now; for example, with a 5 s
			// slider, a saved end time 60 s ahead is pulled in to 5 s ahead, so a quest never
			// waits longer than one cycle.
			float time = GetQuestSliderSec(i);
			DateTime maxCap = CWebManager.Instance.CLIENT_T.AddSeconds( time );
			if ( m_QuestSave[i].EndTime > maxCap )  {	m_QuestSave[i].EndTime = maxCap;	}
		}

		//구입해서 소진하지 못한 아이템 검사
		SettingPaymentItem();
		if ( startLoad )	SettingOneWaySDK();	// once: the handlers stay subscribed across later StartGames
		// Asks the server for purchases still to be delivered to this device; Response_Restore
		// handles the reply.
		string url = CWebManager.SERVER_URL;
		WWWForm form = new WWWForm();
		form.AddField( "cmd", "payment_restore" );
		form.AddField( "userid", SystemInfo.deviceUniqueIdentifier );
		StartCoroutine( CWebManager.Instance.Send2(new List<string>{url}, form.data, Response_Restore, 90001, 3) );
		startLoad=false;
	}

	/// <summary>
	/// Expects a JSON array of objects, each with a string product_id. Every id is queued for a
	/// notice and passed to the SDK's restore call; entries without a string id are skipped.
	/// </summary>
	void Response_Restore( string data )
	{
		if (string.IsNullOrEmpty(data)) return;
		
		List<object> json = MiniJSONV.Json.Deserialize(data) as List<object>;
		if ( json == null ) return;
		for ( int i=0;i<json.Count;++i )
		{
			var dict = json[i] as Dictionary<string, object>;
			
			// A non-object or empty entry stops processing of the rest of the array, but ids
			// already queued are still shown below.
			if ( dict == null || dict.Count <= 0 )	return;
			if ( !dict.ContainsKey("product_id") || !(dict["product_id"] is string) ) continue;
			
			rewarded_items.Enqueue( dict["product_id"] as string );
			
			OneWaySDK.ProcessPurchaseRestore( dict["product_id"] as string );
		}

		// Starts the notice coroutine only when none is running; a running one keeps draining the
		// queue, including ids added now.
		if ( rewarded_items.Count>0 && rewarded_co == null )
		{	rewarded_co = StartCoroutine( ShowRewardedNotice() ); }
	}

	/// <summary>
	/// Shows one purchase notice at a time, checking once per second. It waits while another notice
	/// popup is open and ends, clearing rewarded_co, when the queue is empty.
	/// </summary>
	IEnumerator ShowRewardedNotice()
	{
		if (rewarded_items.Count <= 0)
		{
			rewarded_co = null;
			yield break;
		}

		while ( true )
		{
			if (rewarded_items.Count <= 0)
			{
				rewarded_co = null;
				yield break;
			}
			
			Notice_Popup notice = UIControlManager.Instance.GetPopup<Notice_Popup>("Popup_Notice");
			// If a notice is already open for some other reason, wait for it to close before
			// showing the next item.
			if (notice != null && notice.gameObject.activeSelf)
			{
				pop_able = false;
				notice.close_action = ()=>{pop_able = true;};
			}
			
			if (pop_able)
			{
				pop_able = false;
				
				string id = rewarded_items.Dequeue();
				// Empty ids are dropped without a popup and the gate is reopened at once.
				if ( string.IsNullOrEmpty(id) )		{	pop_able = true;	continue; }
				
				notice = UIControlManager.Instance.ShowPopupNotice(true);
				if (notice != null)
				{
					notice.close_action = ()=>{pop_able = true;};
					notice.SetDataShop(id);
				}
			}
			
			// Checks once per second rather than every frame, because the gate only changes when a
			// popup closes.
			yield return new WaitForSeconds(1f);
		}
	}

	/// <summary>
	/// Called when the land scene must be reloaded, for example by ChangeScene after an oasis
	/// level-up.
	/// </summary>
	public override void CustomLoadLand( float delta )
	{
		base.CustomLoadLand( delta );
		LoadLand();
	}
	/// < 초기화 ( 무료 )
	public override void CustomReset( float delta )
	{
		// A free rebirth resets progress through ResetFree, and the reset red dot is cleared
		// before the base class continues.
		ResetFree();
		UpdatePoint.SetPointNone(MenuIndex.Oasis, 1);	//초기화 비활성화
		base.CustomReset( delta );
	}
	/// < 초기화 ( 보석 )
	public override void CustomResetGem( float delta )
	{
		// A gem rebirth only updates the reset counters through ResetGem before the base class
		// continues.
		ResetGem();
		UpdatePoint.SetPointNone(MenuIndex.Oasis, 1);
		base.CustomResetGem( delta );
	}

	/// <summary>
	/// Registers SetTextAuto as the TextEX hook, so texts set that way join the language registry
	/// used by ChangeLangSet.
	/// </summary>
	public override void CustomInit( float delta )
	{
		base.CustomInit( delta );

		CheckReadyAd();		//광고 재생 가능 수신 시작

		TextEX.action = SetTextAuto;
	}

	/// < 이벤트 이미지 리스트에서 제거
	public void RemoveEvent( EventImageController ev )
	{
		// Removes the image from whichever list matches its kind, which frees a slot under
		// g_EventMusicMax or g_EventDialogMax.
		if ( ev == null )	return;
		if ( ev.isMusic ) { list_Music.Remove( ev ); }
		else if ( ev.isDialog ) { list_Dialog.Remove( ev ); }
	}

	/// <summary>
	/// Returns null for indexes outside the chosen list instead of throwing.
	/// </summary>
	public EventImageController GetEvent( int i, bool music=false )
	{
		if ( music )
		{
			return list_Music.Count > i && i >= 0? list_Music[i]: null;
		}else{
			return list_Dialog.Count > i && i >= 0? list_Dialog[i]: null;
		}
	}

	/// <summary>
	/// Uses Time.deltaTime, which Unity reports as the fixed step inside FixedUpdate. The note and
	/// interstitial timers run even before loading; treasure spawning and the music helper
	/// countdown run only once isLoading is set.
	/// </summary>
	private void FixedUpdate()
	{
		if ( bisNoteRemove ) 
		{
			NoteRemovetimer += Time.deltaTime;
			if ( NoteRemovetimer >= 5.0f ) { SoundNote = string.Empty; bisNoteRemove = false; }
		}

		// The interstitial timer only counts up and wraps to zero at AD_DIALOG_TIME; ad-free
		// buyers and an active interstitial stop it.
		if ( !g_InterstitialAD && !isBuyAdsOff )
		{
			g_InterstitialADTimer += Time.deltaTime;

			if ( g_InterstitialADTimer >= Public_Argument.GET.AD_DIALOG_TIME )
			{
				g_InterstitialADTimer = 0.0f;
			}
		}

		if ( !isLoading )
		return;

		// The first step after loading schedules the box TREASURE_SPAWN_M minutes ahead on
		// unscaled time; when that passes, ActiveTreasureBox resets treasure_time to 0, so the
		// next step schedules the following spawn.
		if ( treasure_time == 0f )			{	treasure_time = Time.unscaledTime + Public_Argument.GET.TREASURE_SPAWN_M*60;}
		else if ( treasure_time < Time.unscaledTime )
		{	ActiveTreasureBox();		}

		// Refreshes the music helper countdown once per whole second; when it expires, the helper
		// is turned off and button states are refreshed.
		if ( m_bMusicHelper && last_update != (int)Time.time )
		{
			last_update = (int)Time.time;
			if ( ShowMusicHelperTime() )	
			{	
				m_bMusicHelper = false;		
				UIControlManager.Instance.CheckBtnInteractable();
			}
		}
	}

	/// <summary>
	/// Sets the singleton before any other Custom* call, so other managers can use Instance from
	/// their own start code.
	/// </summary>
	protected override void CustomAwake()
	{
		instance = this;
	}

	/// <summary>
	/// Per-frame work after loading: flushes deferred saves, runs queued callbacks, advances quest
	/// timers, and once public arguments and the web login are ready, checks the daily login reward
	/// once per load.
	/// </summary>
	public override void CustomUpdate( float delta )
	{
		if ( !isLoading )
			return;
		base.CustomUpdate( delta );

		// Deferred saves are written only after the intro, since GameSave refuses to save during
		// it.
		if ( SuperManager.ins.EVENT_TYPE > EVENT_TYPE.INTRO && save_flag > 0 )
		{
			if ( (save_flag & 1) > 0 ) { GameSave( true ); }
			if ( (save_flag & 3) > 0 ) { GameSaveBackup( true ); }
		}

		// quest_loaded is false while RefreshQuestHeart is rebuilding the yield arrays, so quest
		// timers are not advanced with half-updated values.
		if ( quest_loaded )
		{
			if ( list_LoadedAction.Count > 0 ) 
			{
				for ( int i=0; i<list_LoadedAction.Count; i++ )
				{
					if ( list_LoadedAction[i] != null )
					{	list_LoadedAction[i](); }
				}
				list_LoadedAction.Clear();
			}

			DateTime serverTime = CWebManager.Instance.CLIENT_T;

			for ( int i=0; i<m_QuestSave.Length; i++ )
			{
				int questNum = i + (int)QuestTabIndex.Quest1;
				// Quests not yet bought (level below 1) and quests with no running cycle (EndTime
				// at MinValue) are skipped.
				if ( GetLevel( questNum ) < 1 || m_QuestSave[i].EndTime == DateTime.MinValue )
					continue;
				
				bool is_auto = GetAuto( questNum );
				if ( is_auto || m_QuestSave[i].InComplete )
				{	
					if ( m_QuestSave[i].EndTime < serverTime )
					{
						// Worked example: the end time passed 25 s ago with a 10 s cycle, so dPass
						// is 5; an auto quest is paid one cycle's reward and its next end is set 5
						// s from now, which keeps the original phase.
						TimeSpan interval = serverTime - m_QuestSave[i].EndTime;
						float time = GetQuestSliderSec( i );
						double dPass = interval.TotalSeconds % time;
						if ( is_auto )
						{
							// 자동구매옵션이 켜져있으면 보상을 자동으로 받는다.
							CalcSystem.Instance.CheckCalcType( 2, GetQuestHeartPerSlider(questNum), true );
							m_QuestSave[i].InComplete = true;
							// Only one cycle's reward is paid per update, whatever the number of
							// cycles that passed; the remainder only shifts the next end time.
							m_QuestSave[i].EndTime = serverTime.AddSeconds( time-dPass );
							UIControlManager.Instance.UpdateActiveTutorial( false, ActTutoMgr.eTRIGGER.QUEST_REWARD, questNum );
						}
						else
						{
							// A manual quest stops here: InComplete false marks the reward as
							// waiting for collection (UpdateQuestNew shows a red dot for it), and
							// MinValue parks the timer until the reward is taken.
							m_QuestSave[i].InComplete = false;
							UpdateQuestNew();
							m_QuestSave[i].EndTime = DateTime.MinValue;
							UIControlManager.Instance.CheckBtnInteractable();
						}
					}
				}
			}
		}

		if ( !SuperManager.ins.dataManager.isArgument )	return;
		
		// The login check runs once per load, after the web manager has finished loading;
		// GameLoadBtn clears m_bLoginChecker so the check runs again.
		if ( !m_bLoginChecker )
		{
			if ( !CWebManager.Instance.CompleteLoad() ) return;
			m_bLoginChecker = true;

			// The login button shows when no login date is stored or today's server date key is
			// greater than the stored one; DailyLoginPopup stores today's key when the reward is
			// claimed.
			int todayKey = CWebManager.Instance.GetServerDateKey(0);
			bool showReward = false;
			if ( ES2.Exists( ES2EX.GetTag("loginDate") ) )
			{
				int dailykey = ES2.Load<int>( ES2EX.GetTag("loginDate") );
				showReward = ( todayKey > dailykey );
			}
			else
			{
				showReward = true;
			}
			DailyLoginBtnActive(showReward);
		}
	}

	/// <summary>
	/// Third lifecycle step: StartGame loads levels and the scene name, then quest, reset and
	/// older-format data come from the main save or, when GameLoad fell back, from the PlayerPrefs
	/// backup. isLoading is set last, which enables the per-frame loops.
	/// </summary>
	public override void CustomLoadData( float delta )
	{
		base.CustomLoadData( delta );
		StartGame();
		TextEX.DoArleadys();

		// isBackupLoad was set by GameLoad inside StartGame, so this branch always matches the
		// source that was actually loaded.
		if ( !isBackupLoad )
		{
			if ( ES2.Exists( ES2EX.GetTag("saveTime") ) )
			{	CalcTimeToSec( ES2.Load<DateTime>( ES2EX.GetTag("saveTime") ) ); }

			if ( ES2.Exists( ES2EX.GetTag("QuestSaveDataEX") ) )
			{	m_QuestSave = ES2.LoadList<QuestSaveDataEx>( ES2EX.GetTag("QuestSaveDataEX") ).ToArray(); }
			else if ( ES2.Exists( ES2EX.GetTag("QuestSaveData") ) )
			{
				// Older quest saves stored the remaining seconds; they are converted to absolute
				// end times from the current client time.
				List<QuestSaveData> old_quest = ES2.LoadList<QuestSaveData>( ES2EX.GetTag("QuestSaveData") );
				DateTime now = CWebManager.Instance.CLIENT_T;
				for ( int i=0; i<old_quest.Count; i++ )
				{
					// Stops at the current quest array length, so extra entries in an older save
					// are ignored.
					if ( m_QuestSave.Length <= i )		break;
					m_QuestSave[i].InComplete = old_quest[i].InComplete;
					m_QuestSave[i].Tick = old_quest[i].Tick;
					m_QuestSave[i].EndTime = now.AddSeconds( old_quest[i].Timer );
				}
			}

			if ( ES2.Exists( ES2EX.GetTag("ResetData") ) )
			{	m_resetData = ES2.Load<ResetData>( ES2EX.GetTag("ResetData") ); }

			// Moves older-format explore and heart saves into CalcSystem and Heart, overwriting
			// values just loaded.
			ConvertSaveData();
		}
		else
		{
			// The stored strings are method names that are invoked on SuperManager to restore the
			// weather and time of day.
			if ( ES2.Exists( "SaveDataB?tag=Weather&savelocation=PlayerPrefs" ) )
			{	SuperManager.ins.Invoke( ES2.Load<string>( "SaveDataB?tag=Weather&savelocation=PlayerPrefs" ), 0f ); }
			if ( ES2.Exists( "SaveDataB?tag=Day&savelocation=PlayerPrefs" ) )
			{	SuperManager.ins.Invoke( ES2.Load<string>( "SaveDataB?tag=Day&savelocation=PlayerPrefs" ), 0f ); }

			if ( ES2.Exists( "SaveDataB?tag=saveTime&savelocation=PlayerPrefs" ) )
			{	CalcTimeToSec( ES2.Load<DateTime>( "SaveDataB?tag=saveTime&savelocation=PlayerPrefs" ) ); }

			if ( ES2.Exists( "SaveData?tag=QuestSaveDataEX&savelocation=PlayerPrefs" ) )
			{	m_QuestSave = ES2.LoadList<QuestSaveDataEx>( "SaveData?tag=QuestSaveDataEX&savelocation=PlayerPrefs" ).ToArray(); }
			else if ( ES2.Exists( "SaveDataB?tag=QuestSaveData&savelocation=PlayerPrefs" ) )
			{
				DateTime now = CWebManager.Instance.CLIENT_T;
				List<QuestSaveData> old_quest = ES2.LoadList<QuestSaveData>( "SaveDataB?tag=QuestSaveData&savelocation=PlayerPrefs" );
				for ( int i=0; i<old_quest.Count; i++ )
				{
					m_QuestSave[i].InComplete = old_quest[i].InComplete;
					m_QuestSave[i].Tick = old_quest[i].Tick;
					m_QuestSave[i].EndTime = now.AddSeconds( old_quest[i].Timer );
				}
			}

			if ( ES2.Exists( "SaveData?tag=ResetData&savelocation=PlayerPrefs" ) )
			{	m_resetData = ES2.Load<ResetData>( "SaveData?tag=ResetData&savelocation=PlayerPrefs" ); }

			ConvertSaveDataBackup();
		}
		// From here on CustomUpdate, FixedUpdate, TouchScreen and the save calls are active.
		isLoading = true;
	}

	/// <summary>
	/// Any loaded scene other than the Canvas scene counts as a land and restarts the game through
	/// SuperManager.CustomStartGame; OnEnable and OnDisable subscribe and unsubscribe this handler.
	/// </summary>
	private void OnLevelFinishedLoading( Scene scene, LoadSceneMode mode )
	{
		if ( scene.name == "Canvas" )	return;
		SuperManager.ins.CustomStartGame( 0f );
	}

	/// < Root 씬 호출
	public void LoadLand() { SceneManager.LoadSceneAsync( SceneNameSelecter.GET.NAME ); }

	/// <summary>
	/// Shows the UI root, loads saved data through GameLoad, recounts artifacts, and pushes money,
	/// seed, gem, piece and skill timers to the UI.
	/// </summary>
	private void StartGame()
	{
		UIControlManager.Instance.gameObject.SetActive( true );
		GameLoad();
		UpdateAchieveArtifactCnt();
		CalcSystem.Instance.ShowMoney();
		CalcSystem.Instance.ShowSeed();
		CalcSystem.Instance.ShowGem();
		CalcSystem.Instance.ShowPiece();
		UIControlManager.Instance.LoadSkillRemainTime();
	}

	/// < 화면 터치 이펙트
	void TouchEffect( Vector3 pos )
	{
		// The camera of the object tagged Effect is found once and cached; the touch point is
		// mapped 20 units in front of it, and a pooled heart effect is placed there.
		if ( effect_cam == null )
		{
			GameObject fxObj = GameObject.FindGameObjectWithTag( "Effect" );
			if ( fxObj == null )	return;
			effect_cam = fxObj.GetComponent<Camera>();
			if ( effect_cam == null )	return;
		}
		Vector3 touch = effect_cam.ScreenToWorldPoint( new Vector3(pos.x, pos.y, 20f ) );
		GameObject tap = ResourceManager.GetEventFree("Hearts");
		if ( tap == null )		return;
		tap.SetActive( true );
		tap.transform.position = touch;
	}

	/// < 하트 터치처리
	public void TouchScreen( Vector3 pos )
	{
		// Ignores taps before loading or during a fade. It raycasts into the scene first so that
		// event images and chests react to the tap, and then always pays the tap reward.
		if ( !isLoading )	return;
		if ( UIControlManager.Instance.IsFadeEffect() )		return;

		if ( CameraManager.Instance != null )
		{
			Ray ray = CameraManager.Instance.GetMainCamera().ScreenPointToRay( pos );
			RaycastHit hit;

			// Only colliders on EventImageController.MASK within 200 units are hit; objects named
			// EVENT_TAG are selected, and names starting with chest open the treasure popup.
			if( Physics.Raycast( ray, out hit, 200f, EventImageController.MASK ) )
			{
				if ( hit.transform.name == EVENT_TAG )
				{
					EventImageController evInfo = hit.transform.GetComponent<EventImageController>();
					if ( evInfo != null ) { evInfo.Selected(); }
				}else if ( hit.transform.name.StartsWith( "chest" ) )	{	UIControlManager.Instance.ShowChild("Popup_Treasure", true, false); }
			}
		}

		//이펙트
		TouchEffect( pos );

		BigInteger bonus = new BigInteger("0");
		BigInteger basic = CalcSystem.Instance.TAP_HEART;
		// With artifact 3 owned, ARTIFACT_BONUS_RATE percent of taps add basic times the artifact
		// effect; for example, a tap worth 10 with effect 3 pays 40 on a lucky tap.
		if ( m_ArtifactData.Artifact3Lv > 0 )
		{
			if ( UnityEngine.Random.Range(0,100) < Public_Argument.GET.ARTIFACT_BONUS_RATE )
			{
				bonus = basic * (int)m_ArtifactData.Artifact3Effect;
			}
		}

		CalcSystem.Instance.CheckCalcType( (int)eCASH.TYPE_TAP, basic + bonus, false );
		CalcSystem.Instance.GetSeed();

		// Random.Range with integer bounds excludes the maximum, so one of tap1 to tap3 plays.
		SoundManager.PlayEffect( "tap" + UnityEngine.Random.Range(1, 4).ToString() );
	}
	/// < 하트 백색보석 줍기 처리
	public void GetHearts ( BigInteger data )
	{
		// Takes a pooled GetHearts object, adds GainHeart if it is missing, and sends it toward
		// the money display; the callback returns the object to the pool.
		if ( UIControlManager.Instance.IsFadeEffect() )		return;
		GameObject hearts = ResourceManager.GetFree("GetHearts");
		if( hearts == null ) return;
		GainHeart GH = hearts.GetComponent<GainHeart>();
		if ( GH == null )		GH = hearts.AddComponent<GainHeart>();
		GH.SetData( UIControlManager.Instance.MONEY_ROOT, data, 1f, obj =>
			{
		    	ResourceManager.EnqueFree("GetHearts", obj, false);
			});
	}
	/// < 오아시스 오브젝트 생성
	public void createTree( string Name, Vector3 Pos )
	{
		// The clone survives scene loads because of DontDestroyOnLoad, so it is not cleared by a
		// land change.
		GameObject Tree = ResourceManager.Clone(Name);
		if ( Tree == null )	return;
		Tree.transform.position = Pos;
		DontDestroyOnLoad(Tree);
	}
	/// < 오브젝트 효과 ( 파티클 )
	private void growTreeEff( GameObject tree )
	{
		// Enables spawn effects on every child's ObjectLoader and points the camera at the last
		// child, or at the object itself when it has no children; the last loader found also
		// refocuses the camera when it finishes loading.
		if ( tree == null )	return;
		
		SoundManager.PlayEffect( "land_object" );

		Transform targetOfCamera = tree.transform;
		ObjectLoader objLoader = null;
		if ( tree.transform.childCount > 0 )
		{
			for( int i=0;i<tree.transform.childCount;++i)
			{
				targetOfCamera = tree.transform.GetChild(i);

				objLoader = targetOfCamera.GetComponent<ObjectLoader>();
				if ( objLoader != null )	objLoader.effect_able = true;
			}

			if ( targetOfCamera != null )
				CameraManager.Instance.FollowObject( targetOfCamera );
		}else{
			objLoader = tree.GetComponent<ObjectLoader>();
			if ( objLoader != null )	objLoader.effect_able = true;
		}
		if ( objLoader != null )	objLoader.loaded_action = CameraManager.Instance.FollowObject;
	}

	/// <summary>
	/// Grows the object in 20 steps of 0.05 s, each adding a twentieth of scaleGain, so the full
	/// gain is reached in about one second; g_isGrow is cleared at the end or when the object is
	/// destroyed.
	/// </summary>
	IEnumerator GrowObject( Transform tr, Vector3 scaleGain )
	{
		float i= 0;
		while ( i < 1 )
		{
			if ( tr == null )
			{	g_isGrow = false; yield break; }
			tr.localScale += new Vector3(scaleGain.x/20,scaleGain.y/20,scaleGain.z/20);
			yield return new WaitForSeconds(0.05f);
			i+=0.05f;
		}
		g_isGrow = false;
	}

	/// < 이벤트 이미지 발생 시도
	public void CheckEventMusic()
	{
		// Called repeatedly by StartEventMusicDialog. With chance 30 (plus artifact 17's effect if
		// owned), 30 of the 99 possible rolls pass; no image is added when the cap is reached or a
		// land group is still growing.
		int rand = UnityEngine.Random.Range(1,100);
		int chance = g_EventMusicChance;
		if ( m_ArtifactData.Artifact17Lv > 0 )
		{	chance += (int)m_ArtifactData.Artifact17Effect;	}
		if ( rand > chance )											return;
		if ( g_EventMusicMax <= EVENT_MUSIC_CNT )						return;
		if ( !g_isGrow )	{	SetEventMusic();								}
	}

	/// < 이벤트 이미지 발생
	public EventImageController GetEventImageController( bool reset )
	{
		// A reset reloads all tagged event hosts. Null is returned when none exist or every host
		// is already in use, measured as the count of music plus dialog images against the
		// remaining hosts.
		if ( reset )
		{ event_objs = new List<GameObject>( GameObject.FindGameObjectsWithTag(EVENT_TAG) ); }

		if ( event_objs == null || event_objs.Count == 0 ) return null;
		if ( EVENT_DIALOG_CNT + EVENT_MUSIC_CNT >= event_objs.Count ) return null;
		int rand = UnityEngine.Random.Range(0, event_objs.Count);
		EventImageController ctrl = Util.Find_N_Get<EventImageController>( event_objs[rand].transform, EVENT_TAG );
		// The picked host is removed so that a failed setup and retry in SetEventDialog or
		// SetEventMusic tries a different one.
		event_objs.RemoveAt( rand );
		return ctrl;
	}

	/// < dialog 이벤트 이미지 설정
	public EventImageController SetEventDialog( bool reset = true )
	{
		// Retries recursively with reset false after a failed setup; each retry has one fewer
		// host, so the recursion ends when GetEventImageController returns null.
		EventImageController RE = GetEventImageController( reset );
		if ( RE == null )							return null;
		if ( RE.setDialog( RE.TR.GetParentByTag( EVENT_TAG ) ) )	{ list_Dialog.Add( RE ); }
		else { return SetEventDialog( false );	}
		return RE;
	}

	/// < Camera 이벤트 이미지 설정
	public EventImageController SetEventMusic( bool reset = true )
	{
		EventImageController RE = GetEventImageController( reset );
		if ( RE == null )							return null;
		// Checked again after picking, since the pick has just shrunk event_objs.
		if ( EVENT_DIALOG_CNT + EVENT_MUSIC_CNT > event_objs.Count )							return null;
		if ( RE.setMusic( RE.TR.GetParentByTag( EVENT_TAG ) ) )
		{ list_Music.Add( RE );}
		else { return SetEventMusic( false );	}
		return RE;
	}

	/// <summary>
	/// Same roll as CheckEventMusic, using the dialog chance, artifact 19's effect and the dialog
	/// cap.
	/// </summary>
	public void CheckEventDialog()
	{
		int rand = UnityEngine.Random.Range(1,100);

		int chance = g_EventDialogChance;
		if ( m_ArtifactData.Artifact19Lv > 0 )
		{	chance += (int)m_ArtifactData.Artifact19Effect;	}

		if ( rand > chance )											return;
		if ( g_EventDialogMax <= EVENT_DIALOG_CNT )						return;
		if ( !g_isGrow )	{	SetEventDialog();								}
	}

	/// <summary>
	/// Writes a fixed file name, so each capture replaces the previous one; CaptureScreen writes
	/// time-stamped files instead.
	/// </summary>
	public void takePhoto()
	{
		Application.CaptureScreenshot( "Screenshot.png" );
	}

	/// <summary>
	/// Simulates a click on every tree whose GameInputManager belongs to the current GroupNum;
	/// makeAnimal does the same for animals.
	/// </summary>
	public void makeTree()
	{
		GameObject[] trees = GameObject.FindGameObjectsWithTag( "Trees" );
		foreach ( GameObject tree in trees )
		{
			GameInputManager input = tree.GetComponent<GameInputManager>();
			if ( input == null )		continue;
			if ( input.GroupNum == GroupNum )
			{	input.ClickButton( tree.GetComponent<Collider>(), tree.name ); }
		}
	}

	public void makeAnimal()
	{
		GameObject[] animals = GameObject.FindGameObjectsWithTag( "Animal" );
		foreach ( GameObject animal in animals )
		{
			GameInputManager input = animal.GetComponent<GameInputManager>();
			if ( input == null )		continue;
			if ( input.GroupNum == GroupNum )
			{	input.ClickButton( animal.GetComponent<Collider>(), animal.name ); }
		}
	}

	/// <summary>
	/// Lights the key, plays the note, restarts the five-second clear timer and appends the note to
	/// SoundNote, then checks whether a known melody is now in the buffer.
	/// </summary>
	public void PlayNote( string name )
	{
		NoteEffect(name, false );
		SoundManager.PlayAction( name );
		NoteRemovetimer = 0;
		bisNoteRemove = true;
		SoundNote += name;
		CheckNote();
	}

	/// <summary>
	/// Needs a scene object named Note_ plus the upper-case note with an Icon child; the glow clone
	/// is placed under the icon's parent, offset 9 left, 11 down and 1 toward the camera from the
	/// icon.
	/// </summary>
	public void NoteEffect( string name, bool only_effect=false )
	{
		GameObject buttonLight = GameObject.Find("Note_" + name.ToUpper() );
		if ( buttonLight == null )	return;
		Transform btnLight = GameObject.Find("Note_" + name.ToUpper()).transform.FindChild("Icon");
		if ( btnLight == null )	return;
		GameObject glow = ResourceManager.Clone( only_effect? "Glow2":"Glow" );
		if ( glow == null ) return;
		Vector3 glowPos = btnLight.localPosition;
		glowPos.x = btnLight.localPosition.x - 9f;
		glowPos.y = btnLight.localPosition.y - 11f;
		glowPos.z = btnLight.localPosition.z - 1f;
		glow.transform.parent = btnLight.parent;
		glow.transform.localPosition = glowPos;
	}

	/// < 연주한 음에 따른 날씨/시간 변경
	public void CheckNote()
	{
		// Scans melody rows from key 8177 up to the last key implied by the table size. Any row
		// whose code appears in SoundNote sets and persists the matching day or weather, applies
		// it and clears the buffer.
		int last_key = 8000 + Table.Data_MusicCode.Count - 1;
		string env = "SunnyDayOn";
		// An aurora melody played in daylight, or a rainbow melody at night, hits break and stops
		// the scan with the buffer left as played.
		for ( int key = 8177; key <= last_key; key++ )
		{
			if ( !Table.Data_MusicCode.ContainsKey( key ) )		continue;
			if ( !SoundNote.Contains( Table.Data_MusicCode[key].Code ) )	continue;

			int type = Table.Data_MusicCode[key].Type;
			if ( type == 7 )
			{	env = "DayOn";		ES2.Save<string>( env, ES2EX.GetTag("Day") ); }
			else if ( type == 8 )
			{	env = "NightOn";	ES2.Save<string>( env, ES2EX.GetTag("Day") ); }
			else if ( type == 9 )
			{	env = "DawnOn";		ES2.Save<string>( env, ES2EX.GetTag("Day") ); }
			else if ( type == 10 )
			{	env = "SunnyDayOn";	ES2.Save<string>( env, ES2EX.GetTag("Weather") ); }
			else if ( type == 11 )
			{	env = "RainOn";		ES2.Save<string>( env, ES2EX.GetTag("Weather") ); }
			else if ( type == 12 )
			{	env = "SnowOn";		ES2.Save<string>( env, ES2EX.GetTag("Weather") ); }
			else if ( type == 14 )
			{
				//오로라는 밤에만
				if ( !SuperManager.ins.objNightLight.activeSelf )	break;
				env = "AuroraOn";
				ES2.Save<string>( env, ES2EX.GetTag("Weather") );
			}
			else if ( type == 13 )
			{
				//무지개는 낮에만
				if ( !SuperManager.ins.objDayLight.activeSelf )	break;
				env = "RainbowOn";
				ES2.Save<string>( env, ES2EX.GetTag("Weather") );
			}
			// Clearing SoundNote after a match means the same notes cannot trigger a second
			// melody.
			SuperManager.ins.ChangeEvironment( env );
			SoundNote = string.Empty;
		}

		// Keeps the buffer under eight characters by dropping the oldest note; for example, a
		// buffer of abcdefgh becomes bcdefgh.
		if ( SoundNote.Length >= 8 )
		{	SoundNote = SoundNote.Remove( 0, 1 ); }
	}

	public void AddGroupNum()	{	GroupNum++; }
	public void MinusGroupNum()	{	GroupNum--; }

	/// <summary>
	/// Cycles the purchase step 1, 10, 100 and back to 1; LevelUpQuest adds Scope levels per
	/// purchase.
	/// </summary>
	public void ChangeScope()
	{
		SoundManager.PlayEffect( "button" );
		Scope = ( Scope >= 100 )? 1: Scope * 10;
		UIControlManager.Instance.UpdateScope( Scope );
		ApplyScope();
	}

	public void ApplyScope()
	{
	}

	/// <summary>
	/// Records the client time that CalcTimeToSec later subtracts to find the time away;
	/// saveTimeBackup writes the same value to the PlayerPrefs backup key.
	/// </summary>
	public void saveTime()
	{
		ES2.Save<DateTime>( CWebManager.Instance.CLIENT_T, ES2EX.GetTag("saveTime") );
	}

	public void saveTimeBackup()
	{
		ES2.Save<DateTime>( CWebManager.Instance.CLIENT_T, "SaveDataB?tag=saveTime&savelocation=PlayerPrefs" );
	}

	/// < 앱 다운/업 시 보상 처리
	private void OnApplicationPause(bool pause)
	{
		// The web manager is told about every pause, even before loading. Going to the background
		// saves fully; returning computes the offline reward, deferred to the web manager's next
		// sync when it has already loaded, or at once otherwise.
		if ( CWebManager.Instance != null )	CWebManager.Instance.Pause(pause);
		if ( !isLoading )	return;
		if ( pause )	{	GameSave(true);	}
		else
		{
			if ( CWebManager.Instance.CompleteLoad() )
				CWebManager.Instance.onSincAction = CheckResetReward;
			else
				CheckResetReward();
		}
	}

	/// <summary>
	/// Measures the time since the last saveTime, counts it toward the interstitial timer and pays
	/// the offline reward; RewardRest saves the time again, so the same gap is not paid twice.
	/// </summary>
	private void CheckResetReward()
	{
		if ( ES2.Exists(ES2EX.GetTag("saveTime")) )
		{
			CalcTimeToSec( ES2.Load<DateTime>(ES2EX.GetTag("saveTime")) );
			g_InterstitialADTimer += g_ElapsedTime;
		}
		RewardRest();
	}

	/// <summary>
	/// Saves only after loading, so quitting during the intro or loading cannot overwrite good data
	/// with partial state.
	/// </summary>
	private void OnApplicationQuit()
	{
		if ( !isLoading )	return;
		GameSave( true );
	}

	/// <summary>
	/// Subscribed while enabled, so land scenes loaded while this object is active restart the game
	/// through OnLevelFinishedLoading.
	/// </summary>
	private void OnEnable()
	{
		SceneManager.sceneLoaded += OnLevelFinishedLoading;
	}

	private void OnDisable()
	{
		SceneManager.sceneLoaded -= OnLevelFinishedLoading;
	}

	/// < 오아시스 레벨 변경에 의한 데이터 처리
	public void CheckOasisLv()
	{
		// Applies every level-up row between BeforeOasisLv and OASIS_LV. Group rows reveal new
		// land objects in place; a scene-change row reloads the land and returns early. It then
		// unlocks level achievements, refreshes notes and records the level as applied.
		update_info = null;
		UpdateOasisNew( true );	//레드닷
		UpdateExploreNew( true );	//레드닷
		
		// Rows are read in key order from 1000. The loop stops at the first row above the current
		// level, skips rows already applied, and stops at the first scene-change row, which
		// UpdateOasis marks as applied.
		for ( int i=0; i<Table.Data_Oasis_Up.Count; i++ )
		{
			int tKEy = 1000+i;
			if ( !Table.Data_Oasis_Up.ContainsKey( tKEy ) )		continue;

			int lv = Table.Data_Oasis_Up[tKEy].OasisLv;
			if ( lv > OASIS_LV )								break;
			if ( (lv <= m_LvSave.BeforeOasisLv) )				continue;
			if ( UpdateOasis( i ) )								break;		///< 바뀔타이밍
		}

		// A non-empty CHANGE wins over collected groups, because setting CHANGE clears them: the
		// new scene is loaded with its groups already present.
		if ( update_info != null )
		{
			if ( !string.IsNullOrEmpty( update_info.CHANGE ) )
			{
				string change = update_info.CHANGE;
				g_isOasisLevup = true;
				ChangeSceneEffect();
				// The scene change runs when the two-second fade-out ends; the captured copy of
				// change keeps the name even if update_info is replaced before then.
				CameraManager.Instance.FadeOut( CameraManager.FADE_TYPE.INGAME, 2f, ()=>{	ChangeScene(change); });

				// The saved group list belongs to the old scene and is emptied before the new one
				// loads.
				listGroup.Clear();

				//리뷰 보상 오픈처리									//리뷰 미참여 && 리뷰 오픈 레벨 이하
				isReviewOn = ( m_Achievement.ResetCount == 0 && OASIS_LV <= Public_Argument.GET.REVIEW_LIMIT_LV );
				return;
			}else{
				// Groups are shown with growth effects; skill buttons are re-evaluated and
				// deferred saves are queued only when something was added.
				for ( int i=0; i<update_info.groups.Count; i++ )
				{	ShowTreeObject( update_info.groups[i] ); }
				// 씬이 바뀌지 않고 새로운 오브젝트만 필요할때 스킬 요구사항 만족여부 체크 
				if ( update_info.groups.Count > 0 )
				{
					//스킬 단계에 따른 스킬버튼 활성화 or 비활성화 처리
					CheckSkillOn( true );
					GameSave(false);
					GameSaveBackup(false);
				}
			}
		}

		// Achievements 700 to 704 unlock when their value lies between the previous and the
		// current oasis level, inclusive at both ends.
		for ( int i=700; i<=704; i++ )
		{
			if ( !Table.Data_Achieve.ContainsKey( i ) )		continue;
			if ( OASIS_LV >=  Table.Data_Achieve[i].Value && m_LvSave.BeforeOasisLv <= Table.Data_Achieve[i].Value )
			{
				GameServiceManager.Instance.UnlockAchievement(i); 
			}
		}

		// Runs only when no scene change happened; the early return above skips this and leaves
		// BeforeOasisLv at the scene-change row's level.
		UIControlManager.Instance.CheckRebirtBtn();
		if ( NoteController.Instance != null )	NoteController.Instance.SetNote();
		//오아시스 레벨 데이터 갱신 처리
		m_LvSave.BeforeOasisLv = OASIS_LV;
		//하트 획득량 변경
		RefreshTapHeart();
		RefreshSeed();
	}

	/// <summary>
	/// Interprets one level-up row: type 1 queues a group to reveal and returns false; type 2
	/// records a scene change, marks its level as applied and returns true so the caller stops.
	/// Missing rows and other types return false.
	/// </summary>
	public bool UpdateOasis( int up )
	{
		if ( update_info == null )		update_info = new UpdateInfo();

		int key = 1000 + up;
		if ( !Table.Data_Oasis_Up.ContainsKey( key ) )	return false;

		if ( Table.Data_Oasis_Up[key].Type == 1 )
		{	update_info.groups.Add( Table.Data_Oasis_Up[key].GroupName );
		}else if ( Table.Data_Oasis_Up[key].Type == 2 )
		{	update_info.CHANGE = Table.Data_Oasis_Up[key].GroupName;
			m_LvSave.BeforeOasisLv = Table.Data_Oasis_Up[key].OasisLv;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns the group name of the last scene-change row at or below the level, or 01 when there
	/// is none; GameLoad uses it to rebuild the scene name.
	/// </summary>
	public string GetOasisLandLevel( int level )
	{
		string RE = "01";
		for ( int i=0; i<Table.Data_Oasis_Up.Count; i++ )
		{
			int tKEy = 1000+i;
			if ( !Table.Data_Oasis_Up.ContainsKey( tKEy ) )		continue;
			if ( Table.Data_Oasis_Up[tKEy].OasisLv > level )			break;
			if ( Table.Data_Oasis_Up[tKEy].Type != 2 )			continue;		///< 바뀔정도 시점인가 아닌가 체크
			RE = Table.Data_Oasis_Up[tKEy].GroupName;
		}
		return RE;
	}

	/// <summary>
	/// Shows each skill button from Cloud to Wind when its tab's required oasis level has been
	/// reached; tabs missing from the table are skipped.
	/// </summary>
	public void CheckSkillOn( bool bSkill = false )
	{
		for ( int i=(int)OasisTapIndex.Cloud; i <=(int)OasisTapIndex.Wind; i++ )
		{
			if ( !Table.Data_Oasis_Tab.ContainsKey(i) )		continue;
			UIControlManager.Instance.ShowSkillButton( i, (Table.Data_Oasis_Tab[i].Oasis_Level <= OASIS_LV), bSkill );
		}
	}

	/// <summary>
	/// Enables the named group under the land's tree root together with all its children. When
	/// showing, it records the group for later reloads and plays the growth effect; g_isGrow
	/// follows show, which pauses event image spawning.
	/// </summary>
	public void ShowTreeObject( string Group, bool show = true )
	{
		Transform tree = LandRoot.GET.TREE;
		if ( tree == null )		return;
		Transform node = tree.transform.FindChild( Group );
		if ( node == null )		return;
		GameObject group = node.gameObject;
		g_isGrow = show;
		group.SetActive( show );
		foreach ( Transform child in group.transform ) { if ( child != null )	child.gameObject.SetActive( true ); }
		if ( show )	
		{
			listGroup.Add( Group );
			growTreeEff( group );
		}
	}

	/// < 오아시스 Scene 변경
	public void ChangeScene(string scene_idx = "01" )
	{
		// Builds the scene name from the index and reloads the land through SuperManager, which
		// ends in LoadLand.
		SceneNameSelecter.GET.MakeSceneName( scene_idx );
		SuperManager.ins.CustomLoadLand( 0f );
	}

	/// < 이벤트 이미지 변경 ( 오아시스 이미지 )
	public void ChangeSceneEffect( bool load=true )
	{
		// Event images belong to the old scene, so both lists are emptied before it unloads.
		list_Music.Clear();
		list_Dialog.Clear();
	}

	/// < 버튼놔두고 씬변경
	public void OffAllUI()
	{
		// Hides the fly mode, menu, skill buttons and remaining UI before a scene change.
		UIControlManager.Instance.OffFlyMode();
		UIControlManager.Instance.ShowMenu( false, true );
		UIControlManager.Instance.HideSkillButton();
		UIControlManager.Instance.OffUI();
	}

	/// < 버튼 갱신
	public void OnUI()
	{
		// Invoked about two seconds after StartGame. It restores the UI and then shows any one-off
		// notices: the review popup, the level-up bonus panel (hidden after 3 s) and artifact
		// unlocks, and starts the first tutorial on a brand-new save.
		UIControlManager.Instance.OnUI();

		if ( NoteController.Instance !=  null )	NoteController.Instance.SetNote();
		if ( isReviewOn )
		{
			UIControlManager.Instance.ShowChild("Popup_Review", true, false);	//공유하기
			isReviewOn = false;
		}

		if ( g_isOasisLevup  && UIControlManager.Instance != null )
		{
			g_isOasisLevup=false;
			Transform popUpNotice = UIControlManager.Instance.ShowChild("Panel_NoticeBonus", true, true);
			
			Text txtMsg = Util.Find_N_Get<Text>(popUpNotice, "Text");
			if ( txtMsg != null )	Instance.SetText( txtMsg, 100067, Public_Argument.GET.OASIS_LV_UP_RATE );

			Invoke("DeactiveOasisNotice", 3f );
		}

		// Artifact 1 unlocks, moving from -1 to level 0, once the oasis level reaches its unlock
		// value.
		if (Instance.IsArtifactLocked(ArtifactTabIndex2.Artifact01))
		{
			int key = (int)ArtifactTabIndex2.Artifact01;
			if ( Table.Data_Artifact.ContainsKey( key ) && OASIS_LV >= Table.Data_Artifact[key].UnlockType )
			{	// 열린다.
				Notice_Popup popNotice = UIControlManager.Instance.ShowPopupNotice(true);
				if ( popNotice != null )
				{	popNotice.SetDataArtifact( key );}
				Instance.SetArtifactLevel(ArtifactTabIndex2.Artifact01, 0);
			}
		}
		//첫 실행시 오아시스 튜토리얼 진행처리
		if ( OASIS_LV == 1 && m_Achievement.ResetCount == 0 && !ES2.Exists( ES2EX.GetTag("Tutorial") ) ) { ActTutoMgr.GET.TUTORIAL_ID = 0; }	//오아시스 튜토리얼 시작
		// Tutorial state is applied after the first-run check above, so a new player starts with
		// the oasis tutorial.
		UIControlManager.Instance.SetActiveTutorial( ActTutoMgr.GET.TUTORIAL );

		CheckResetCount();
		CheckSkillOn( false );
		CalcSystem.Instance.LoadData();
	}
	public void DeactiveOasisNotice(){	UIControlManager.Instance.ShowChild("Panel_NoticeBonus", false, false); }

	/// < 이전버젼 Data Convert
	public void ConvertSaveData()
	{
		// Copies older explore and heart saves into the current structures, converting stored
		// values to BigInteger. Explore slots that are still running or have a reward waiting are
		// put back into progress.
		DateTime Now = CWebManager.Instance.CLIENT_T;
		//Explore Data
		if ( ES2.Exists( ES2EX.GetTag("ExploreData3") ) )
		{
			List<ExploreDataEx> load_data = new List<ExploreDataEx>();
			load_data = ES2.LoadList<ExploreDataEx>( ES2EX.GetTag("ExploreData3") );
			for ( int i=0; i<load_data.Count; i++ )
			{
				// Stops at the current explore slot count, so extra entries in an older save are
				// ignored.
				if ( CalcSystem.Instance.m_ExploreSave.Length <= i )			break;
				CalcSystem.Instance.m_ExploreSave[i].Goal = new BigInteger(load_data[i].Goal);
				CalcSystem.Instance.m_ExploreSave[i].PreValue = new BigInteger(load_data[i].PreValue);
				CalcSystem.Instance.m_ExploreSave[i].Exvalue = new BigInteger(load_data[i].Exvalue);
				CalcSystem.Instance.m_ExploreSave[i].CoolTime = load_data[i].CoolTime;
				CalcSystem.Instance.m_ExploreSave[i].ProgressTime = load_data[i].ProgressTime;

				// Slots whose progress time is still ahead or whose reward can be collected are
				// marked as in progress, offset by Explore1.
				if ( CalcSystem.Instance.m_ExploreSave[i].ProgressTime > Now || CalcSystem.Instance.m_ExploreSave[i].IsRewardAble() )
				{	ExpProgress.Set( (i) + (int)ExploreTabIndex.Explore1 ); }
			}
			UIControlManager.Instance.g_IsExploreCoolTimeOver = false;
		}
		
		//Heart Data
		if ( ES2.Exists( ES2EX.GetTag("HeartData") ) )
		{
			HeartEx heart = new HeartEx();
			heart = ES2.Load<HeartEx>( ES2EX.GetTag("HeartData") );
			CalcSystem.Instance.SAVE_GEM = new BigInteger(heart.saveGems );
			CalcSystem.Instance.SAVE_HEART = new BigInteger(heart.saveHeart );
			CalcSystem.Instance.SAVE_PIECE = new BigInteger( heart.savePiece );
			Heart.TapHeart = new BigInteger(heart.TapHeart );
			Heart.SeedValue = new BigInteger(heart.SeedVelue );
			CalcSystem.Instance.SAVE_SEED =  heart.saveSeedCnt;
		}
	}
	/// <summary>
	/// Same conversion as ConvertSaveData, reading from the PlayerPrefs backup keys.
	/// </summary>
	public void ConvertSaveDataBackup()
	{
		DateTime Now = CWebManager.Instance.CLIENT_T;
		//Explore Data
		if ( ES2.Exists( "SaveData?tag=ExploreData3&savelocation=PlayerPrefs" ) )
		{
			List<ExploreDataEx> load_data = new List<ExploreDataEx>();
			load_data = ES2.LoadList<ExploreDataEx>( "SaveData?tag=ExploreData3&savelocation=PlayerPrefs" );
			for ( int i=0; i<load_data.Count; i++ )
			{
				CalcSystem.Instance.m_ExploreSave[i].Goal = new BigInteger(load_data[i].Goal);
				CalcSystem.Instance.m_ExploreSave[i].Exvalue = new BigInteger(load_data[i].Exvalue);
				CalcSystem.Instance.m_ExploreSave[i].PreValue = new BigInteger(load_data[i].PreValue);
				CalcSystem.Instance.m_ExploreSave[i].CoolTime = load_data[i].CoolTime;
				CalcSystem.Instance.m_ExploreSave[i].ProgressTime = load_data[i].ProgressTime;

				if ( CalcSystem.Instance.m_ExploreSave[i].ProgressTime > Now || CalcSystem.Instance.m_ExploreSave[i].IsRewardAble() )
				{	ExpProgress.Set( (i) + (int)ExploreTabIndex.Explore1 ); }
			}
			UIControlManager.Instance.g_IsExploreCoolTimeOver = false;
		}
		
		//Heart Data
		if ( ES2.Exists( "SaveData?tag=HeartData&savelocation=PlayerPrefs" ) )
		{
			HeartEx heart = new HeartEx();
			heart = ES2.Load<HeartEx>( "SaveData?tag=HeartData&savelocation=PlayerPrefs" );
			CalcSystem.Instance.SAVE_GEM = new BigInteger(heart.saveGems );
			CalcSystem.Instance.SAVE_HEART = new BigInteger(heart.saveHeart );
			CalcSystem.Instance.SAVE_PIECE = new BigInteger( heart.savePiece );
			Heart.TapHeart = new BigInteger(heart.TapHeart );
			Heart.SeedValue = new BigInteger(heart.SeedVelue );
			CalcSystem.Instance.SAVE_SEED =  heart.saveSeedCnt;
		}
	}

	/// <summary>
	/// With intime false, only a pending flag is set, and CustomUpdate performs the full save on
	/// the next frame. With intime true, it writes the land, booster flag, SaveData and skills at
	/// once. Nothing is saved during the intro.
	/// </summary>
	public void GameSave( bool intime = false )
	{
		if ( SuperManager.ins.EVENT_TYPE <= EVENT_TYPE.INTRO ) return;
		saveTime();
		if ( !intime )
		{
			save_flag |= 1;
		}else{
			save_flag &= 2;
			// Removing the saveScene keys makes the next GameLoad take the sel_land path, which is
			// stored just below.
			if ( ES2.Exists( ES2EX.GetTag("saveScene") ) ) {	ES2.Delete( ES2EX.GetTag("saveScene") ); }
			if ( ES2.Exists( "SaveDataB?tag=saveScene&savelocation=PlayerPrefs" ) ) { ES2.Delete( "SaveDataB?tag=saveScene&savelocation=PlayerPrefs" ); }
			ES2.Save<int>( SELECT_LAND, ES2EX.GetTag("sel_land") );
			ES2.Save<bool>( pkgBooster, ES2EX.GetTag("pkgBooster") );

			SaveData.Save( string.Empty );

			if ( SkillButtonManager.Instance != null )	SkillButtonManager.Instance.SaveAllSkill();
		}
	}

	/// <summary>
	/// Backup twin of GameSave. It writes to PlayerPrefs-located keys and uses bit 2 of save_flag
	/// for its deferred form.
	/// </summary>
	public void GameSaveBackup( bool intime = false )
	{
		saveTimeBackup();
		if ( !intime )
		{
			save_flag |= 2;
		}else{
			save_flag &= 1;
			ES2.Save<int>( SELECT_LAND, ES2EX.GetTag("sel_land", "&savelocation=PlayerPrefs") );
			ES2.Save<bool>( pkgBooster, "SaveData?tag=pkgBooster&savelocation=PlayerPrefs" );
		
			SaveData.SaveBackup();
		}
	}
	
	/// < 게임 스타트 버튼 기능
	public void GameLoadBtn()
	{
		// Restarts the session from the start button: clears loading, login and elapsed-time
		// state, collects and stops seeds, and reruns CustomInit through SuperManager.
		OffAllUI();
		isLoading = false;
		m_bLoginChecker = false;
		g_ElapsedTime = 0;
		UIControlManager.Instance.ShowMenu( false, true );

		CalcSystem.Instance.StopSeed();
		
		CalcSystem.Instance.InitSeed();		//씨앗보상 획득
		
		SuperManager.ins.CustomInit( 0f );
		
		g_ElapsedTime = 0;
	}

	/// < 저장 데이터 로딩하기
	public bool GameLoad()
	{
		// Loading order: the main saveScene, then the backup saveScene, then a saved land number
		// from the main save or the backup. Whichever source matches loads the data and sets
		// isBackupLoad for CustomLoadData. The scene name is then rebuilt from the current oasis
		// level. The method always returns false.
		string sceneName = "Land_01";
		isBackupLoad = false;
		bool RE = false;
		// A missing or Canvas scene name falls back to Land_01 below.
		if ( ES2.Exists(ES2EX.GetTag("saveScene")) )
		{
			LoadData.Load( string.Empty );
			sceneName = ES2.Load<string>(ES2EX.GetTag("saveScene"));
			if ( sceneName == null || sceneName.Equals("Canvas") )	sceneName = string.Empty;	
			RE = true;
		}
		else if ( ES2.Exists( "SaveDataB?tag=saveScene&savelocation=PlayerPrefs" ) ) 
		{
			isBackupLoad = true;
			LoadData.LoadBackup();
			sceneName = ES2.Load<string>( "SaveDataB?tag=saveScene&savelocation=PlayerPrefs" );
			if ( sceneName == null || sceneName.Equals("Canvas") )	sceneName = string.Empty;	
			RE = true;
		}
		// Without a saved scene, only a saved land number can restore data; when neither tag
		// exists, nothing is loaded and defaults remain.
		if ( !RE )
		{
			if ( !ES2EX.CheckNLoad<int>( ES2EX.GetTag("sel_land"), 
				(int data) => { LoadData.Load( string.Empty ); SELECT_LAND = data; } ) )
			{
				ES2EX.CheckNLoad<int>( ES2EX.GetTag("sel_land", "&savelocation=PlayerPrefs"), 
					(int data) => { isBackupLoad = true; LoadData.LoadBackup(); SELECT_LAND = data; } );
			}
		}
		else
		{
			if( string.IsNullOrEmpty( sceneName ) ) sceneName = "Land_01" ;
			SceneNameSelecter.GET.NAME = sceneName;
			// Selects the land whose prefix matches the restored scene name; SELECT_LAND still
			// rejects lands the player does not own.
			Land _land = Table.Data_Land.Values.FirstOrDefault( a =>	a.PreFix == SceneNameSelecter.GET.GetPrefix() );
			if ( _land != null )	SELECT_LAND = _land.Num;
		}
		SceneNameSelecter.GET.MakeSceneName( GetOasisLandLevel( OASIS_LV ) );
		return false;
	}

	/// <summary>
	/// Stores the time of day that CustomStartGame passes to SuperManager.CheckDaytime.
	/// </summary>
	public void ChangeDaytime( Daytime temp )
	{
		dayState = temp;
	}

	#region QuestFunction
	/// <summary>
	/// Zero-based element access that returns null outside the array instead of throwing.
	/// </summary>
	public QuestSaveDataEx GetQuestData( int index )
	{
		if ( index < 0 )									return null;
		if ( m_QuestSave.Length <= index )					return null;
		return m_QuestSave[index];
	}

	/// <summary>
	/// Sums the per-second yield of every quest with level above zero, from Quest1 up to but not
	/// including Max.
	/// </summary>
	public BigInteger GetTotalHeartPerSec( bool reset = true )
	{
		if ( reset )
		{
			g_TotalHeartPerSec = 0;
			for ( int i=(int)QuestTabIndex.Quest1; i < (int)QuestTabIndex.Max; i++ )
			{
				if ( GetLevel(i) > 0 )
				{	g_TotalHeartPerSec += GetQuestHeartPerSec(i);	}
			}
		}
		return g_TotalHeartPerSec;
	}
	/// < 해당 퀘스트의 오토 보상 구임시 광고용으로 이용
	public BigInteger GetQuestAutoTotalHeart( int heart_idx )
	{
		// Free-heart ad amount: for every auto quest, its per-second yield times the shop row's
		// Option value, plus artifact 20's percent on the total; for example, 40 per second with
		// Option 600 and effect 10 gives 26400.
		BigInteger _total = 0;
		for ( int i=(int)QuestTabIndex.Quest1; i < (int)QuestTabIndex.Max; i++ )
		{
			if ( GetAuto(i) )
			{	
				_total += GetQuestHeartPerSec(i) * Table.Data_ShopHeart[heart_idx].Option; 
			}
		}
		if ( m_ArtifactData.Artifact20Lv > 0 )//ARTIFACT 20번 효과.[20]
		{	_total = _total + ( _total * (int)m_ArtifactData.Artifact20Effect / 100 );	}	
		return _total;
	}
	/// < 특정퀘스트의 한틱 초단위 (Auto)
	public float GetQuestPerSec( int zero_idx )
	{
		// Returns -1 for an element outside the array, which GetQuestSliderSec turns into 1.
		if ( zero_idx < 0 )											return -1;
		if ( quest_per_sec.Length <= zero_idx )						return -1;
		return quest_per_sec[zero_idx];
	}
	/// < 특정 퀘스트의 슬라이드 단위 (초단위)
	public float GetQuestSliderSec( int zero_idx )
	{
		// A cycle never shows as shorter than one second: a 0.5 s tick, or the -1 error value,
		// gives 1.
		float RE = GetQuestPerSec(zero_idx);
		return (RE < 1)? 1: RE;
	}
	/// < 한틱에 얻는 하트값
	public BigInteger GetQuestHeart( int index )
	{
		// Takes a full quest index, not an element, and returns 0 for indexes outside the array or
		// unfilled entries.
		int element = index - (int)QuestTabIndex.Quest1;
		if ( element < 0 )										return new BigInteger(0);
		if ( quest_tick_heart.Length <= element )				return new BigInteger(0);
		if ( quest_tick_heart[element] == null )					{		return new BigInteger(0);		}
		return quest_tick_heart[element];
	}

	 /// < 1초당 획득하는 하트값 이동식 등에 의해 1초당 한틱 보다 작을 수 있음
	public BigInteger GetQuestHeartPerSec( int index)
	{
		// Same lookup as GetQuestHeart but for the per-second value.
		int element = index - (int)QuestTabIndex.Quest1;
		if ( element < 0 )									return new BigInteger(0);
		if ( quest_sec_heart.Length <= element )				return new BigInteger(0);
		if ( quest_sec_heart[element] == null )				{		return new BigInteger(0);		}
		return quest_sec_heart[element];
	}

	/// < 슬라이더 1 회전동안 획득량
	public BigInteger GetQuestHeartPerSlider( int index)
	{
		// For ticks under one second the slider covers a full second, so it shows the per-second
		// amount; otherwise it shows one tick's reward.
		float sec = GetQuestPerSec(index-(int)QuestTabIndex.Quest1);
		if ( sec < 1 )		return GetQuestHeartPerSec( index );
		return GetQuestHeart( index );
	}

	/// <summary>
	/// Turns on auto for a quest. A reward that is waiting is paid at once and the quest restarts;
	/// a cycle is scheduled only when none is running, so an existing end time is kept.
	/// </summary>
	public void SetQuestAuto( int index )		
	{
		switch ( index )
		{
		case (int)QuestTabIndex.Quest1://earth
			m_LvSave.Quest1Auto = true;
			break;
		case (int)QuestTabIndex.Quest2://air
			m_LvSave.Quest2Auto = true;
			break;
		case (int)QuestTabIndex.Quest3://fire
			m_LvSave.Quest3Auto = true;
			break;
		case (int)QuestTabIndex.Quest4://wind
			m_LvSave.Quest4Auto = true;
			break;
		case (int)QuestTabIndex.Quest5://sky
			m_LvSave.Quest5Auto = true;
			break;
		case (int)QuestTabIndex.Quest6://moon
			m_LvSave.Quest6Auto = true;
			break;
		case (int)QuestTabIndex.Quest7://sun
			m_LvSave.Quest7Auto = true;
			break;
		case (int)QuestTabIndex.Quest8://ocean
			m_LvSave.Quest8Auto = true;
			break;
		case (int)QuestTabIndex.Quest9://aurora
			m_LvSave.Quest9Auto = true;
			break;
		case (int)QuestTabIndex.Quest10://pole
			m_LvSave.Quest10Auto = true;
			break;
		}

		int element = index - (int)QuestTabIndex.Quest1;
		// InComplete false means a reward is waiting, so it is collected here before auto mode
		// takes over.
		if ( !m_QuestSave[element].InComplete ) 
		{
			CalcSystem.Instance.CheckCalcType(2, GetQuestHeart( index ), true );
			m_QuestSave[element].InComplete = true;
		}

		DateTime endTime = CWebManager.Instance.CLIENT_T.AddSeconds( GetQuestPerSec(element) );
		if ( m_QuestSave[element].EndTime == DateTime.MinValue )
		{		m_QuestSave[element].EndTime = endTime;		}
	}
	#endregion QuestFunction

	/// <summary>
	/// With open_check, it marks every oasis tab from Cloud up to but not including Goddess whose
	/// required level is reached; the reset red dot is set once OASIS_RESET_LV is reached.
	/// </summary>
	public void UpdateOasisNew(bool open_check = false)
	{
		//오아시스
		if ( open_check )
		{
			for ( OasisTapIndex idx=OasisTapIndex.Cloud; (int)idx < (int)OasisTapIndex.Goddess; idx++)
			{
				//개방 가능
				if ( Table.Data_Oasis_Tab.ContainsKey((int)idx) && Table.Data_Oasis_Tab[(int)idx].Oasis_Level <= OASIS_LV )
				{
					UpdatePoint.SetPointReady(MenuIndex.Oasis, (int)idx);
				}
			}
		}

		//오아시스 초기화
		if ( OASIS_LV >= Public_Argument.GET.OASIS_RESET_LV )
		{
			UpdatePoint.SetPointReady(MenuIndex.Oasis, 1);
		}
	}
	/// <summary>
	/// For Explore1 to Explore4, an explore whose unlock level was crossed by the latest level-up
	/// and is not yet bought gets a red dot (with open_check); otherwise explores with a
	/// collectable reward do.
	/// </summary>
	public void UpdateExploreNew(bool open_check = false)
	{
		//탐험
		for ( ExploreTabIndex idx=ExploreTabIndex.Explore1; (int)idx < (int)ExploreTabIndex.Explore4 + 1 ; idx++)
		{
			if ( open_check )
			{
				//개방(해금)
				int level = Instance.GetLevel( (int)idx );
				if ( level == 0 && m_LvSave.BeforeOasisLv < Table.Data_Explore[(int)idx].UnlockLv && OASIS_LV >= Table.Data_Explore[(int)idx].UnlockLv)
				{
					UpdatePoint.SetPointReady(MenuIndex.Explore, (int)idx);
					continue;
				}
			}
			
			//보상 획득 가능
			if ( CalcSystem.Instance.IsRewardAble((int)idx - (int)ExploreTabIndex.Explore1) )
			{
				UpdatePoint.SetPointReady(MenuIndex.Explore, (int)idx);
			}
		}
	}

	/// <summary>
	/// InComplete false marks a quest reward waiting for collection, and each such quest gets a red
	/// dot.
	/// </summary>
	public void UpdateQuestNew()
	{
		//가이드 퀘스트
		const int count = 10;
		for ( int i=0; i<count; ++i )
		{
			if ( !m_QuestSave[i].InComplete )
			{	UpdatePoint.SetPointReady(MenuIndex.Quest, (int)QuestTabIndex.Quest1 + i); }
		}
	}

	/// < 초당 수급하트 재계산 ()
	public void RefreshQuestHeart()
	{
		// Lowering quest_loaded during the rebuild keeps CustomUpdate from advancing quest timers
		// with partly updated arrays.
		quest_loaded = false; //퀘스트 재계산 시작
		for ( int i=0; i<10; i++ )	{	CalcQuestHeart( (int)QuestTabIndex.Quest1+i );}
		GetTotalHeartPerSec();
		quest_loaded = true; //퀘스트 재계산 완료
	}

	/// < 퀘스트 초당 수득량
	public void CalcQuestHeart( int index )
	{
		// Computes one quest's tick time, reward per tick and reward per second from its level,
		// upgrade rows, quest bonus, artifacts and boosts, and stores them in the three quest
		// arrays and the save's Tick. Quests at level 0 are priced as level 1.
		int element = index - (int)QuestTabIndex.Quest1;
		BigInteger heart = 0;
		
		if ( !Table.Data_Quest_Tab.ContainsKey( index ) )		return ;
		
		int lv = GetLevel(index);				//레벨
		if ( lv == 0 )		lv = 1;
		
		int speed_up = 1;									//퀘스트 tick 속도

		BigInteger increase = new BigInteger(Table.Data_Quest_Tab[index].InitValue);
		BigInteger heart_i = new BigInteger(Table.Data_Quest_Tab[index].HeartIncrease);

		// Each level above 1 adds heart_i. When the level just reached matches a 2000-series
		// upgrade row, type 1 multiplies speed_up by SpeedUp/100 in whole numbers, and other types
		// scale the running value by HeartUp/100 and double later increments; for example,
		// speed_up 1 with SpeedUp 200 becomes 2, halving the tick time.
		for ( int k = 0; k < lv-1; k++)
		{
			increase += heart_i;
			for ( int j = 0; j < Table.Data_Quest_Up.Count; ++j )
			{
                int tKEy = 2000 + j;
                if ( !Table.Data_Quest_Up.ContainsKey( tKEy ) )     continue;
				if ( k+2 == Table.Data_Quest_Up[tKEy].QuestLv )				//퀘스트 레벨 4,7,10에 업데이트
				{
					if ( Table.Data_Quest_Up[tKEy].Type == 1 )
					{
						speed_up = speed_up * Table.Data_Quest_Up[tKEy].SpeedUp/100;
					}
					else
					{
						increase = increase * Table.Data_Quest_Up[tKEy].HeartUp/100;
						heart_i *= 2;
					}
				}
			}
		}

		//얻게될 하트량
		heart = m_LvSave.QuestBonus == 0 ? increase : increase * (int)System.Math.Pow(2, m_LvSave.QuestBonus );  	///< 오아시스 레벨업 퀘스트 레벨 보너스

		//하트 주울 때마다 5% 증가
		if ( m_ArtifactData.Artifact8Lv > 0 )		{ heart += heart * (int)m_ArtifactData.Artifact8Effect/100; }
		//유물 보유 효과 적용
		if ( m_ArtifactData.ArtifactTotalHeartEffect > 0)
		{	heart += heart * m_ArtifactData.ArtifactTotalHeartEffect / 100;	}

		//하트 버스터
		if ( IS_HEART_BOOST )
		{	heart = heart * Public_Argument.GET.BOOSTER_HEART_RATE * Public_Argument.GET.EVENT_VALUE; }
		// Before this line the base was doubled per quest-bonus level (bonus 3 gives x8), raised
		// by artifact 8's and the artifact-total percent, and multiplied by the boost rate and
		// event value while a boost is active; the package booster multiplies last.
		if ( pkgBooster == true )   heart *= Public_Argument.GET.BOOSTER_HEART_RATE_P;

		// Tick time is the table time divided by speed_up, never below 0.05 s, and is also stored
		// in the save so it is kept across sessions.
		quest_per_sec[element] = Table.Data_Quest_Tab[index].Time/speed_up;
		if ( quest_per_sec[element] < 0.05f )	quest_per_sec[element] = 0.05f;
		m_QuestSave[element].Tick = quest_per_sec[element];
		quest_tick_heart[element] = heart;

		BigInteger secHeart;
		// Ticks under one second multiply by whole ticks per second (0.25 s gives x4, 0.3 s gives
		// x3); longer ticks divide with four decimal places of precision (2.5 s gives
		// heart*10000/25000); exactly one second keeps the tick value.
		if ( quest_per_sec[element] < 1.0f ) 
			{
				secHeart=heart*(int)(1.0f/quest_per_sec[element]);
			}else if ( quest_per_sec[element] > 1.0f )
			{
				secHeart=heart*10000/(int)(quest_per_sec[element]*10000f);
			}else{
				secHeart=heart;
			}

		quest_sec_heart[element] = secHeart;
		return;
	}
	
	/// < 퀘스트 레벨변경
	public void SetQuestLevel( int index, int level )
	{
		// Writes one quest's level into the save; indexes outside Quest1 to Quest10 are ignored.
		switch ( index )
		{
		case (int)QuestTabIndex.Quest1://earth
			m_LvSave.Quest1Lv = level;
			break;
		case (int)QuestTabIndex.Quest2://air
			m_LvSave.Quest2Lv = level;
			break;
		case (int)QuestTabIndex.Quest3://fire
			m_LvSave.Quest3Lv = level;
			break;
		case (int)QuestTabIndex.Quest4://wind
			m_LvSave.Quest4Lv = level;
			break;
		case (int)QuestTabIndex.Quest5://sky
			m_LvSave.Quest5Lv = level;
			break;
		case (int)QuestTabIndex.Quest6://moon
			m_LvSave.Quest6Lv = level;
			break;
		case (int)QuestTabIndex.Quest7://sun
			m_LvSave.Quest7Lv = level;
			break;
		case (int)QuestTabIndex.Quest8://ocean
			m_LvSave.Quest8Lv = level;
			break;
		case (int)QuestTabIndex.Quest9://aurora
			m_LvSave.Quest9Lv = level;
			break;
		case (int)QuestTabIndex.Quest10://pole
			m_LvSave.Quest10Lv = level;
			break;
		default:
			break;
		}
	}
	/// < 퀘스트 총 레벨 체크하여 보상시간 처리
	public bool CalcTotalTimeReduce()
	{
		// The bonus level is the number of consecutive rows from 2100 whose QuestAllLv every quest
		// has reached; for example, if all ten quests are at least at rows 2100 and 2101 but not
		// 2102, the bonus is 2. It only rises, shows a notice on the quest tab, and returns true
		// when it changed.
		int i_level = 0;
		int[] arr_Level = new int[10];
		bool bOk = false;
		// 레벨 배열 초기화
		arr_Level[0] = m_LvSave.Quest1Lv;
		arr_Level[1] = m_LvSave.Quest2Lv;
		arr_Level[2] = m_LvSave.Quest3Lv;
		arr_Level[3] = m_LvSave.Quest4Lv;
		arr_Level[4] = m_LvSave.Quest5Lv;
		arr_Level[5] = m_LvSave.Quest6Lv;
		arr_Level[6] = m_LvSave.Quest7Lv;
		arr_Level[7] = m_LvSave.Quest8Lv;
		arr_Level[8] = m_LvSave.Quest9Lv;
		arr_Level[9] = m_LvSave.Quest10Lv;

		// 오아시스 보너스  테이블을 체크한다
		for ( int i=0; i < Table.Data_Quest_All.Count; i++)
		{
			//해당 테이블의 레벨
			for ( int j=0; j<10; j++ )
			{
				// One quest below the row's level fails the whole row, and later rows are then not
				// checked.
				if ( arr_Level[j] >= Table.Data_Quest_All[2100 + i].QuestAllLv )
				{
					bOk = true;
				}
				else 
				{
					bOk = false;
					break;
				}
			}
			if ( bOk == true )
			{
				i_level = i+1;
			}
			else
			{	// 설정된 한계를 찍으면 나감
				break;
			}
		}
		// A lower result never lowers a bonus already earned.
		if ( m_LvSave.QuestBonus < i_level )		
		{	
			m_LvSave.QuestBonus = i_level;

			if ( UIControlManager.Instance.IS_MENU && PanelMenu.CUR_TAB == MenuIndex.Quest && !UIControlManager.Instance.IsShowPanelMenuNotice() )
			{
				UIControlManager.Instance.ShowPanelMenuNotice( true );
				Invoke("DeactivateQuestNotice", 3f );
			}

			return true;
		}
		return false;
	}

	public void DeactivateQuestNotice(){UIControlManager.Instance.DeactivateQuestNotice(); }

	/// < 퀘스트 레벨 Level Up 처리
	public bool LevelUpQuest( int index )
	{
		// Adds Scope levels and recomputes yields, all of them when the quest bonus rose since it
		// affects every quest, and otherwise only this quest. Returns whether the bonus changed.
		int preLevel = GetLevel( index );
		SetQuestLevel( index, GetLevel( index ) + Scope );		//레벨 변경
		CalcQuestTotalLevel();										//퀘스트 전체 레벨 데이터 체크
		bool check = CalcTotalTimeReduce();						//최대 레벨 도달 체크
		if ( check )	{	RefreshQuestHeart();		}		//최대 레벨 도달 시 모두 다시 계산
		else 			{	CalcQuestHeart(index);		}		//초당 하트량 계산
		GetTotalHeartPerSec();

		// 시간 계산
			int element = index - (int)QuestTabIndex.Quest1;
			// The yields were recomputed above, so this uses the new tick. A first purchase, or a
			// running cycle ending later than one new tick, restarts at the new tick length.
			DateTime endTime = CWebManager.Instance.CLIENT_T.AddSeconds( GetQuestPerSec(element) );
			if ( m_QuestSave[element].InComplete )
			{
				if ( preLevel == 0 || m_QuestSave[element].EndTime > endTime )	
					m_QuestSave[element].EndTime = endTime;
			}
		return check;
	}

	/// <플레이타임 및 저장시간과 시간차이에 의한 이벤트
	public void CalcTimeToSec(DateTime saveTime)
	{
		// Stores the seconds since the saved time in g_ElapsedTime, capped at 86400 once a full
		// day has passed.
		TimeSpan timeCalc = CWebManager.Instance.CLIENT_T - saveTime;

		if ( timeCalc.Days >= 1 ) g_ElapsedTime = 86400;
		else					g_ElapsedTime = (int)timeCalc.TotalSeconds;
	}
	
	/// < 오프라인 보상
	public void RewardRest()
	{
		// Saves the current time first so the next call measures from now. A bonus is paid only
		// after at least REST_REWARD_S seconds away: per-second yields of auto quests times the
		// elapsed seconds, plus artifact 20's percent; for example, 5 and 3 per second over 600 s
		// with effect 10 gives 5280.
		saveTime();
		if ( g_ElapsedTime >= Public_Argument.GET.REST_REWARD_S )
		{
			g_TotalBonus = new BigInteger(0);

			for ( int i=0; i < 10; i++ )
			{
				if ( GetAuto( (int)QuestTabIndex.Quest1+i ) )		//구매 옵션에 켜져 있을 때만
				{
					g_TotalBonus += GetQuestHeartPerSec( (int)QuestTabIndex.Quest1+i ) * g_ElapsedTime;
				}
			}
			if ( m_ArtifactData.Artifact20Lv > 0 )		//ARTIFACT 20번 효과.
			{	g_TotalBonus = g_TotalBonus + ( g_TotalBonus * (int)m_ArtifactData.Artifact20Effect / 100 ); }
			// A positive bonus counts toward the bonus achievements and opens the bonus popup
			// after 3 s.
			if ( g_TotalBonus > 0 )
				{
					m_Achievement.GetBonusCount++;
					//업적 체크
					for ( int i=740; i<=744; ++i )
					{
						// Ids at or below the last one unlocked this run are skipped, so each
						// achievement is reported once.
						if ( bonusAch >= i )	continue;
						if ( !Table.Data_Achieve.ContainsKey(i) )	continue;
						if ( m_Achievement.GetBonusCount >= Table.Data_Achieve[i].Value ) 
						{	 GameServiceManager.Instance.UnlockAchievement(i);	bonusAch = i;	}
					}

					Invoke("OpenBonusPopup", 3f );
				}

			//유물조건 충족 체크
			int key = (int)ArtifactTabIndex2.Artifact12;
			// Artifact 12 unlocks once enough offline bonuses have been collected; this check runs
			// only when the absence was long enough to qualify.
			if ( Table.Data_Artifact.ContainsKey( key ) && m_Achievement.GetBonusCount >= Table.Data_Artifact[key].UnlockType && Instance.IsArtifactLocked(ArtifactTabIndex2.Artifact12) )
			{	// 열린다.
				Notice_Popup popNotice = UIControlManager.Instance.ShowPopupNotice(true);
				if ( popNotice != null )
				{	popNotice.SetDataArtifact( key );}
				Instance.SetArtifactLevel(ArtifactTabIndex2.Artifact12, 0);
			}
		}
	}
	
	/// <summary>
	/// Shows the popup with the bonus computed by RewardRest; VideoFinish type 3 pays the same
	/// amount again after an ad.
	/// </summary>
	public void OpenBonusPopup()
	{
		BonusPopup popup = UIControlManager.Instance.ShowChild<BonusPopup>("Popup_Bonus", true);
		if ( popup != null )
		{	popup.SetData(g_TotalBonus);	}
	}
	
	/// <summary>
	/// Shows a rewarded ad for types 1 to 6, each mapped to the placement of the same number
	/// (EA_ADMOB.DOUBLE uses placement 4). The placement is marked not ready until the SDK reports
	/// it ready again.
	/// </summary>
	public void ShowVideoAd( int type )
	{
		if ( !isAdplaying )
		{
			isAdplaying = true ;
			typeVideo = type;
			if ( CheckReadyAd( type ) )
			{
				ReadyAdsSetting( type, false );
				switch ( type )
				{
					case 1:
						OneWaySDK.showPlacementID("1");
						break;
					case 2:
						OneWaySDK.showPlacementID("2");
						break;
					case 3:
						OneWaySDK.showPlacementID("3");
						break;
					case EA_ADMOB.DOUBLE:
						OneWaySDK.showPlacementID("4");
						break;
					case 5:
						OneWaySDK.showPlacementID("5");
						break;
					case 6:
						OneWaySDK.showPlacementID("6");
						break;
				}
			}
			else	{	isAdplaying = false;	}	// nothing plays, so a later call may show one
		}
	}

	/// <summary>
	/// Enables the button only while its ad placement is ready. When it is not ready and the web
	/// manager has not finished loading, a pooled Disconnect image is placed over the button, and
	/// that image is shown only while the button is disabled.
	/// </summary>
	public void CheckNAttachDisconnect( Button btn, int type )
	{
		if ( btn == null ) return;

		btn.interactable = Instance.CheckReadyAd( type );

		//컴포넌트의 널체크는 게임오브젝트가 파괴후>복귀했는지 체크 (버튼의 오브젝트가 파괴됐다면 오브젝트의 널체크는 파괴가 됬는지 알 수 없음)
		Image disconnect = Util.Find_N_Get<Image>( btn.transform, "Disconnect" );
		if ( disconnect == null && !btn.interactable && !CWebManager.Instance.CompleteLoad() )
		{
			GameObject clone = ResourceManager.GetFree("Disconnect");
			if ( clone != null )		disconnect = clone.GetComponent<Image>();
			if ( disconnect != null )
			{	
				// The overlay is centred on the button at unit scale so it covers it whatever the
				// pool left on it.
				RectTransform rt_tr = disconnect.transform as RectTransform;
				rt_tr.parent = btn.transform;
				rt_tr.anchoredPosition = Vector2.zero;
				rt_tr.localScale = Vector3.one;
			}
		}

		if ( disconnect != null )	disconnect.gameObject.SetActive( !btn.interactable );
	}

	/// < 광고볼 준비 상태인지 체크
	public bool CheckReadyAd()
	{
		// True when any ad placement is ready.
		bool RE = false;
		foreach ( bool chked in m_dicReadyAds.Values )
		{
			if ( chked )
			{ RE = true;	break; }
		}
		return RE;
	}

	/// <summary>
	/// Pays the reward for the finished placement in typeVideo: hearts or gems with a notice and a
	/// new cooldown, the offline bonus again, login gems, the treasure reward, or the music helper.
	/// Then it hides the chest if no treasure ad is ready and allows the next ad.
	/// </summary>
	private void VideoFinish()
	{
		switch( typeVideo )
		{
		case 1:	//Heart 광고보고 받기
			CalcSystem.Instance.AddMoney( g_AmountAdHeart);
			
			Notice_Popup noticeheart = UIControlManager.Instance.ShowPopupNotice(true);
			if ( noticeheart != null )	noticeheart.SetDataHeart( g_AmountAdHeart );

			// Starts the free-heart cooldown before SetHeartAdTime, which then sees the cooldown
			// as running and starts its countdown.
			AD_HEART_REMAIN_SEC = Public_Argument.GET.AD_HEART_RESET_S;
			SetHeartAdTime();		//광고 사용 처리
			break;
			
		case 2:	//Gem 광고보고 받기
			CalcSystem.Instance.AddGem( new BigInteger( 10 ) );
			
			Notice_Popup noticegem = UIControlManager.Instance.ShowPopupNotice(true);
			if ( noticegem != null )	noticegem.SetDataGem( 10 );
			
			AD_GEM_REMAIN_SEC = Public_Argument.GET.AD_GEM_RESET_S;
			SetGemAdTime();			//광고 사용 처리
			UIControlManager.Instance.CheckBtnInteractable();
			break;
			
		case 3:	//Offline 보상 광고보고 받기
			CalcSystem.Instance.AddMoney( g_TotalBonus );
			CalcSystem.Instance.ShowMoney();
			UIControlManager.Instance.ShowChild("Popup_Bonus", false, false );					//기존 보상 팝업 비활성화
			UIControlManager.Instance.ShowChild("Popup_BonusReward", true, false );			//광고보고 보상 받기 Show
			break;
			
		case EA_ADMOB.DOUBLE:	//Login 광고보고 받기
			CalcSystem.Instance.AddGem( new BigInteger( 20 ) );
			UIControlManager.Instance.ShowChild("Popup_Login", false, false );					//기존 보상 팝업 비활성화
			UIControlManager.Instance.ShowChild("Popup_LoginReward", true, false );	//광고보고 보상 받기 Show
			break;
			
		case 5:	//TreasureBox 광고 보고 받기
			UIControlManager.Instance.ShowChild( "Popup_Treasure", false, false );				//기존 보상 팝업 비활성화
			TreasureReward_Popup popReward = UIControlManager.Instance.ShowChild<TreasureReward_Popup>( "Popup_TreasureReward", true );			//광고보고 보상 받기 Show
			if ( popReward != null )	popReward.RewardProcess();
			break;
		case 6:
			Transform popMsg = UIControlManager.Instance.ShowChild( "Popup_MusicHelper", true, false );
			if ( popMsg != null )	SetMusicHelper();	//광고종료
			break;
		}

		//보물상자 활성/비활성
		if ( !CheckReadyAd(5) ) StartCoroutine( DisableTreasureBox ( 0 ) ) ;
		UIControlManager.Instance.CheckBtnInteractable();	// the ad rows go off for their cooldown
		
		//광고 재생 플래그 변경
		isAdplaying = false;
	}

	/// < 전면 광고
	public void ShowInterstitialAD()
	{
	}

	/// < 광고시 쵤용되는 부분들 Heart 설정
	public BigInteger CalcAdHeart()
	{
		// Caches the free-heart ad amount in g_AmountAdHeart, which VideoFinish type 1 pays, after
		// the event value adjustment.
		g_AmountAdHeart = Public_Argument.GET.CalcEventValue( Instance.GetQuestAutoTotalHeart( (int)HeartShopTabIndex.FreeHeart ) );
		return g_AmountAdHeart;
	}

	private void RewardedVideoAdOpenedEvent()
	{
	}

	private void RewardedVideoAdClosedEvent()
	{
	}

	/// <summary>
	/// Refreshes buttons so ad buttons follow the current ad availability.
	/// </summary>
	private void RewardedVideoAvailabilityChangedEvent(bool available)
	{
		UIControlManager.Instance.CheckBtnInteractable();
	}

	private void RewardedVideoAdStartedEvent()
	{
	}

	private void RewardedVideoAdEndedEvent()
	{
	}

	/// < Rebirth 초기화버튼
	public void SetResetTime()
	{
		// Starts the countdown only while rebirth is still cooling down, then refreshes the
		// rebirth button either way.
		if ( RESET_REMAIN_SEC > 0 )		{	ResetTimeCoroutine = ReBirthResetTimer();	StartCoroutine( ResetTimeCoroutine );}
		UIControlManager.Instance.CheckRebirtBtn();
	}

	/// < Reset 타입 및 계산 표시
	private IEnumerator ReBirthResetTimer()
	{
		// Updates the rebirth text every second while the oasis tab is open, and reloads the
		// rebirth data once the time has run out.
		WaitForSeconds waitSec = new WaitForSeconds(1);
		while ( RESET_REMAIN_SEC > 0 )
		{
			if ( PanelMenu.CUR_TAB == MenuIndex.Oasis )
			{	UIControlManager.Instance.SetRebirtText( TimeSpan.FromSeconds(RESET_REMAIN_SEC) ); }
			yield return waitSec;
		}
		UIControlManager.Instance.SetRebirthData();
	}

	/// <summary>
	/// Restarts the free-heart countdown only while the cooldown is running, then refreshes the
	/// heart red dots.
	/// </summary>
	public void SetHeartAdTime()
	{
		bool RE = ( AD_HEART_END <= CWebManager.Instance.CLIENT_T );
		if ( !RE )
		{
			if ( AdHeartCoroutine != null )	StopCoroutine( AdHeartCoroutine );
			AdHeartCoroutine = ShopHeartAdTimer();
			StartCoroutine( AdHeartCoroutine );
		}
		UpdateHeartNew();
	}

	public bool bMusicHelper	{ get {	return m_bMusicHelper; }	}
	public TimeSpan GetHelpTimeLimit()	{	return m_dtHelperEnd - CWebManager.Instance.CLIENT_T; }
	/// <summary>
	/// Starts the music helper for MUSIC_HELPER_COOL_S seconds; FixedUpdate turns it off once
	/// ShowMusicHelperTime reports the end time passed.
	/// </summary>
	public void	SetMusicHelper( )	{	m_dtHelperEnd = CWebManager.Instance.CLIENT_T.AddSeconds( Public_Argument.GET.MUSIC_HELPER_COOL_S );	m_bMusicHelper = true;	}

	/// <summary>
	/// Free hearts get a red dot only when some quest is on auto (so the reward is above zero) and
	/// the cooldown is over; the music helper gets one when its period has ended.
	/// </summary>
	private void UpdateHeartNew()
	{
		if ( GetQuestAutoTotalHeart( (int)HeartShopTabIndex.FreeHeart ) > 0 && AD_HEART_REMAIN_SEC <= 0 )
		{
			UpdatePoint.SetPointReady(MenuIndex.Heart, (int)HeartShopTabIndex.FreeHeart);
		}
		if ( m_dtHelperEnd <= CWebManager.Instance.CLIENT_T )
		{
			UpdatePoint.SetPointReady(MenuIndex.Heart, (int)HeartShopTabIndex.MusicHelper);
		}
	}
	/// <summary>
	/// Refreshes red dots and, on the heart tab, the first panel's countdown; returns true once the
	/// free-heart cooldown has ended.
	/// </summary>
	private bool ShowFreeHeartTime()
	{
		UpdateHeartNew();
		if ( PanelMenu.CUR_TAB == MenuIndex.Heart )
		{
			HeartPanel panel = UIControlManager.Instance.GetPanel<HeartPanel>(0);
			if ( panel != null )		panel.SetCoolTimeText( AD_HEART_END - CWebManager.Instance.CLIENT_T );
		}
		return (AD_HEART_END <= CWebManager.Instance.CLIENT_T);
	}

	/// <summary>
	/// Same as ShowFreeHeartTime for the music helper, using the second heart panel.
	/// </summary>
	private bool ShowMusicHelperTime()
	{
		UpdateHeartNew();
		if ( PanelMenu.CUR_TAB == MenuIndex.Heart )
		{
			HeartPanel panel = UIControlManager.Instance.GetPanel<HeartPanel>(1);
			if ( panel != null )		panel.SetCoolTimeText( GetHelpTimeLimit() );
		}
		return (m_dtHelperEnd <= CWebManager.Instance.CLIENT_T);
	}

	/// <summary>
	/// Keeps the flight event on while the free-heart cooldown runs, checking once per second, then
	/// turns it off and refreshes buttons.
	/// </summary>
	private IEnumerator ShopHeartAdTimer()
	{
		WaitForSeconds waitSec = new WaitForSeconds(1);
		UIControlManager.Instance.SetEventFlight( true, 1 );

		while( !ShowFreeHeartTime() ) { yield return waitSec; }

		UIControlManager.Instance.SetEventFlight( false, 1 );
		UIControlManager.Instance.CheckBtnInteractable();
	}

	/// <summary>
	/// A finished gem cooldown shows the red dot at once; otherwise the red dot is cleared and a
	/// fresh countdown is started.
	/// </summary>
	public void SetGemAdTime()
	{
		bool RE = ( AD_GEM_END <= CWebManager.Instance.CLIENT_T );
		if ( RE )
		{
			UpdatePoint.SetPointReady(MenuIndex.Shop, (int)GemShopTabIndex.FreeGem);
		}
		else
		{
			if ( AdGemCoroutine != null )	StopCoroutine( AdGemCoroutine );
			AdGemCoroutine = ShopGemAdTimer();
			StartCoroutine( AdGemCoroutine );
			UpdatePoint.SetPointNone(MenuIndex.Shop, (int)GemShopTabIndex.FreeGem);
		}
	}
	
	/// <summary>
	/// Updates the shop countdown text every second until the gem cooldown ends, then sets the red
	/// dot and refreshes buttons.
	/// </summary>
	private IEnumerator ShopGemAdTimer()
	{
		WaitForSeconds waitSec = new WaitForSeconds(1);
		while( true )
		{
			SetGemAdTimeTxt();

			if ( AD_GEM_END <= CWebManager.Instance.CLIENT_T )
			{ break; }
			yield return waitSec;
		}
		UpdatePoint.SetPointReady(MenuIndex.Shop, (int)GemShopTabIndex.FreeGem);
		UIControlManager.Instance.CheckBtnInteractable();
	}

	/// <summary>
	/// Only the shop tab's first gem panel shows this countdown.
	/// </summary>
	public void SetGemAdTimeTxt()
	{
		if ( PanelMenu.CUR_TAB == MenuIndex.Shop )
		{
			GemPanel panel = UIControlManager.Instance.GetPanel<GemPanel>(0);
			if ( panel != null )		panel.SetGemAdText( AD_GEM_END - CWebManager.Instance.CLIENT_T );
		}
	}

	/// < 퀘스트 데이터 초기화
	public void ResetData()
	{
		// Rebirth reset: clears hearts and seeds, sets oasis and seed to level 1, quests to level
		// 0 without auto, explores to their starting levels, and resets explore and quest saves
		// and skill saves. It then unlocks reset achievements and recomputes quest yields.
		CalcSystem.Instance.SAVE_HEART = 0;
		Heart.TapHeart = 1;
		Heart.SeedValue = 0;
		CalcSystem.Instance.SAVE_SEED = 0;
		
		m_LvSave.OasisLv = 1;
		m_LvSave.BeforeOasisLv = 1;
		m_LvSave.SeedLv = 1;
		m_LvSave.Quest1Lv = 0;
		m_LvSave.Quest1Auto = false;
		m_LvSave.Quest2Lv = 0;
		m_LvSave.Quest2Auto = false;
		m_LvSave.Quest3Lv = 0;
		m_LvSave.Quest3Auto = false;
		m_LvSave.Quest4Lv = 0;
		m_LvSave.Quest4Auto = false;
		m_LvSave.Quest5Lv = 0;
		m_LvSave.Quest5Auto = false;
		m_LvSave.Quest6Lv = 0;
		m_LvSave.Quest6Auto = false;
		m_LvSave.Quest7Lv = 0;
		m_LvSave.Quest7Auto = false;
		m_LvSave.Quest8Lv = 0;
		m_LvSave.Quest8Auto = false;
		m_LvSave.Quest9Lv = 0;
		m_LvSave.Quest9Auto = false;
		m_LvSave.Quest10Lv = 0;
		m_LvSave.Quest10Auto = false;

		list_Music.Clear();
		list_Dialog.Clear();
		
		m_LvSave.QuestBonus = 0;
		m_LvSave.Explore1Lv = 1;
		m_LvSave.Explore2Lv = 1;
		m_LvSave.Explore3Lv = 1;
		m_LvSave.Explore4Lv = 0;
		
		//Explore Data Reset
		for ( int i=0; i<Table.Data_Explore.Count; i++ )
		{	CalcSystem.Instance.m_ExploreSave[i].Reset();	}
		//Quest Data Reset
		for ( int i=0; i<Table.Data_Quest_Tab.Count; i++ )
		{	m_QuestSave[i].EndTime = DateTime.MinValue;
			// InComplete true with a MinValue end time leaves each quest idle, neither running nor
			// waiting, until it is bought again.
			m_QuestSave[i].InComplete = true;
			m_QuestSave[i].Tick = 0;	}
			
		listGroup.Clear();	//오아시스 획득 아이템
		
		ES2.Delete( ES2EX.GetTag( "Cloud" ) );
		ES2.Delete( ES2EX.GetTag( "Waterhole" ) );
		ES2.Delete( ES2EX.GetTag( "Rain" ) );
		ES2.Delete( ES2EX.GetTag( "Wind" ) );

		CalcSystem.Instance.ShowMoney();
		CalcSystem.Instance.ShowPiece();
		CalcSystem.Instance.ShowGem();

		//업적
		for ( int i=715; i<=719; ++i )
		{
			// Achievements 715 to 719 unlock by ResetCount, skipping ids already unlocked this
			// run.
			if ( resetAch >= i )	continue;
			if ( m_Achievement.ResetCount >= Table.Data_Achieve[i].Value ) 
			{
				GameServiceManager.Instance.UnlockAchievement(i); 	
				resetAch = i;
			}
		}

		CalcSystem.Instance.StopSeed();
		
		// Recomputing rebuilds all ten quests from their reset levels, which treat level 0 as
		// level 1.
		RefreshQuestHeart();	//earth 포함 10개를 초기화 및 계산함

		UpdateAchieveArtifactCnt();
	}

	/// <summary>
	/// Unlocks artifacts 14 and 15 once the rebirth count reaches their unlock values, each with a
	/// notice.
	/// </summary>
	public void CheckResetCount()
	{
		if ( m_Achievement.ResetCount == Table.Data_Artifact[(int)ArtifactTabIndex2.Artifact19].UnlockType )
		{
		}

		if ( m_Achievement.ResetCount >= Table.Data_Artifact[(int)ArtifactTabIndex2.Artifact14].UnlockType && Instance.IsArtifactLocked(ArtifactTabIndex2.Artifact14) )
		{
			Notice_Popup popNotice = UIControlManager.Instance.ShowPopupNotice(true);
			if ( popNotice != null )
			{	popNotice.SetDataArtifact( (int)ArtifactTabIndex2.Artifact14 );}
			Instance.SetArtifactLevel( ArtifactTabIndex2.Artifact14, 0 );
		}

		if ( m_Achievement.ResetCount == Table.Data_Artifact[(int)ArtifactTabIndex2.Artifact16].UnlockType )
		{
		}

		if ( m_Achievement.ResetCount >= Table.Data_Artifact[(int)ArtifactTabIndex2.Artifact15].UnlockType && Instance.IsArtifactLocked(ArtifactTabIndex2.Artifact15) )
		{
			Notice_Popup popNotice = UIControlManager.Instance.ShowPopupNotice(true);
			if ( popNotice != null )
			{	popNotice.SetDataArtifact( (int)ArtifactTabIndex2.Artifact15 );}
			Instance.SetArtifactLevel( ArtifactTabIndex2.Artifact15, 0 );
		}

		if ( m_Achievement.ResetCount >= Table.Data_Artifact[(int)ArtifactTabIndex2.Artifact17].UnlockType )
		{
		}

		if ( m_Achievement.ResetCount == Table.Data_Artifact[(int)ArtifactTabIndex2.Artifact20].UnlockType )
		{
		}
	}

	/// <summary>
	/// Cancels earlier repeats first, so repeated StartGames never stack spawn timers; each check
	/// first runs after one period and then repeats at that period.
	/// </summary>
	public void StartEventMusicDialog()
	{
		CancelInvoke("CheckEventMusic");
		CancelInvoke("CheckEventDialog");
		InvokeRepeating( "CheckEventMusic", g_EventLoopMusic, g_EventLoopMusic );
		InvokeRepeating( "CheckEventDialog", g_EventLoopDialog, g_EventLoopDialog );
	}

	#region SystemEvent
	public void QuitGame()
	{
		Application.Quit();
	}
	/// <summary>
	/// Advances to the next track allowed for the system language.
	/// </summary>
	public void PlayNextBGMusic()
	{
		string langCode = LanguageSetting.GetSystemLang().ToString();
		CheckNPlayJukeBox( ref langCode );
	}
	/// <summary>
	/// Applies the track's day and weather settings, shows its title if flagged, and starts
	/// playback.
	/// </summary>
	public void PlayJukeBox()
	{
		ChangeWeatherDay();
		ShowBGMTitle();
		SoundManager.Instance.PlayJukeBox();
	}
	
	/// <summary>
	/// Steps BG_MUSIC forward (wrapping through the setter). A Lang longer than three characters
	/// filters the track: a value beginning with ! allows every language except the one named after
	/// it, and any other value allows only that language. Rejected tracks are skipped by recursing
	/// to the next one.
	/// </summary>
	public void CheckNPlayJukeBox(ref string lan)
	{
		BG_MUSIC++;
		if ( !string.IsNullOrEmpty(Table.Data_BGM[BG_MUSIC].Lang) && Table.Data_BGM[BG_MUSIC].Lang.Length > 3 )
		{
			bool blCheck = false;
			if ( Table.Data_BGM[BG_MUSIC].Lang.StartsWith("!") ) blCheck = (Table.Data_BGM[BG_MUSIC].Lang != "!" + lan);
			else								     blCheck = (Table.Data_BGM[BG_MUSIC].Lang == lan);
			if ( !blCheck )
			{
				CheckNPlayJukeBox(ref lan);
				return;	
			}
		}
			PlayJukeBox();
	}

	/// <summary>
	/// Shows the current track's dialog text only when its Title column is y; 0 hides it.
	/// </summary>
	public void ShowBGMTitle()
	{
		bool show = (Table.Data_BGM.ContainsKey( BG_MUSIC ) && Table.Data_BGM[BG_MUSIC].Title == "y");
		UIControlManager.Instance.SetDialogText( show? BG_MUSIC: 0 ); 
	}
	/// <summary>
	/// DayType 0 and WeatherType 0 restore the saved day or weather name (DayOn or SunnyDayOn when
	/// none is saved); other values force a fixed setting. The names are methods invoked on
	/// SuperManager.
	/// </summary>
	public void ChangeWeatherDay()
	{
		if ( CameraManager.Instance == null || !Table.Data_BGM.ContainsKey( BG_MUSIC ) ) return;
		switch ( Table.Data_BGM[BG_MUSIC].DayType )
		{
		case 0:		//Default Setting
			if ( ES2.Exists( ES2EX.GetTag("Day") ) )
			{
				SuperManager.ins.Invoke( ES2.Load<string>(ES2EX.GetTag("Day")), 0f );
			}else{ SuperManager.ins.Invoke( "DayOn", 0f ); }
			break;
		case 1:
			SuperManager.ins.Invoke( "DayOn", 0f );
			break;
		case 2:
			SuperManager.ins.Invoke( "NightOn", 0f );
			break;
		case 3:
			SuperManager.ins.Invoke( "DawnOn", 0f );
			break;
		}
		
		switch ( Table.Data_BGM[BG_MUSIC].WeatherType )
		{
		case 0:
			if ( ES2.Exists( ES2EX.GetTag("Weather") ) ) { SuperManager.ins.Invoke( ES2.Load<string>( ES2EX.GetTag("Weather") ), 0f ); }
			else { SuperManager.ins.Invoke( "SunnyDayOn", 0f ); }
			break;
		case 1:
			SuperManager.ins.Invoke( "SunnyDayOn", 0f );
			break;
		case 2:
			SuperManager.ins.Invoke( "RainOn", 0f );
			break;
		case 3:
			SuperManager.ins.Invoke( "SnowOn", 0f );
			break;
		case 4:
			SuperManager.ins.Invoke( "RainbowOn", 0f );
			break;
		case 5:
			SuperManager.ins.Invoke( "AuroraOn", 0f );
			break;
		}
	}

	//로그인 팝업오픈처리
	public void DailyLoginPopup()
	{
		// Hides the button and stores today's date key, so CustomUpdate does not offer the reward
		// again until the server date key increases; then it grants 20 gems and shows the login
		// popup.
		DailyLoginBtnActive(false);

		// 보상 처리
		int todayKey = CWebManager.Instance.GetServerDateKey(0);
		ES2.Save<int>( todayKey, ES2EX.GetTag("loginDate") );

		CalcSystem.Instance.AddGem( new BigInteger( 20 ) );
		
		UIControlManager.Instance.ShowChild("Popup_Login", true, false );
	}

	private void DailyLoginBtnActive(bool disp)
	{
		UIControlManager.Instance.ShowLoginBtn(disp);
	}

	/// <summary>
	/// Prefers the chest created by the Chest_Dummy's DayEventController and falls back to loading
	/// the chest01 prefab. When a dummy exists, the chest is placed at its origin. The chest starts
	/// hidden on the event layer so TouchScreen's raycast can hit it.
	/// </summary>
	private void FindTreasureBox()
	{
		GameObject treasureDummy = GameObject.Find("Chest_Dummy");
		Transform parent = null;
		if ( treasureDummy != null )		
		{
			parent = treasureDummy.transform;
			// Copies the dummy's x scale to all three axes, making its scale uniform.
			float chestScale = parent.localScale.x;
			parent.localScale = new Vector3( chestScale,chestScale,chestScale );
			DayEventController dayEventController = treasureDummy.GetComponent<DayEventController>();
			if ( dayEventController != null )
			{
				GameObject _chest = dayEventController.LoadObject(false);
				if ( _chest != null )		obj_treasure = _chest.transform;
			}
		}

		if ( obj_treasure == null )
		{
			GameObject _chest = ResourceManager.Instance.LoadPathPrefab( "chest01", "Prefabs/Treasure/" );
			if ( _chest != null )	obj_treasure = _chest.transform;
		}
		
		if ( obj_treasure != null )
		{
			if ( parent != null )
			{
				obj_treasure.parent = parent;
				obj_treasure.localScale = Vector3.one;
				obj_treasure.localEulerAngles = Vector3.zero;
				obj_treasure.localPosition = Vector3.zero;
			}else{ obj_treasure.parent =null; }
			obj_treasure.gameObject.SetActive( false );
			obj_treasure.gameObject.layer = EventImageController.LAYER;
		}
	}

	/// <summary>
	/// Clears the schedule so FixedUpdate plans the next spawn, finds the chest again if it was
	/// destroyed, and shows it only when the treasure ad placement is ready.
	/// </summary>
	private void ActiveTreasureBox()
	{
		treasure_time = 0f;
		//보물상자 갱신
		if ( obj_treasure == null )
			FindTreasureBox();

		if ( obj_treasure == null )	return;
		if ( !CheckReadyAd(5) )		return;
		//활성
		obj_treasure.gameObject.SetActive(true);
	}

	public void SetTreasureDisapearTime( float time )
	{	StartCoroutine( DisableTreasureBox( time ) );	}

	/// <summary>
	/// Hides the chest after the delay; a chest destroyed meanwhile is left alone.
	/// </summary>
	public IEnumerator DisableTreasureBox ( float fDelay )
	{
		yield return new WaitForSeconds( fDelay ) ;

		if ( obj_treasure == null ) yield break;
		obj_treasure.gameObject.SetActive( false ) ;
	}
	#endregion SystemEvent

	/// < 게임 모드 설정
	public void GameMode()
	{
		// Leaves camera mode: restores the UI, hides the camera panel, and turns off camera mode
		// once the camera manager exists.
		OnUI();
		UIControlManager.Instance.ShowChild("Panel_Camera", false, false);
		Util.CheckAction( CameraManager.Instance, ()=>
				{
					CameraManager.Instance.SetCameraMode( false );
				});
	}

	public void CaptureScreen()
	{
		StartCoroutine(TakeScreenShot());
	}

	/// <summary>
	/// Plays the shutter sound and waits one frame, hides popups, then captures to a name built
	/// from s plus the client year, month, hour, minute and second with no separators. The camera
	/// manager receives the full path under persistentDataPath.
	/// </summary>
	IEnumerator TakeScreenShot()
	{
		SoundManager.PlayEffect("camera");
		yield return new WaitForSeconds(0f);
		DateTime time = CWebManager.Instance.CLIENT_T;
		string strFile ="s"+ time.Year.ToString()+""+ time.Month.ToString()+""+ time.Hour.ToString()+""+ time.Minute.ToString()+""+ time.Second.ToString()+".png";
		string strPath = string.Empty;
		strPath = Application.persistentDataPath;
		UIControlManager.Instance.ShowPopupRoot(false);
		Application.CaptureScreenshot(strFile);
		Util.CheckAction( CameraManager.Instance, ()=>
		{
			CameraManager.Instance.SetCapture( strPath + "/"+ strFile );
		});
	}

#region MultiLanguage
	/// <summary>
	/// Creates the registry entry on first use and replaces its text number and format arguments on
	/// every call, so the latest call defines what a language change rewrites.
	/// </summary>
	private void SaveText( Text field, int number, params object[] args )
	{
		int instanceID = field.GetInstanceID();
		if ( !dicText.ContainsKey(instanceID) )
		{ 	dicText.Add( instanceID, new sText( instanceID, number, field ) );	}
		dicText[instanceID].number = number;
		dicText[instanceID].args = args;
	}

	/// <summary>
	/// Registered as TextEX.action in CustomInit; it forwards to SetText without arguments.
	/// </summary>
	public void SetTextAuto( Text field, int number )
	{	SetText( field, number );	}
	
	/// <summary>
	/// Null fields and text number 0 are ignored and not registered; otherwise the entry is stored
	/// and written at once in the current language.
	/// </summary>
	public void SetText( Text field, int number, params object[] args )
	{
		if ( field == null )	return;
		if ( number == 0 )	return;

		SaveText( field, number, args );
		dicText[field.GetInstanceID()].ReWrite();
	}
	
	/// <summary>
	/// Rewrites every registered text; null entries are collected first and removed after the loop,
	/// because a Dictionary cannot be changed while it is being enumerated.
	/// </summary>
	public void ChangeLangSet()
	{
		List<int> lstNull = new List<int>();
		foreach( int _key in dicText.Keys )
		{
			if ( dicText[_key] == null )
			{ lstNull.Add(_key); }
			else
			{ dicText[_key].ReWrite();	}
		}
		for( int i=0; i<lstNull.Count; ++i )
		{	dicText.Remove(lstNull[i]);}
	}
#endregion MultiLanguage

	/// < 초기화 시 수급 가능한 조각 계산
	public int CalcRestPiece( out int pieceArtifact )
	{
		// Pieces earned by a rebirth. Below OASIS_RESET_LV it is MIN_PIECE plus level/STEP in
		// whole numbers (min 5, level 23, step 10 gives 7). Above it, it is
		// floor(level^2.6)/PIECE_DIVID_VALUE: level 100 gives 158489, and divided by 100 that is
		// 1584. Artifact 14 adds its percent, reported through pieceArtifact (effect 20 adds 316,
		// total 1900).
		ulong yieldsPiece = 0;
		pieceArtifact = 0;
		int _piece = 0;
		
		if ( Instance.OASIS_LV < Public_Argument.GET.OASIS_RESET_LV )
		{
			_piece = Public_Argument.GET.OASIS_RESET_MIN_PIECE + Instance.OASIS_LV/Public_Argument.GET.OASIS_RESET_PIECE_UP_STEP;
			return _piece;
		}

		yieldsPiece  = (ulong)System.Math.Pow( (double)Instance.OASIS_LV, 2.6f );	//Reborn Piece 계산
		yieldsPiece /= Public_Argument.GET.PIECE_DIVID_VALUE;
		//유물효과 14번
		if ( m_ArtifactData.Artifact14Lv > 0 ) 
		{
			_piece = (int)yieldsPiece;
			pieceArtifact = _piece * (int)m_ArtifactData.Artifact14Effect / 100;
			_piece += pieceArtifact;
		}else{
			_piece = (int)yieldsPiece;
		}
		return _piece;
	}
#region Function
	/// <summary>
	/// Auto flag for Quest1 to Quest10; any other index is false.
	/// </summary>
	public bool GetAuto( int num )
	{
		switch ( num )
		{
		case (int)QuestTabIndex.Quest1:
			return m_LvSave.Quest1Auto;
		case (int)QuestTabIndex.Quest2:
			return m_LvSave.Quest2Auto;
		case (int)QuestTabIndex.Quest3:
			return m_LvSave.Quest3Auto;
		case (int)QuestTabIndex.Quest4:
			return m_LvSave.Quest4Auto;
		case (int)QuestTabIndex.Quest5:
			return m_LvSave.Quest5Auto;
		case (int)QuestTabIndex.Quest6:
			return m_LvSave.Quest6Auto;
		case (int)QuestTabIndex.Quest7:
			return m_LvSave.Quest7Auto;
		case (int)QuestTabIndex.Quest8:
			return m_LvSave.Quest8Auto;
		case (int)QuestTabIndex.Quest9:
			return m_LvSave.Quest9Auto;
		case (int)QuestTabIndex.Quest10:
			return m_LvSave.Quest10Auto;
		default:
			return false;
		}
	}
	/// <summary>
	/// Level lookup across oasis tabs, quests and explores, keyed by their tab index values;
	/// unknown indexes return 0.
	/// </summary>
	public int GetLevel( int num )
	{
		switch ( num )
		{
		case (int)OasisTapIndex.Oasis:
			return m_LvSave.OasisLv;
		case (int)OasisTapIndex.Seed:
			return m_LvSave.SeedLv;
		case (int)OasisTapIndex.Cloud:
			return m_LvSave.CloudLv;
		case (int)OasisTapIndex.Waterhole:
			return m_LvSave.WaterholeLv;
		case (int)OasisTapIndex.Rain:
			return m_LvSave.RainLv;
		case (int)OasisTapIndex.Wind:
			return m_LvSave.WindLv;
		case (int)OasisTapIndex.Goddess:
			return m_LvSave.GoddessLv;
		case (int)OasisTapIndex.Spring:
			return m_LvSave.SpringLv;
		case (int)OasisTapIndex.Flower:
			return m_LvSave.FlowerLv;
		case (int)OasisTapIndex.Mirage:
			return m_LvSave.MirageLv;
		case (int)QuestTabIndex.Quest1:
			return m_LvSave.Quest1Lv;
		case (int)QuestTabIndex.Quest2:
			return m_LvSave.Quest2Lv;
		case (int)QuestTabIndex.Quest3:
			return m_LvSave.Quest3Lv;
		case (int)QuestTabIndex.Quest4:
			return m_LvSave.Quest4Lv;
		case (int)QuestTabIndex.Quest5:
			return m_LvSave.Quest5Lv;
		case (int)QuestTabIndex.Quest6:
			return m_LvSave.Quest6Lv;
		case (int)QuestTabIndex.Quest7:
			return m_LvSave.Quest7Lv;
		case (int)QuestTabIndex.Quest8:
			return m_LvSave.Quest8Lv;
		case (int)QuestTabIndex.Quest9:
			return m_LvSave.Quest9Lv;
		case (int)QuestTabIndex.Quest10:
			return m_LvSave.Quest10Lv;
		case (int)ExploreTabIndex.Explore1:
			return m_LvSave.Explore1Lv;
		case (int)ExploreTabIndex.Explore2:
			return m_LvSave.Explore2Lv;
		case (int)ExploreTabIndex.Explore3:
			return m_LvSave.Explore3Lv;
		case (int)ExploreTabIndex.Explore4:
			return m_LvSave.Explore4Lv;
		default:
			return 0;
		}
	}

	/// < 퀘스트 총 레벨 계산
	public int CalcQuestTotalLevel()
	{
		// Works only while artifact 6 or 7 is still locked: it sums all quest levels, unlocks
		// artifact 6 at its threshold, unlocks achievements 720 to 724, and unlocks artifact 7
		// once every quest has level above 0. After both are unlocked, it returns 0.
		int level = 0;
		int quest_lv = 0;
		bool all_open = true;

		if( Instance.IsArtifactLocked(ArtifactTabIndex2.Artifact06) || Instance.IsArtifactLocked(ArtifactTabIndex2.Artifact07) )
		{
			for( int i=0; i<Table.Data_Quest_Tab.Count; i++)
			{
				quest_lv = GetLevel((int)QuestTabIndex.Quest1+i);
				if ( quest_lv == 0 ) all_open = false;
				level += quest_lv;
			}
			if ( level >= Table.Data_Artifact[(int)ArtifactTabIndex2.Artifact06].UnlockType )
			{
				if( Instance.IsArtifactLocked(ArtifactTabIndex2.Artifact06) )
				{
					Notice_Popup popNotice = UIControlManager.Instance.ShowPopupNotice(true);
					if ( popNotice != null )		popNotice.SetDataArtifact( (int)ArtifactTabIndex2.Artifact06 );
					Instance.SetArtifactLevel(ArtifactTabIndex2.Artifact06, 0);
				}
			}

			//업적
			for ( int i=720; i<=724; ++i )
			{
				if ( questAch >= i )	continue;
				if ( level >= Table.Data_Achieve[i].Value ) 
				{
					GameServiceManager.Instance.UnlockAchievement(i); 	
					questAch = i;
				}
			}

			//퀘스트 모두 개방 조건 달성
			if ( all_open && Instance.IsArtifactLocked(ArtifactTabIndex2.Artifact07) )
			{
				Notice_Popup popNotice = UIControlManager.Instance.ShowPopupNotice(true);
				if ( popNotice != null )		popNotice.SetDataArtifact( (int)ArtifactTabIndex2.Artifact07 );
				Instance.SetArtifactLevel(ArtifactTabIndex2.Artifact07, 0);
			}
		}
		return level;
	}

	/// < 탐험 총 레벨 계산
	public int CalcExploreTotalLevel()
	{
		// Only while artifact 8 is locked, sums the first three explore levels and unlocks
		// artifact 8 at its threshold; otherwise it returns 0.
		int level = 0;
		if ( Instance.IsArtifactLocked(ArtifactTabIndex2.Artifact08) )
		{
			for ( int i=0; i<3; i++ )
			{
				level += GetLevel( (int)ExploreTabIndex.Explore1+i );
			}
			if ( level >= Table.Data_Artifact[(int)ArtifactTabIndex2.Artifact08].UnlockType )
			{
				Notice_Popup popNotice = UIControlManager.Instance.ShowPopupNotice(true);
				if ( popNotice != null )		popNotice.SetDataArtifact( (int)ArtifactTabIndex2.Artifact08 );
				SetArtifactLevel(ArtifactTabIndex2.Artifact08, 0);
			}
		}
		return level;
	}

	/// <summary>
	/// Writes one explore level; indexes outside Explore1 to Explore4 are ignored.
	/// </summary>
	public void SetExploreLevel( int idx, int level )
	{
		switch ( idx )
		{
		case (int)ExploreTabIndex.Explore1:
			m_LvSave.Explore1Lv = level;
			break;
		case (int)ExploreTabIndex.Explore2:
			m_LvSave.Explore2Lv = level;
			break;
		case (int)ExploreTabIndex.Explore3:
			m_LvSave.Explore3Lv = level;
			break;
		case (int)ExploreTabIndex.Explore4:
			m_LvSave.Explore4Lv = level;
			break;
		}
	}

	public int GetExploreLevel( int idx )
	{
		switch ( idx )
		{
		case (int)ExploreTabIndex.Explore1:
			return m_LvSave.Explore1Lv;
		case (int)ExploreTabIndex.Explore2:
			return m_LvSave.Explore2Lv;
		case (int)ExploreTabIndex.Explore3:
			return m_LvSave.Explore3Lv;
		case (int)ExploreTabIndex.Explore4:
			return m_LvSave.Explore4Lv;
		default:
			return 0;
		}
	}

	/// <summary>
	/// Raises the explore level by one and checks the artifact 8 threshold.
	/// </summary>
	public void ExploerLevelup( int index )
	{
		SetExploreLevel( index, GetExploreLevel( index ) + 1 );
		CalcExploreTotalLevel();
	}

	/// < 유물 총 레벨에 따른 하트 보너스 갱신
	public void CalcTotalHeartEffect()
	{
		// Sums the levels of artifacts 1 to 20, leaving out locked ones (-1). The total bonus
		// changes only when the sum exactly equals a 4000-series row's total level; otherwise the
		// previous bonus stays. Tap, seed and quest displays are then refreshed.
		BigInteger total_lv = new BigInteger();
		total_lv = 0;
		for ( int i=1; i<=20; i++ )
		{
			int lv = m_ArtifactData.GetArtifactLv( i );
			if ( lv != -1 )		total_lv += lv;
		}

		for ( int i=0; i<Table.Data_Artifact_Bonus.Count; i++ )
		{
			if ( total_lv == Table.Data_Artifact_Bonus[4000+i].ArtifactTotalLv )
			{
				m_ArtifactData.ArtifactTotalHeartEffect = new BigInteger( Table.Data_Artifact_Bonus[4000+i].ArtifactBonus );
				break;
			}
		}

		RefreshTapHeart();
		RefreshSeed();
		UIControlManager.Instance.RefreshQuestData();
	}

	public int GetArtifactLevel( ArtifactTabIndex2 num )
	{
		return m_ArtifactData.GetArtifactLv( num );
	}

	/// <summary>
	/// Level 0 means unlocked but not yet upgraded: it unlocks the UI entry and marks the red dot.
	/// Every call recounts owned artifacts, which may in turn unlock artifact 13 through this
	/// method.
	/// </summary>
	public int SetArtifactLevel( ArtifactTabIndex2 idx, int level )
	{
		int RE = m_ArtifactData.SetArtifactLv( idx, level );
		if ( level == 0 )					UIControlManager.Instance.UnlockArtifact( (int)idx );
		if ( level == 0 || level == 1 )		UpateArtifactNew();
		UpdateAchieveArtifactCnt();
		return RE;
	}

	/// <summary>
	/// Counts artifacts with level above 0 and unlocks artifact 13 once the count reaches its
	/// threshold; the locked check stops this from repeating.
	/// </summary>
	private void UpdateAchieveArtifactCnt()
	{
		m_Achievement.ArtifactCount = 0;
		for ( int i=0; i<Table.Data_Artifact.Count; i++ )
		{
			if ( GetArtifactLevel( ArtifactTabIndex2.Artifact01+i ) > 0 )
			{	m_Achievement.ArtifactCount++; }
		}

		if ( IsArtifactLocked( ArtifactTabIndex2.Artifact13 ) && m_Achievement.ArtifactCount >= Table.Data_Artifact[(int)ArtifactTabIndex2.Artifact13].UnlockType )
		{
			Notice_Popup popNotice = UIControlManager.Instance.ShowPopupNotice(true);
			if ( popNotice != null )		popNotice.SetDataArtifact( (int)ArtifactTabIndex2.Artifact13 );
			SetArtifactLevel( ArtifactTabIndex2.Artifact13, 0 );
		}
	}

	/// <summary>
	/// Marks every unlocked artifact still at level 0.
	/// </summary>
	public void UpateArtifactNew()
	{
		for ( int i=(int)ArtifactTabIndex2.Artifact01; i<(int)ArtifactTabIndex2.Max; i++ )
		{
			if ( GetArtifactLevel( (ArtifactTabIndex2)i ) == 0 )
			{	UpdatePoint.SetPointReady( MenuIndex.Artifact, i ); }
		}
	}

	/// <summary>
	/// -1 is the locked level value; 0 and above are unlocked.
	/// </summary>
	public bool IsArtifactLocked( ArtifactTabIndex2 idx )
	{
		return m_ArtifactData.GetArtifactLv( idx ) == -1;
	}

	/// <summary>
	/// Lights all eight note keys at once, using the same glow as a played note.
	/// </summary>
	public void NoteFullEffect()
	{
		NoteEffect( "c", false );
		NoteEffect( "d", false );
		NoteEffect( "e", false );
		NoteEffect( "f", false );
		NoteEffect( "g", false );
		NoteEffect( "a", false );
		NoteEffect( "b", false );
		NoteEffect( "z", false );
	}

	/// < 터치 하트 재계산
	public void RefreshTapHeart()
	{
		// Tap yield: starts from TapPerH and adds the increment for each level above 1, and
		// level-up rows matching the level reached scale both in whole-number percent steps. For
		// example, base 1, increment 1 and a 200 row at level 3 give 2, then 3 x 200/100 = 6 with
		// increment 2. Artifact 1, the artifact-total bonus and boosts then apply, and the result
		// goes to Heart.TapHeart.
		int key = (int)OasisTapIndex.Oasis;
		BigInteger tapHeart = new BigInteger();
		int Lv_Tab = GetLevel(key);
		BigInteger Increase = Table.Data_Oasis_Tab[key].HeartIncrease;
		float artifactBonus = 0.0f;
		tapHeart = Table.Data_Oasis_Tab[key].TapPerH;
		for ( int i=0; i<Lv_Tab-1; i++ )
		{
			tapHeart += Increase;
			for ( int j = 0; j < Table.Data_Oasis_Up.Count; ++j )
			{
				if ( i+2 == Table.Data_Oasis_Up[1000+j].OasisLv )
				{
					tapHeart = tapHeart * Table.Data_Oasis_Up[1000+j].Increase/100;
					Increase *= Table.Data_Oasis_Up[1000+j].Increase/100;
				}
			}
		}
		if ( m_ArtifactData.Artifact1Lv > 0 )			{ artifactBonus = m_ArtifactData.Artifact1Effect; }
		if ( artifactBonus != 0 )	{ tapHeart += tapHeart * (int)artifactBonus/100; }
		//유물효과 적용
		if ( m_ArtifactData.ArtifactTotalHeartEffect > 0)
		{
			tapHeart += tapHeart * m_ArtifactData.ArtifactTotalHeartEffect / 100;
		}
		//오아시스 Level Up 이벤트 적용
		if ( IS_HEART_BOOST )
		{
			tapHeart = tapHeart * Public_Argument.GET.BOOSTER_SEED_RATE * Public_Argument.GET.EVENT_VALUE;
		}
		if ( pkgBooster == true )   tapHeart *= Public_Argument.GET.BOOSTER_SEED_RATE_P;

		Heart.TapHeart = tapHeart;
	}
	/// < 씨앗 획득량 재계산
	public void RefreshSeed()
	{
		// Seed yield follows the same pattern as RefreshTapHeart, using SecPerH, the 1100-series
		// seed rows, artifact 4 and the heart boost rates, and writes Heart.SeedValue.
		int key = (int)OasisTapIndex.Seed;
		BigInteger secHeart = new BigInteger();
		BigInteger Increase = Table.Data_Oasis_Tab[key].HeartIncrease;
		int Lv_Seed = GetLevel(key);
		secHeart = Table.Data_Oasis_Tab[key].SecPerH;
		for ( int i=0; i<Lv_Seed-1; i++ )
		{
			secHeart += Increase;
			for ( int j = 0; j < Table.Data_Seed_Up.Count; ++j )
			{
				if ( i+2 == Table.Data_Seed_Up[1100+j].SeedLv )
				{
					secHeart = secHeart * Table.Data_Seed_Up[1100+j].Increase/100;
					Increase *= Table.Data_Seed_Up[1100+j].Increase/100;
				}
			}
		}
		
		//유물효과
		if ( m_ArtifactData.Artifact4Lv > 0 )		{ secHeart += secHeart * (int)m_ArtifactData.Artifact4Effect / 100; }
		//유물 보유 효과 적용
		if ( m_ArtifactData.ArtifactTotalHeartEffect > 0)
		{
			secHeart += secHeart * m_ArtifactData.ArtifactTotalHeartEffect / 100;
		}
		//오아시스 Level Up 이벤트 적용
		if ( IS_HEART_BOOST )
		{
			secHeart = secHeart * Public_Argument.GET.BOOSTER_HEART_RATE * Public_Argument.GET.EVENT_VALUE;
		}
		if ( pkgBooster == true )   secHeart *= Public_Argument.GET.BOOSTER_HEART_RATE_P;

		Heart.SeedValue = secHeart;
	}

	/// <summary>
	/// Gem rebirth only counts the reset and saves the reset data; progress is not reset here.
	/// </summary>
	public void ResetGem()
	{
		m_resetData.reset_count++;
		m_resetData.gem_count++;
		SaveData.saveResetData( string.Empty );
	}
	/// <summary>
	/// Free rebirth: counts it, resets progress with ResetData, saves the reset data, starts the
	/// rebirth cooldown and saves the game at once.
	/// </summary>
	public void ResetFree()
	{
		m_Achievement.ResetCount++;
		m_resetData.reset_count++;
		m_resetData.free_count++;
		ResetData();
		SaveData.saveResetData( string.Empty );	//billing 계정 이전보호 자료 저장

		RESET_REMAIN_SEC = Public_Argument.GET.OASIS_RESET_S;
		SetResetTime();

		GameSave( true );
	}

	/// < 경과 시간 동안 자동 퀘스트로 얻는 하트
	private BigInteger CalcElapsedHeart( long sec )
	{
		// Adds each auto quest's per-second yield times sec; artifact 20's percent is applied to
		// the running total after each auto quest is added.
		BigInteger _total = 0;
		for ( int i=(int)QuestTabIndex.Quest1; i < (int)QuestTabIndex.Max; i++ )
		{
			if ( GetAuto(i) )
			{
				_total += GetQuestHeartPerSec(i) * sec;
				if ( m_ArtifactData.Artifact20Lv > 0 )
				{	_total = _total + ( _total * (int)m_ArtifactData.Artifact20Effect / 100 );	}
			}
		}
		return _total;
	}
#endregion Function

#region Payment
	/// < 결제 상품 목록
	private void SettingPaymentItem()
	{
		// Fills each gem shop product once; the ContainsKey checks keep repeated StartGames from
		// adding the same key twice, which Dictionary.Add would reject with an exception.
		if ( !dicPaymentItem.ContainsKey( (int)GemShopTabIndex.Gem100 ) )
		{
			stPaymentItem item = new stPaymentItem();
			item.amount = 3;
			item.itemname = "100宝石";
			item.itemid = "myoasis.100gem";
			dicPaymentItem.Add( (int)GemShopTabIndex.Gem100, item );
		}
		if ( !dicPaymentItem.ContainsKey( (int)GemShopTabIndex.Gem600 ) )
		{
			stPaymentItem item = new stPaymentItem();
			item.amount = 15;
			item.itemname = "600宝石";
			item.itemid = "myoasis.600gem";
			dicPaymentItem.Add( (int)GemShopTabIndex.Gem600, item );
		}
		if ( !dicPaymentItem.ContainsKey( (int)GemShopTabIndex.Gem1300 ) )
		{
			stPaymentItem item = new stPaymentItem();
			item.amount = 34;
			item.itemname = "1300宝石";
			item.itemid = "myoasis.1300gem";
			dicPaymentItem.Add( (int)GemShopTabIndex.Gem1300, item );
		}
		if ( !dicPaymentItem.ContainsKey( (int)GemShopTabIndex.Gem3500 ) )
		{
			stPaymentItem item = new stPaymentItem();
			item.amount = 64;
			item.itemname = "2800宝石";
			item.itemid = "myoasis.2800gem";
			dicPaymentItem.Add( (int)GemShopTabIndex.Gem3500, item );
		}
		if ( !dicPaymentItem.ContainsKey( (int)GemShopTabIndex.Gem7500 ) )
		{
			stPaymentItem item = new stPaymentItem();
			item.amount = 164;
			item.itemname = "7500宝石";
			item.itemid = "myoasis.7500gem";
			dicPaymentItem.Add( (int)GemShopTabIndex.Gem7500, item );
		}
		if ( !dicPaymentItem.ContainsKey( (int)GemShopTabIndex.Gem20000 ) )
		{
			stPaymentItem item = new stPaymentItem();
			item.amount = 324;
			item.itemname = "20000宝石";
			item.itemid = "myoasis.20000gem";
			dicPaymentItem.Add( (int)GemShopTabIndex.Gem20000, item );
		}
		if ( !dicPaymentItem.ContainsKey( (int)GemShopTabIndex.GemPkg ) )
		{
			stPaymentItem item = new stPaymentItem();
			item.amount = 3;
			item.itemname = "小礼物（仅限1次）";
			item.itemid = "myoasis.gempkg";
			dicPaymentItem.Add( (int)GemShopTabIndex.GemPkg, item );
		}
		if ( !dicPaymentItem.ContainsKey( (int)GemShopTabIndex.PiecePkg ) )
		{
			stPaymentItem item = new stPaymentItem();
			item.amount = 49;
			item.itemname = "记忆碎片礼包（仅限1次）";
			item.itemid = "myoasis.piecepkg";
			dicPaymentItem.Add( (int)GemShopTabIndex.PiecePkg, item );
		}
		if ( !dicPaymentItem.ContainsKey( (int)GemShopTabIndex.HeartPkg ) )
		{
			stPaymentItem item = new stPaymentItem();
			item.amount = 116;
			item.itemname = "爱心礼包（仅限1次）";
			item.itemid = "myoasis.heartpkg";
			dicPaymentItem.Add( (int)GemShopTabIndex.HeartPkg, item );
		}
		if ( !dicPaymentItem.ContainsKey( (int)GemShopTabIndex.BuyAdsOff ) )
		{
			stPaymentItem item = new stPaymentItem();
			item.amount = 6;
			item.itemname = "去除对话框广告";
			item.itemid = "myoasis.removeads";
			dicPaymentItem.Add( (int)GemShopTabIndex.BuyAdsOff, item );
		}
	}

	/// < SDK 초기화 및 설정
	private void SettingOneWaySDK()
	{
		// Initialises the ad SDK and subscribes its events: ready marks the placement ready, a
		// completed or skipped finish pays the reward, and any other finish or an error only
		// allows the next ad. int.Parse throws on a placement name that is not a number.
		OneWaySDK.init ( "ONEWAY_PUBLISH_ID", "ONEWAY_TOKEN", false );
		OneWaySDK.onOneWaySDKReadyEvent += (string placement) => { ReadyAdsSetting( int.Parse(placement), true ); };
		OneWaySDK.onOneWaySDKDidStartEvent += (string placement) => { };
		// The finish handler sets typeVideo from the reported placement, so the reward follows the
		// ad that actually played.
		OneWaySDK.onOneWaySDKDidFinishEvent += (string placement, string state) => { if ( state == "COMPLETED" || state == "SKIPPED" ) { typeVideo = int.Parse(placement); VideoFinish(); } else { isAdplaying = false; } };
		OneWaySDK.onOneWaySDKDidErrorEvent += (string err, string msg) => { isAdplaying = false; };
		
		SettingNativePlugin();
	}

	/// < 네이티브 SDK 초기화 및 설정
	private void SettingNativePlugin()
	{
		// Caches the Android player class and its current activity for the native payment call.
		if ( m_UnityPlayer == null ){m_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); }
		if ( m_UnityPlayer != null ) { m_UnityActivity = m_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"); }
	}

	/// <summary>
	/// Adds the placement on first report and overwrites its flag afterwards.
	/// </summary>
	public void ReadyAdsSetting( int idx, bool ready = true )
	{
		if ( !m_dicReadyAds.ContainsKey( idx ) )	m_dicReadyAds.Add( idx, ready );
		else										m_dicReadyAds[idx] = ready;
	}

	/// <summary>
	/// Placements never reported ready count as not ready.
	/// </summary>
	public bool CheckReadyAd( int idx )
	{
		if ( !m_dicReadyAds.ContainsKey( idx ) ) return false;
		return m_dicReadyAds[idx];
	}

	/// < 보석 구입
	public void BuyPaymentItem( GemShopTabIndex item )
	{
		// Unknown products are ignored. The activity is looked up again if missing, then the
		// native method is called with the amount, currency code, name, product id and device id.
		int KEY = (int)item;
		if ( !dicPaymentItem.ContainsKey( KEY ) ) return;

		if ( m_UnityActivity == null ) { SettingNativePlugin(); }
		if ( m_UnityActivity != null )
		{
			stPaymentItem pitem = dicPaymentItem[KEY];
			m_UnityActivity.Call( "callStartPayment", pitem.amount, "CNY", pitem.itemname, pitem.itemid, SystemInfo.deviceUniqueIdentifier );
		}
	}
#endregion Payment

	/// <summary>
	/// Replaces the capture popup with the save confirmation popup.
	/// </summary>
	public void CaptureScreenEnd()
	{
		UIControlManager.Instance.ShowChild("Popup_Capture", false, false);
		UIControlManager.Instance.ShowChild("Popup_CaptureSave", true, false);
	}

	/// <summary>
	/// Result of one CheckOasisLv pass: groups to reveal in place, or a scene name in CHANGE that
	/// replaces them.
	/// </summary>
	public class UpdateInfo
	{
		public List<string> groups = new List<string>();
		private string _change = string.Empty;
		public string CHANGE
		{
			get { return _change; }
			// Setting a different scene name drops the collected groups, because the new scene
			// already contains them.
			set {	if (_change != value)		groups.Clear();
					_change = value;
			}
		}
	}

	/// <summary>
	/// Registry entry linking a Text to its text number and format arguments so ReWrite can rebuild
	/// it in the current language.
	/// </summary>
	private class sText
	{
		public int instanceID;
		public int number;
		public Text obj;
		public object[] args;
		public sText( int _instanceID, int _number, Text _obj )
		{
			instanceID = _instanceID;
			number = _number;
			obj = _obj;
		}
		
		/// <summary>
		/// Skips destroyed texts and number 0. Format arguments of type sConv are converted on each
		/// rewrite so they follow the language, and literal backslash-n sequences become line
		/// breaks. The language font is set when it differs, and an empty result leaves the text
		/// unchanged.
		/// </summary>
		public void ReWrite()
		{
			if ( obj == null ) return;
			if ( number == 0 ) 	return;
			string text = string.Empty;
			if ( args!= null && args.Length > 0 )
			{
				object[] _args = new object[args.Length];
				for( int j=0; j<args.Length; j++ )
				{
					if ( args[j].GetType() == typeof(sConv) ) { _args[j] = ((sConv)args[j]).GetText(); }
					else { _args[j] = args[j]; }
				}
				text = string.Format( EditText.Text(number), _args );
			}else{
				text = EditText.Text(number);
			}
			if ( obj.font != LanguageSetting.GetFont() ) { obj.font = LanguageSetting.GetFont(); }
			if ( !string.IsNullOrEmpty(text) )	{ obj.SetText(text.Replace("\\n", "\n") );	}
		}
	}

	/// <summary>
	/// Time-of-day state stored by ChangeDaytime and passed to SuperManager.CheckDaytime when the
	/// game starts.
	/// </summary>
	public enum Daytime
	{
		day = 0,
		night = 1,
		dawn = 2,
	}
}
