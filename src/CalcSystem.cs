/*
 * Keeps a singleton that lives across scene loads and owns the player's currency counters, a timed
 * seed run that pays hearts in ticks, explore reward math and screen-tap handling. The currency
 * properties write through to Heart's static fields, raise negatives to zero and refresh their UI,
 * and gem and piece writes also save the game. ClickSeedbtn turns the stored seeds into a run with
 * an end time and a seed count, saved with ES2. Update then pays SEED_HEART for each elapsed tick
 * through CheckCalcType until SEED_RATE reaches zero. CheckCalcType is the shared entry for heart
 * income: it adds money, counts tap achievements and feeds the active explore's progress.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;
using System.Collections;
using System.Collections.Generic;
using ScottGarland;

public class CalcSystem : MonoBehaviour {
	
	static CalcSystem instance = null;
	private Touch tempTouch;
	/// <summary>
	/// False until Update has loaded the seed state; LoadData sets it back to false so the state is
	/// loaded again on the next frame where GameScene is loading.
	/// </summary>
	bool loaded = false;
	
	#region Seed
	/// <summary>
	/// Number of seeds in the current run, with 0 meaning no run; seed_end is when the run ends,
	/// seed_pre is the time up to which ticks are paid, and pre_save_time is the whole second of
	/// Time.time when seed_pre was last saved.
	/// </summary>
	int seed_gain = 0;
	int pre_save_time = 0;
	DateTime seed_end = DateTime.MinValue;
	DateTime seed_pre = DateTime.MinValue;
	/// <summary>
	/// Gives the share of the run still left, as remaining seconds over the whole run length. For
	/// example, 3 seeds at 10 seconds each make a 30 second run, so 12 seconds left gives 0.4. When
	/// the run has ended, the getter also clears seed_end, and Update relies on that.
	/// </summary>
	public float SEED_RATE {
		get{
			if(seed_gain == 0 || seed_end <= CWebManager.Instance.CLIENT_T){
				seed_end = DateTime.MinValue;
				return 0f;
			}
			return (float)((seed_end - CWebManager.Instance.CLIENT_T).TotalSeconds/(seed_gain * Public_Argument.GET.SEED_P_COOL_S));	
		}
	}
	#endregion

	public static CalcSystem Instance{
		get{
			return instance;
		}
	}

	#region Save
	public int SAVE_SEED { get{ return Heart.saveSeedCnt; }
		set{ 
			// Keeps the count between 0 and SEED_MAX, so an AddSeed past the cap is cut to the
			// cap.
			if(value < 0) Heart.saveSeedCnt = 0;
			else if(value > Public_Argument.GET.SEED_MAX) Heart.saveSeedCnt = Public_Argument.GET.SEED_MAX;
			else Heart.saveSeedCnt = value;
			ShowSeed();
		}
	}
	/// <summary>
	/// Length in seconds of a run that would start with the seeds held now.
	/// </summary>
	public int SAVE_SEED_COOL { get{ return SAVE_SEED * Public_Argument.GET.SEED_P_COOL_S; }}

	public BigInteger SAVE_HEART { get{ return Heart.saveHeart; }
		set{
			Heart.saveHeart = value;
			if(Heart.saveHeart < 0) Heart.saveHeart = 0;
			ShowMoney();
		} 
	}
	public string SAVE_HEART_STR { get{ return Public_Argument.GET.GetBigIntStr(SAVE_HEART, false); } }

	/// <summary>
	/// Every write saves the game and its backup, so each AddGem call triggers two saves.
	/// </summary>
	public BigInteger SAVE_GEM {
		get{ return Heart.saveGems; }
		set{
			Heart.saveGems = value;	
			if(Heart.saveGems < 0) Heart.saveGems = 0;
			ShowGem();
			GameScene.Instance.GameSave(false);
			GameScene.Instance.GameSaveBackup(false);
		}
	}
	public BigInteger SAVE_PIECE {
		get{ return Heart.savePiece; }
		set{
			Heart.savePiece = value;	
			if(Heart.savePiece < 0) Heart.savePiece = 0;
			ShowPiece();
			GameScene.Instance.GameSave(false);
			GameScene.Instance.GameSaveBackup(false);
			UIControlManager.Instance.CheckBtnInteractable();
		}
	}

	#endregion

	/// <summary>
	/// The latest Awake becomes the instance.
	/// </summary>
	void Awake () {
		instance = this;
		DontDestroyOnLoad(this);

		g_Tick = 0;
	}

	/// <summary>
	/// Clears the run in memory only; the saved ES2 values stay until the next save.
	/// </summary>
	public void InitSeed(){
		seed_end = DateTime.MinValue;
		seed_pre = DateTime.MinValue;
		seed_gain = 0;
		pre_save_time = 0;
	}

	public ExploreData[] m_ExploreSave;

	/// <summary>
	/// An index out of range gives null here, and false or 0 from the checks below.
	/// </summary>
	public ExploreData GetExploreData(int idx){
		if(idx < 0 || m_ExploreSave.Length <= idx) return null;
		return m_ExploreSave[idx];
	}
	public bool IsExploreComplete(int idx){
		if(idx < 0 || m_ExploreSave.Length <= idx) return false;
		return m_ExploreSave[idx].IsExploreComplete();
	}
	public bool IsRewardAble(int idx){
		if(idx < 0 || m_ExploreSave.Length <= idx) return false;
		return m_ExploreSave[idx].IsRewardAble();
	}
	public int GetExplorePer(int idx){
		if(idx < 0 || m_ExploreSave.Length <= idx) return 0;
		return m_ExploreSave[idx].GetExplorePer();
	}
	/// <summary>
	/// Pays an explore slot's reward and returns its percent as read before SetRewarded. Hearts are
	/// half the goal when the gain since PreValue passes the goal, otherwise half of Exvalue. With
	/// Goal 100 and PreValue 20, Exvalue 150 gives a gain of 130 and so 50 hearts, while Exvalue 80
	/// gives 40 hearts. Table rows are the slot index offset by Explore1.
	/// </summary>
	public int DoExploreReward(int index, ref BigInteger heart, ref BigInteger piece){
		var data = GetExploreData(index);
		if(data == null) return 0;
		if(data.Exvalue == data.PreValue){
			heart = 0;
			piece = 0;
		}
		else{
			BigInteger gain = data.Exvalue - data.PreValue;
			heart = gain > data.Goal ? data.Goal / 2 : data.Exvalue / 2;
			piece = Table.Data_Explore[index + (int)ExploreTabIndex.Explore1].RewardGem;
		}

		if( GameScene.Instance.m_ArtifactData.Artifact10Lv > 0 ){
			heart = heart + heart * ((int)GameScene.Instance.m_ArtifactData.Artifact10Effect)/100;
			piece = piece + piece * ((int)GameScene.Instance.m_ArtifactData.Artifact10Effect)/100;
		}
		// Random.Range with ints leaves out its maximum, so the roll is 0 to 99 and this passes on
		// 11 of the 100 values.
		if( GameScene.Instance.m_ArtifactData.Artifact12Lv > 0 && UnityEngine.Random.Range(0,100) <= 10 ){
			piece = piece + (int)GameScene.Instance.m_ArtifactData.Artifact12Effect;
		}

		// Sends the hearts as bonus hearts, so they can also count toward the active explore's
		// progress.
		CheckCalcType((int)eCASH.TYPE_BONUSHEART, heart);
		AddPiece(piece);
		int result = data.GetExplorePer();
		bool complete = IsExploreComplete(index);
		data.SetRewarded();
		// A completed explore levels up; otherwise the slot waits for the table's cooldown.
		if(complete){
			GameScene.Instance.ExploerLevelup(index + (int)ExploreTabIndex.Explore1);
		} else {
			data.CoolTime = CWebManager.Instance.CLIENT_T.AddSeconds(Table.Data_Explore[index + (int)ExploreTabIndex.Explore1].CoolTime);
		}

		UpdatePoint.SetPointNone(MenuIndex.Explore, index + (int)ExploreTabIndex.Explore1);

		return result;
	}

	/// <summary>
	/// Here index is the table row itself. The goal compounds by HeartIncrease percent once per
	/// level above 1, truncating each step: InitValue 1000 at 10 percent and level 3 gives 1100 and
	/// then 1210. Artifact 11 then takes its effect percent off.
	/// </summary>
	public BigInteger GetExploreGoal(int index){
		int lev = GameScene.Instance.GetLevel(index);
		BigInteger goal = new BigInteger(Table.Data_Explore[index].InitValue);
		for(int i = 0; i<lev-1;++i)
			goal += goal * Table.Data_Explore[index].HeartIncrease / 100;

		if( GameScene.Instance.m_ArtifactData.Artifact11Lv > 0 )
			goal = goal - goal * ((int)GameScene.Instance.m_ArtifactData.Artifact11Effect)/100;

		return goal;
	}
	void SaveSeedPreTime () {
		ES2.Save(seed_pre, ES2EX.GetTag("SeedUpdate"));
	}
	void SaveSeedTime () {
		ES2.Save(seed_end, ES2EX.GetTag("SeedEnd"));
		ES2.Save(seed_gain, ES2EX.GetTag("SeedGain"));
	}

	/// <summary>
	/// The SeedEnd callback uses seed_gain, which is why SeedGain is loaded before it.
	/// </summary>
	public void LoadSeedTime(){
		ES2EX.CheckNLoad(ES2EX.GetTag("SeedUpdate"), (DateTime d)=>{
			seed_pre = d;
		});
		ES2EX.CheckNLoad(ES2EX.GetTag("SeedGain"), (int d)=>{
			seed_gain = d;
		});
		ES2EX.CheckNLoad(ES2EX.GetTag("SeedEnd"), (DateTime d)=>{
			seed_end = d;
			var _coolTm = (double)(seed_gain * Public_Argument.GET.SEED_P_COOL_S);
			// A saved end time further ahead than the whole run of the saved seeds is cut back
			// to that length, and the tick clock restarts from now.
			if(seed_end > CWebManager.Instance.CLIENT_T.AddSeconds(_coolTm)){
				seed_end = CWebManager.Instance.CLIENT_T.AddSeconds(_coolTm);
				seed_pre = CWebManager.Instance.CLIENT_T;
			}
		});
	}

	public void LoadData () {
		loaded = false;
	}

	IEnumerator SeedCoroutine;

	/// <summary>
	/// Does nothing until GameScene is loading; after that, it loads the seed state once.
	/// </summary>
	void Update () {
		if(!GameScene.Instance.isLoading) return;
		if(!loaded){
			LoadSeedTime();
			UIControlManager.Instance.SetSeedGauge(0);
			loaded = true;
		}

		if(seed_end != DateTime.MinValue){
			// The end time is copied before SEED_RATE can clear seed_end, so the last ticks up to
			// the real end are still paid.
			var end = seed_end;
			var rate = SEED_RATE;
			if(rate <= 0){
				StopSeed();
			}
			else{
				UIControlManager.Instance.SetSeedGauge(rate);
			}
			// Remainder past the last whole tick is kept by moving seed_pre on by the ticks paid only.
			// Example: tick 5, 12 seconds elapsed gives cnt 2, pays two ticks, and seed_pre becomes now
			// minus 2 seconds. Time past the run's end is not paid; a tick that ends exactly at the
			// end is, in the frame that clears the run.
			var tmpSec = ((end < CWebManager.Instance.CLIENT_T ? end : CWebManager.Instance.CLIENT_T) -seed_pre).TotalSeconds; 
			if((float)tmpSec >= Public_Argument.GET.SEED_GAIN_TICK){
				var cnt = (int)(tmpSec/Public_Argument.GET.SEED_GAIN_TICK);
				CheckCalcType((int)eCASH.TYPE_SEEDTIME_RECOVERY, SEED_HEART*cnt);
				seed_pre = seed_pre.AddSeconds(cnt * Public_Argument.GET.SEED_GAIN_TICK);

				// Saves seed_pre at most once per whole second of Time.time, but always in the
				// frame that clears the run.
				if(pre_save_time != (int)Time.time || seed_end == DateTime.MinValue) {
					pre_save_time = (int)Time.time;
					SaveSeedPreTime();
				}
			}
		}
		// g_Tick counts seconds since the last accepted tap. Above 10 it is set to 0.05, which
		// stays over the 0.04 gap so the next tap is still accepted.
		g_Tick += Time.deltaTime;
		if(g_Tick > 10)	g_Tick = 0.05f;	
		// Only the first touch that is not over UI and has just begun is looked at. It is accepted
		// only if more than 0.04 seconds have passed, and Input.mousePosition is what gets passed
		// on.
		if(Input.touchCount > 0){
			for(int i=0; i<Input.touchCount; i++){
				if(EventSystem.current == null) return;
				if(!EventSystem.current.IsPointerOverGameObject(i)){
					tempTouch = Input.GetTouch(i);
					if(tempTouch.phase == TouchPhase.Began){
						if(g_Tick > 0.04f){
							g_Tick = 0;
							if(GameScene.Instance!= null){
								GameScene.Instance.TouchScreen(Input.mousePosition);
							}
						}
						break;
					}
				}
			}
		}
	}
	
	void ClosePopup(){

	}

	#region Money
	/// <summary>
	/// These helpers go through the clamping setters, so each one refreshes the UI, and gem and
	/// piece also save.
	/// </summary>
	public void AddMoney (BigInteger value) {
		SAVE_HEART += value;
	}
	public void AddSeed (int seed) {
		SAVE_SEED += seed;
	}
	public void AddGem (BigInteger gem) {
		SAVE_GEM += gem;
	}
	public void ShowGem () {
		UIControlManager.Instance.UpdateGem();
	}
	public void AddPiece (BigInteger piece) {
		SAVE_PIECE += piece;
	}
	public void ShowPiece () {
		UIControlManager.Instance.UpdatePiece();
	}
	public void ShowMoney () {
		UIControlManager.Instance.UpdateMainMoney();
	}

	/// <summary>
	/// Rolls from 0 to SEED_RAND_MAX minus 1 and wins a seed when the roll is at or under per.
	/// Artifact 6 scales its percent to that range: a max of 1000 and an effect of 5 add 50. The
	/// seed counter for unlocking artifact 5 goes back to 0 once that artifact is unlocked.
	/// </summary>
	public void GetSeed(){
		if(SAVE_SEED >= Public_Argument.GET.SEED_MAX) return;
		var val = UnityEngine.Random.Range(0, Public_Argument.GET.SEED_RAND_MAX);
		var per = Public_Argument.GET.SEED_RAND;

		if( GameScene.Instance.m_ArtifactData.Artifact6Lv > 0 )
			per += (int)(GameScene.Instance.m_ArtifactData.Artifact6Effect * (Public_Argument.GET.SEED_RAND_MAX/100));

		if(val <= per)
		{
			SAVE_SEED += Public_Argument.GET.SEED_GAIN;
			GameScene.Instance.m_Achievement.TotalSeedCount++;
			if(GameScene.Instance.IsArtifactLocked(ArtifactTabIndex2.Artifact05)){
				if(GameScene.Instance.m_Achievement.TotalSeedCount >= Table.Data_Artifact[OBJECT_DEFINE.ARTIFACT5_INDEX].UnlockType){
					var pop = UIControlManager.Instance.ShowPopupNotice();
					if(pop != null) pop.SetDataArtifact(OBJECT_DEFINE.ARTIFACT5_INDEX);

					GameScene.Instance.SetArtifactLevel(ArtifactTabIndex2.Artifact05, 0);
				}
				else if(PanelMenu.CUR_TAB == MenuIndex.Artifact)
					UIControlManager.Instance.UnlockArtifact(OBJECT_DEFINE.ARTIFACT5_INDEX);
			}else{
				GameScene.Instance.m_Achievement.TotalSeedCount = 0;
			}
		}
	}
	public void ShowSeed () {
		UIControlManager.Instance.UpdateSeed(SEED_RATE);
	}
	
	/// <summary>
	/// Highest seed-use achievement id unlocked in this session; it is kept in memory only.
	/// </summary>
	int clickSeedAch = 0;

	public void ClickSeedbtn(){
		if(SAVE_SEED == 0) return;

		UIControlManager.Instance.UpdateActiveTutorial (false, ActTutoMgr.eTRIGGER.SEED_USING);

		GameScene.Instance.m_Achievement.UsingSeedCount++;
		// Unlocks each id from 710 to 714 whose threshold has been reached and that is above the
		// last recorded id.
		for(int i = 710; i <=714; ++i)
		{
			if(clickSeedAch < i &&
				(GameScene.Instance.m_Achievement.UsingSeedCount >= Table.Data_Achieve[i].Value))
			{
				GameServiceManager.Instance.UnlockAchievement(i);
				clickSeedAch = i;
			}
		}

		if(GameScene.Instance.IsArtifactLocked(ArtifactTabIndex2.Artifact04)){
			if(GameScene.Instance.m_Achievement.UsingSeedCount >= Table.Data_Artifact[OBJECT_DEFINE.ARTIFACT4_INDEX].UnlockType){
				var pop = UIControlManager.Instance.ShowPopupNotice();
				if(pop != null) pop.SetDataArtifact(OBJECT_DEFINE.ARTIFACT4_INDEX);
				
				GameScene.Instance.SetArtifactLevel(ArtifactTabIndex2.Artifact04, 0);
			}
			else if(PanelMenu.CUR_TAB == MenuIndex.Artifact)
				UIControlManager.Instance.UnlockArtifact(OBJECT_DEFINE.ARTIFACT4_INDEX);
		}

		SoundManager.PlayEffect("skill1");

		StartSeed();
	}

	/// <summary>
	/// Starts a new run that replaces any current one. The run length and seed_gain are taken from
	/// the seed count before it is spent, and seed_pre starts at now so ticks are counted from the
	/// start.
	/// </summary>
	void StartSeed () {
		Util.CheckAction(SuperManager.ins, ()=>
			{
				SuperManager.ins.DandelionOn();
			}
		);
		var coolTime = SAVE_SEED_COOL;
		var hastePer = 0;
		seed_pre = CWebManager.Instance.CLIENT_T.AddSeconds(0);
		seed_end = CWebManager.Instance.CLIENT_T.AddSeconds(coolTime);
		seed_gain = SAVE_SEED;
		SaveSeedPreTime();
		SaveSeedTime();

		if( GameScene.Instance.m_ArtifactData.Artifact7Lv > 0 )
			hastePer = (int)GameScene.Instance.m_ArtifactData.Artifact7Effect;

		// Without artifact 7 all seeds are spent; with it, a roll under the effect percent keeps
		// half and otherwise all are spent.
		if(hastePer == 0 || hastePer <= UnityEngine.Random.Range(0, 100))
			SAVE_SEED = 0;
		else
			SAVE_SEED = SAVE_SEED/2;
	}
	/// <summary>
	/// Only clears the seed count. seed_end was already cleared by SEED_RATE when Update calls
	/// this, and the gauge drops to empty.
	/// </summary>
	public void StopSeed(){
		seed_gain = 0;
		SaveSeedTime();
		Util.CheckAction(SuperManager.ins, ()=>
			{
				SuperManager.ins.DandelionOff();
			}
		);
		UIControlManager.Instance.SetSeedGauge(0);
	}

	#endregion
	
	/// <summary>
	/// Rain and wind add RainValue or WindValue percent to tap and seed hearts while their flags
	/// are set.
	/// </summary>
	[HideInInspector] public bool isUsingRain = false;
	[HideInInspector] public bool isUsingWind = false;
	[HideInInspector] public int RainValue = 0;
	[HideInInspector] public int WindValue = 0;
	
	/// <summary>
	/// Adds value as hearts for the given income type. A tap also counts toward achievements 705 to
	/// 709 and toward unlocking artifact 2. If the table has no artifact 2 row, the method returns
	/// before adding anything. bSkip leaves out GameScene.GetHearts. The active explore's progress
	/// grows only for the types its option accepts.
	/// </summary>
	public void CheckCalcType (int type, BigInteger value, bool bSkip = false) {
		if(type == (int)eCASH.TYPE_TAP)
		{
			GameScene.Instance.m_Achievement.TapCount++;
			for(int i = 705; i <= 709; ++i)
			{
				if(tapAchievement < i 
					&& Table.Data_Achieve.ContainsKey(i)
					&& GameScene.Instance.m_Achievement.TapCount >= Table.Data_Achieve[i].Value)
				{
					GameServiceManager.Instance.UnlockAchievement(i);
					tapAchievement = i;
				}
			}

			if(GameScene.Instance.IsArtifactLocked(ArtifactTabIndex2.Artifact02)){
				int index = OBJECT_DEFINE.ARTIFACT2_INDEX;
				if(!Table.Data_Artifact.ContainsKey(index)) return;
				if(GameScene.Instance.m_Achievement.TapCount >= Table.Data_Artifact[index].UnlockType){
					var pop = UIControlManager.Instance.ShowPopupNotice();
					if(pop != null) pop.SetDataArtifact(index);
					
					GameScene.Instance.SetArtifactLevel(ArtifactTabIndex2.Artifact02, 0);
				}
				else if(PanelMenu.CUR_TAB == MenuIndex.Artifact && UIControlManager.Instance != null)
					UIControlManager.Instance.UnlockArtifact(OBJECT_DEFINE.ARTIFACT2_INDEX);
			}
		}

		AddMoney(value);
		if( !bSkip)
			GameScene.Instance.GetHearts(value);

		if(ExpProgress.ON){
			int exIdx = ExpProgress.INDEX_ZERO;
			if(exIdx >= 0){
				int option = ExpProgress.OPTION;
				bool cal = false;
				if(option == ExpProgress.TYPE_RECORD_TAPSKILL_15 && type == (int)eCASH.TYPE_SKILL){
					cal = true;
				}
				else if(option == ExpProgress.TYPE_RECORD_SEED_HEART_15){
					cal = true;
				}
				else if(option == ExpProgress.TYPE_RECORD_TIME_HEART_15 && type != (int)eCASH.TYPE_SKILL){
					cal = true;
				}
				else if(option == ExpProgress.TYPE_BUFF_HEART_15){
					if(type == (int)eCASH.TYPE_TAP || type == (int)eCASH.TYPE_BONUSHEART)
					{
						cal = true;
					}
				}
				if(cal){
					m_ExploreSave[exIdx].Exvalue += value;
					UIControlManager.Instance.CheckExploreSlider(false);
				}
			}
		}
		UIControlManager.Instance.UpdateActiveTutorial(false, ActTutoMgr.eTRIGGER.None);
	}

	/// <summary>
	/// With TapHeart 200 and RainValue 25, a tap is worth 200 + 50 = 250 while rain is on.
	/// </summary>
	public BigInteger TAP_HEART { 
		get { 
			return isUsingRain ? 
				(Heart.TapHeart + Heart.TapHeart*RainValue/100) :
				Heart.TapHeart;
		} 
	}
	/// <summary>
	/// Hearts paid per seed tick, raised by WindValue percent while wind is on.
	/// </summary>
	public BigInteger SEED_HEART { 
		get { 
			return isUsingWind ? 
				(Heart.SeedValue + Heart.SeedValue*WindValue/100) :
				Heart.SeedValue;
		} 
	}
	[HideInInspector] public float g_Tick;

	/// <summary>
	/// Highest tap achievement id unlocked in this session; it works like clickSeedAch.
	/// </summary>
	int tapAchievement = 0;
}
