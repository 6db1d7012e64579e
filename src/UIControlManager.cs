/*
 * Acts as the single scene-wide UI controller. It finds panels under its own transform by path,
 * caches them, and opens or closes popups by name. When a popup or static panel is missing, it
 * loads the prefab and attaches it under the matching root. While GameScene reports loading, the
 * per-frame update runs a one-shot callback and then, once per whole second, checks the
 * exploration timer, the exploration cooldowns and the heart-boost end time, refreshing the menu
 * when needed. Exploration runs as a sequence of calls that share ExpProgress and the slider
 * fields: StartExploer, then HideExploer with CheckExploreSlider, then EndExploer, then
 * RewardExploer. The cached PanelMenu receives most tab and data refreshes, and each call is
 * skipped while that menu is absent.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;
using ScottGarland;
/// <summary>
/// Setup, reset and per-frame work live in overrides of Updater's Custom* hooks rather than in
/// Unity's own message methods.
/// </summary>
public class UIControlManager : Updater {

    // ----------------------------------------------------
    // UI. 탐험.
    protected Transform explore_Slider_Set;
    protected Text explore_TimeInfo;
    protected Text explore_Goal_End;
    protected Text explore_Goal_Start;
    protected Slider explore_Slider;
    // ----------------------------------------------------

    // ----------------------------------------------------
    // UI. 대화창.
    public GameObject obj_Note;
    public GameObject obj_Dialog;
    public GameObject obj_Cover;
    /// <summary>
    /// Toggled only through ShowPurchaseCover and ClosePurchaseCover, and both return early while
    /// it is unassigned.
    /// </summary>
    public GameObject obj_Puchase_Cover;

    public void ShowPurchaseCover() {
        if (obj_Puchase_Cover == null) {
            return;
        }

        obj_Puchase_Cover.gameObject.SetActive(true);
    }

    public void ClosePurchaseCover() {
        if (obj_Puchase_Cover == null) {
            return;
        }

        // Drops any pending Invoke of this same method by name, so a scheduled close does not fire
        // again after the cover is already hidden.
        CancelInvoke("ClosePurchaseCover");
        obj_Puchase_Cover.gameObject.SetActive(false);
    }
    // ----------------------------------------------------

    [HideInInspector]
    public bool g_IsExploreCoolTimeOver = false;
    /// <summary>
    /// Holds the whole-second value of Time.time from the last timed check. CustomUpdate compares
    /// against it so its exploration and boost checks run at most once per second.
    /// </summary>
    [HideInInspector]
    public int pre_time = 0;
    private int ExploreIndex = 0;

    [HideInInspector]
    public bool g_isCloudUsed = false;
    [HideInInspector]
    public int g_CloudCoolTime = 0;
    [HideInInspector]
    public Image g_CloudImg = null;
    [HideInInspector]
    public float g_CloudTimer = 0;
    [HideInInspector]
    public ExpProgress exp_data;
#region instance..
    /// <summary>
    /// Assigned in CustomAwake. Instance returns null for any caller that runs before that.
    /// </summary>
    private static UIControlManager instance = null;
    public static UIControlManager Instance {
        get {
            return instance;
        }
    }
#endregion

    #region 참조 가능한 오브젝트들.
    /// <summary>
    /// Handle of the running HideExploerPanel coroutine. StartExploer stops any earlier one before
    /// starting a new one, so two auto-hide timers never overlap.
    /// </summary>
    private Coroutine ExploreCoroutine;

    private GameObject _panel_skill = null;
    public GameObject PANEL_SKILL {
        get {
            // Looked up on first access and cached. The lookup is repeated on every access while
            // the result is still null.
            if (_panel_skill == null) {
                _panel_skill = Util.Find_N_Active(gameObject, "StaticPanel/Panel_Skill", true);
            }
            return _panel_skill;
        }
    }
    #endregion

    [HideInInspector]
    public bool b_GetExploreReward = false;

    [HideInInspector]
    public bool ShopHeartBooster = false;

    [HideInInspector]
    public TimeSpan ShopHeartBoosterTime = new TimeSpan(0, 0, 0);

#region 참조 가능한 오브젝트들2.

    private Transform popup_root;
    public Transform POPUP_ROOT {
        get {
            if (popup_root == null) {
                // Lazy lookup of the popup parent. ShowChild, LoadPopup, RemoveAllPopup and
                // SwapToTopCover all index into this transform.
                popup_root = Util.Find_N_Active(TR, "PopupPanel", true);
            }
            return popup_root;
        }
    }

    /// <summary>
    /// True only when a PanelMenu has been cached and it reports itself active. Before the menu is
    /// first found or loaded this is false.
    /// </summary>
    public bool IS_MENU {
        get {
            return panel_menu != null && panel_menu.IS_ACTIVE;
        }
    }

    private Transform static_root;
    public Transform STATIC_ROOT {
        get {
            if (static_root == null) {
                // Transform.Find returns null for a missing path, so the lookup is retried on
                // later accesses.
                static_root = TR.Find("StaticPanel");
            }
            return static_root;
        }
    }

    private Transform money_root;
    public Transform MONEY_ROOT {
        get {
            if (money_root == null) {
                money_root = TR.Find("StaticPanel/Panel_Money");
            }
            return money_root;
        }
    }

    private Transform menu_new;
    private bool update_new = false;
    /// <summary>
    /// The setter always shows or hides the New badge on the menu icon and asks the menu to refresh
    /// its tab badges, even when the value is unchanged.
    /// </summary>
    private bool UPDATE_NEW {
        get {
            return update_new;
        }
        set {
            update_new = value;
            if (menu_new == null) {
                menu_new = TR.Find("StaticPanel/Left/IconButton_Menu/New");
            }
            if (menu_new != null) {
                menu_new.gameObject.SetActive(value);
            }
            if (panel_menu != null) {
                panel_menu.UpdateTabNew();
            }
        }
    }

    public void UpdateUpdateNew() {
        // Casts to int so ++ steps through MenuIndex from Oasis up to, but not including, Max. It
        // stops at the first menu with a pending point; for example, a point on the second menu
        // sets the badge on and returns at once.
        for (MenuIndex i = MenuIndex.Oasis; (int)i < (int)MenuIndex.Max; ++i) {
            if (UpdatePoint.IsPoint(i)) {
                UPDATE_NEW = true;
                return;
            }
        }
        // Reached only when no menu index in the range has a point.
        UPDATE_NEW = false;
    }

    private PanelMenu panel_menu;
    public Transform MENU {
        get {
            return panel_menu == null ? null : panel_menu.TR;
        }
    }

    /// <summary>
    /// Set by ShowPanelMenuNotice and read by IsShowPanelMenuNotice to tell whether the bonus
    /// notice is on screen.
    /// </summary>
    private Transform notice;

    private Text main_money;
    /// <summary>
    /// Rewrites the heart total text. When the menu is open, tabs ordered before Artifact get the
    /// general button check, and the Quest tab gets the heart-specific check.
    /// </summary>
    public void UpdateMainMoney() {
        if (main_money == null) {
            main_money = Util.Find_N_Get<Text>(transform, "StaticPanel/Panel_Money/Text_Money");
        }
        Util.SetText(main_money, CalcSystem.Instance.SAVE_HEART_STR);
        if(IS_MENU)
        {
            if ((int)PanelMenu.CUR_TAB < (int)MenuIndex.Artifact)
            {
                CheckBtnInteractable();
            }
            if (PanelMenu.CUR_TAB == MenuIndex.Quest)
            {
                CheckBtnInteractableHeart();
            }
        }
    }

    private Text main_seed;
    private Button main_seed_btn;
    private Transform main_seed_body;
    private Transform main_seed_diable;
    private Image main_seed_gauge;
    /// <summary>
    /// Writes the seed count as current over maximum, for example "3/10", then passes rate on so
    /// the gauge and button agree with that count.
    /// </summary>
    public void UpdateSeed(float rate) {
        CollectSeedObject();
        Util.SetText(main_seed, string.Format("{0}/{1}", CalcSystem.Instance.SAVE_SEED.ToString(), Public_Argument.GET.SEED_MAX.ToString()));
        SetSeedGauge(rate);
    }

    public void ShowWeather() {
        ShowChild("Popup_Weather", true, true);
    }
    public void UpdatePiece()
    {
        if(panel_menu != null)
        {
            panel_menu.UpdatePiece();
        }
    }

    public void UpdateGem() {
        if (panel_menu != null) {
            panel_menu.UpdateGem();
        }
    }
    public void UpdateScope(int scope) {
        if (panel_menu != null) {
            panel_menu.UpdateScope(scope);
        }
    }
    /// <summary>
    /// Runs the child lookups only once the Seed node is found. Until then every call retries. Each
    /// child field can still be null on its own, so callers check the field they use.
    /// </summary>
    public void CollectSeedObject() {
        if (main_seed_body != null) {
            return;
        }

        main_seed_body  = transform.Find("StaticPanel/Right/Seed");
        if (main_seed_body != null) {
            main_seed_btn   = Util.Find_N_Get<Button>(main_seed_body, "gage_bg/Button");
            main_seed_gauge = Util.Find_N_Get<Image>(main_seed_body, "gage");
            main_seed_diable = main_seed_body.Find("btn_disable");
            main_seed = Util.Find_N_Get<Text>(main_seed_body, "Text");
        }
    }

    /// <summary>
    /// Shows the static panels and recomputes the New badge, since points may have changed while
    /// the UI was hidden.
    /// </summary>
    public void OnUI() {
        if (STATIC_ROOT != null) {
            STATIC_ROOT.gameObject.SetActive(true);
        }
        UpdateUpdateNew();
    }

    /// <summary>
    /// Closes every window through WindowPanel before hiding the static panels. CustomAwake calls
    /// this so the UI starts hidden until OnUI.
    /// </summary>
    public void OffUI() {
        if (POPUP_ROOT != null) {
            WindowPanel.CloseAll(false);
        }

        if (STATIC_ROOT != null) {
            STATIC_ROOT.gameObject.SetActive(false);
        }
    }

    // ----------------------------------------------------
    // UI. 스킬용.

    public bool IsFadeEffect() {
        // True when the popup root exists but has been switched off itself, for example by
        // ShowPopupRoot(false).
        return POPUP_ROOT != null && !POPUP_ROOT.gameObject.activeSelf;
    }

    /// <summary>
    /// Overrides only the button's interactable state. A later SetSeedGauge call recomputes it from
    /// the gauge value and seed count.
    /// </summary>
    public void SetSeedBtn(bool active) {
        CollectSeedObject();
        if (main_seed_btn == null) {
            return;
        }

        main_seed_btn.interactable = active;
    }

    // ----------------------------------------------------
    // UI. 시드 게이지.

    public void SetSeedGauge(float value) {
        // The gauge value decides the seed controls. With value 0.4, the disable overlay shows,
        // the button is off and the fill is 0.4. With value 0 and 2 seeds, the overlay hides and
        // the button turns on. With value 0 and 0 seeds, the overlay shows and the button is off.
        CollectSeedObject();
        if (main_seed_body == null) {
            return;
        }

        if (main_seed_diable != null) {
            main_seed_diable.gameObject.SetActive(value > 0 || CalcSystem.Instance.SAVE_SEED == 0);
        }

        if (main_seed_btn != null) {
            main_seed_btn.interactable = value <= 0 && CalcSystem.Instance.SAVE_SEED > 0;
        }
        if (main_seed_gauge != null) {
            main_seed_gauge.fillAmount = value;
        }
    }
#endregion

    /// <summary>
    /// Order matters here. The UpdatePoint callback and the singleton are set before SetData, and
    /// OffUI runs last so the freshly found panels start hidden. DontDestroyOnLoad keeps this
    /// object alive across scene loads.
    /// </summary>
    protected override void CustomAwake() {
        base.CustomAwake();
        UpdatePoint.updater = UpdateUpdateNew;

        instance = this;
        DontDestroyOnLoad(this);

        SetData();
        OffUI();

        ShowLoginBtn(false);
    }

    public override void CustomInit(float delta) {
        // The resource manager's UI parent is pointed at the Buffer child before the base init and
        // the data arrays are created.
        ResourceManager.Instance.ui_parent = TR.Find("Buffer");
        base.CustomInit(delta);

        Initialization();
    }

    public override void CustomReset(float delta) {
        // Clears menu, exploration, popups and event objects first, then stops all skills, and
        // only then lets the base reset run.
        ResetData();
        SkillButtonManager.Instance.StopAllSkill();
        base.CustomReset(delta);
    }

    /// <summary>
    /// The purchase cover is closed and global managers are set up before any panel lookups run.
    /// </summary>
    void SetData() {
        ClosePurchaseCover();

        Util.SetGlobalManagerByAwake();

        // Gives WindowPanel a callback that hides obj_Cover. SwtichCover does not null-check
        // obj_Cover, so it must be assigned in the scene.
        WindowPanel.close_all_action = () => {
            SwtichCover(false);
        };

        ExpProgress.Clear(false);

        panel_menu = Util.Find_N_Get<PanelMenu>(TR, "StaticPanel/Left/Panel_Menu");

        // The slider set is found and deactivated. Its text and slider children are looked up only
        // when the set exists.
        explore_Slider_Set = Util.Find_N_Active(TR, "StaticPanel/Right/Panel_Explore_Slider", false);
        if (explore_Slider_Set != null) {
            explore_TimeInfo = Util.Find_N_Get<Text>(explore_Slider_Set, "TimeInfo");
            explore_Goal_End = Util.Find_N_Get<Text>(explore_Slider_Set, "Goal_End");
            explore_Goal_Start = Util.Find_N_Get<Text>(explore_Slider_Set, "Goal_Start");
            explore_Slider = Util.Find_N_Get<Slider>(explore_Slider_Set, "Slider");
        }

        // Touching PANEL_SKILL caches the skill panel, and all four skill buttons start hidden
        // until ShowSkillButton enables them.
        GameObject panel_skill = PANEL_SKILL;
        if (panel_skill != null) {
            Util.Find_N_Active(panel_skill.transform, "Skill1", false);
            Util.Find_N_Active(panel_skill.transform, "Skill2", false);
            Util.Find_N_Active(panel_skill.transform, "Skill3", false);
            Util.Find_N_Active(panel_skill.transform, "Skill4", false);
        }

        // Sets the starting visibility: the dialog and title are shown, and the tutorial panels
        // and skip button are hidden.
        Util.Find_N_Active(TR, "StaticPanel/Left/Panel_Dialog", true);
        Util.Find_N_Active(TR, "Panel_Tutorial", false);
        Util.Find_N_Active(TR, "Panel_Tutorial/Popup_Tutorial", false);
        Util.Find_N_Active(TR, "StaticPanel/Right/SkipTutorial", false);
        Util.Find_N_Active(TR, "ActiveTutorialPanel", false);

        Util.Find_N_Active(TR, "Title", true);

        // Every popup already placed under the popup root starts inactive and is opened later
        // through ShowChild.
        foreach (Transform popup in POPUP_ROOT) {
            popup.gameObject.SetActive(false);
        }

        // A one-shot action that the first CustomUpdate tick under loading runs and then clears.
        // This startup version only turns the flight event on while the boost end time is still
        // ahead of the client clock.
        first_Update = () => {
            // ----------------------------------------------------------
            // 행성 파괴자 상황 체크.
            if (GameScene.Instance.HEART_BOOST_END > CWebManager.Instance.CLIENT_T) {
                SetEventFlight(true);
            }
        };
    }

    private Action first_Update;

    public void CloseTitle()
    {
        Util.Find_N_Active(TR, "Title", false);
    }
    /// <summary>
    /// Restores the skill timers and replaces first_Update with a version that also turns the event
    /// off when the boost has ended. If the earlier action was already consumed, the new one runs
    /// on the next loading tick.
    /// </summary>
    public void LoadData() {
        LoadSkillRemainTime();


        first_Update = () => {
            // ----------------------------------------------------------
            // 행성 파괴자 상황 체크.
            if (GameScene.Instance.HEART_BOOST_END > CWebManager.Instance.CLIENT_T) {
                SetEventFlight(true);
            }
            else {
                SetEventFlight(false);
            }
        };
    }

    /// <summary>
    /// The title screen is closed only after the base start-game hook has run.
    /// </summary>
    public override void CustomStartGame(float delta) {
        base.CustomStartGame(delta);

        CloseTitle();
    }

    public override void CustomUpdate(float delta) {
        // Everything inside this block runs only while GameScene.isLoading is true. The Escape
        // handling below runs every frame regardless.
        if (GameScene.Instance.isLoading) {
            if (first_Update != null) {
                first_Update();
                first_Update = null;
            }
            // Collects whether any timed check changed menu-visible state, so the menu's OnUpdate
            // runs at most once per tick.
            bool need_refresh = false;

            // Truncating Time.time makes 12.3 and 12.9 both give 12, so the checks run again only
            // once 13.0 is reached.
            if (pre_time != (int)Time.time) {
                pre_time = (int)Time.time;

                // ----------------------------------------------------------
                // 탐험 체크.
                // 탐험 중
                if (ExpProgress.ON) {
                    // Once the end time is reached, EndExploer(false) is called. Otherwise the
                    // remaining time is shown as minutes and seconds.
                    if (ExpProgress.TIME <= CWebManager.Instance.CLIENT_T) {
                        EndExploer(false);
                    }
                    else {
                        GameScene.Instance.SetText(explore_TimeInfo, 100073, Util.GetTimeString(ExpProgress.TIME - CWebManager.Instance.CLIENT_T, "mmss"));
                    }
                    need_refresh = true;
                }
                // 탐험 안함.
                else if (!g_IsExploreCoolTimeOver) {
                    // The client clock is read once, so every save entry is compared against the
                    // same instant.
                    DateTime now = CWebManager.Instance.CLIENT_T;
                    // After this loop g_IsExploreCoolTimeOver is true only when no save entry has a
                    // cooldown still in the future. With an empty array the loop never runs and
                    // the flag stays false.
                    for (int n = 0; n < CalcSystem.Instance.m_ExploreSave.Length; ++n) {
                        if (CalcSystem.Instance.m_ExploreSave[n].CoolTime > now) {
                            g_IsExploreCoolTimeOver = false;
                            break;
                        }
                        g_IsExploreCoolTimeOver = true;
                    }
                    need_refresh = true;
                }

                // ----------------------------------------------------------
                // 행성 파괴자 체크.
                if (GameScene.Instance.HEART_BOOST_END != DateTime.MinValue) {
                    if (GameScene.Instance.HEART_BOOST_END <= CWebManager.Instance.CLIENT_T) {
                        GameScene.Instance.HEART_BOOST_REMAIN_SEC = 0;

                        SetEventFlight(false);
                    }
                    else {
                        need_refresh = true;
                    }
                }
            }

            // The refresh is skipped while no PanelMenu has been found or loaded yet.
            if (need_refresh && panel_menu != null) {
                panel_menu.OnUpdate();
            }
        }

        // ESC 는 계속 돌아가야 함.
        if (Input.GetKeyUp(KeyCode.Escape)) {
            // When WindowPanel.OnEsc returns false, an open menu is closed; with the menu closed,
            // the quit popup opens instead.
            if (!WindowPanel.OnEsc()) {
                if (IS_MENU) {
                    ShowMenu(false);
                }
                else {
                    ShowChild("Popup_Quit");
                }
            }
        }
    }

    /// <summary>
    /// flight_type 0 selects the "Event_Flight" object and any other value selects "Event_Ghost". The
    /// prefab is created under SuperManager on first use with an identity local transform.
    /// </summary>
    public void SetEventFlight(bool show, int flight_type = 0) {
        string flight_key = flight_type == 0 ? "Event_Flight" : "Event_Ghost";
        // The existing event controller is looked up by the same key under SuperManager. A prefab
        // is loaded only when none is found, and a failed load ends the call.
        DayEventController flight = Util.Find_N_Get<DayEventController>(SuperManager.ins.transform, flight_key);
        if (flight == null) {
            GameObject obj = ResourceManager.Instance.LoadPathPrefab(flight_key, "Prefabs/EventOBJ/");
            if (obj == null) {
                return;
            }
            obj.transform.parent = SuperManager.ins.transform;

            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            obj.transform.localEulerAngles = Vector3.zero;
            flight = obj.transform.GetComponent<DayEventController>();
        }

        if (flight != null) {
            // LoadObject gets the show flag. A path is attached only when showing and the returned
            // object is not null.
            GameObject obj = flight.LoadObject(show);
            if (show && obj != null) {
                SWS.PathManager path_obj = Util.Find_N_Get<SWS.PathManager>(flight.transform, flight_key);
                if (path_obj != null) {
                    // An existing splineMove on the object is reused, otherwise one is added. It
                    // is set to loop over a closed path and given the PathManager found under the
                    // controller with the same key.
                    SWS.splineMove spline_move = obj.GetComponent<SWS.splineMove>();
                    if (spline_move == null) {
                        spline_move = obj.AddComponent<SWS.splineMove>();
                    }
                    spline_move.loopType = SWS.splineMove.LoopType.loop;
                    spline_move.moveToPath = true;
                    spline_move.closeLoop = true;
                    spline_move.SetPath(path_obj);
                }
            }
        }
    }

    // 생성을 하려면 게임데이터가 있어야 함.
    void Initialization()
    {
        // The stored BgNum value is used when that key exists, otherwise background music index 0.
        ES2EX.Exists("BgNum", (res, tag) => {
            GameScene.Instance.BG_MUSIC = res ? ES2.Load<int>(tag) : 0;
        });

        // Sound options are applied before money is shown and the save arrays are built.
        if (!GameScene.Instance.m_Option.IsBgOn) {
            SoundManager.Instance.PlayBgPause();
        }

        if (!GameScene.Instance.m_Option.IsEffectOn) {
            SoundManager.Instance.m_EffectVolume = 0;
        }

        CalcSystem.Instance.ShowMoney();

        // Replaces any existing arrays with fresh entries, one per table row. For example, 5
        // explore rows give 5 new ExploreData objects. Code indexing m_ExploreSave relies on this
        // length.
        CalcSystem.Instance.m_ExploreSave = new ExploreData[Table.Data_Explore.Count];
        for (int i = 0; i < Table.Data_Explore.Count; ++i) {
            CalcSystem.Instance.m_ExploreSave[i] = new ExploreData();
        }

        GameScene.Instance.m_QuestSave = new QuestSaveDataEx[Table.Data_Quest_Tab.Count];
        for (int i = 0; i < Table.Data_Quest_Tab.Count; ++i) {
            GameScene.Instance.m_QuestSave[i] = new QuestSaveDataEx();
        }
    }

    public void SetOasisTabList() {
        if (panel_menu == null) {
            return;
        }

        // Each Set*TabList method forwards to PanelMenu.SetTab and does nothing while the menu has
        // not been found.
        panel_menu.SetTab(MenuIndex.Oasis);
    }

    public void SetQuestTabList()
    {
        if (panel_menu == null)
        {
            return;
        }

        panel_menu.SetTab(MenuIndex.Quest);

        // Scope is applied after the Quest tab is selected.
        GameScene.Instance.ApplyScope();
    }
    public void SetExploreTabList() {
        if (panel_menu == null) {
            return;
        }

        panel_menu.SetTab(MenuIndex.Explore);
    }
    public void SetArtifactTabList() {
        if (panel_menu == null) {
            return;
        }

        panel_menu.SetTab(MenuIndex.Artifact);    
        // The total heart effect is recalculated after switching to the Artifact tab.
        GameScene.Instance.CalcTotalHeartEffect();
    }

    public void UnlockArtifact(int num)
    {
        // Only refreshes the menu while the Artifact tab is current, and passes num as the entry
        // index to UpdatePanelMenu.
        if (PanelMenu.CUR_TAB != MenuIndex.Artifact)
            return;

       UpdatePanelMenu(num);
    }

    int unlockAch = 0;
    public void CheckArtifactAchievement()
    {
        // Achievement ids 745 to 749 are artifact-count tiers, each reported once reached.
        // unlockAch keeps the highest tier already reached.
        for (int i = 745; i <= 749; ++i )
        {
            if (unlockAch >= i)
                continue;

            // Worked case: with ArtifactCount 12 and tier values of 5, 10 and 20 for 745, 746 and
            // 747, ids 745 and 746 unlock and unlockAch becomes 746. Later calls skip both.
            if (GameScene.Instance.m_Achievement.ArtifactCount >= Table.Data_Achieve[i].Value)
            {
                GameServiceManager.Instance.UnlockAchievement(i);
                unlockAch = i;
            }
        }
    }

    public void SetHeartShopTabList() {
        if (panel_menu == null) {
            return;
        }

        panel_menu.SetTab(MenuIndex.Heart);
    }

    public void SetGemShopTabList() {
        if (panel_menu == null) {
            return;
        }

        panel_menu.SetTab(MenuIndex.Shop);
    }

    public void ShowHideMenu() {
        // Toggles from the current state, so a menu that was never found is opened, loading it if
        // needed.
        ShowMenu(!IS_MENU);
        SoundManager.PlayEffect("menu_touch");
    }

    //열거나 닫히는 거. 닫기할 때는 하위 키는 다 닫아야 됨.
    public void ShowMenu(bool show,bool immediate = false) {
        // The dialog panel follows the same flag as the menu. The menu itself is found or loaded
        // only on the first call.
        ShowMusicDialog(show);

        if (panel_menu == null) {
            panel_menu = ShowStaticPanel<PanelMenu>("Panel_Menu", show);
        }

        if (panel_menu == null) {
            return;
        }

        // The immediate flag is passed straight to PanelMenu.SetActive.
        panel_menu.SetActive(show, immediate);
    }

    public void ShowNote(bool show) {
        // Note and dialog objects are toggled together, and each is skipped while unassigned.
        if (obj_Note != null) {
            obj_Note.SetActive(show);
        }

        if (obj_Dialog != null) {
            obj_Dialog.SetActive(show);
        }
    }

    public void ShowLoginBtn(bool show = true) {
        Util.Find_N_Active(TR, "StaticPanel/Right/IconButton_Login", show);
    }

    // ----------------------------------------------------
    // animation 조절
    private static bool bFly = false;

    public void FixCamara() {
        SoundManager.PlayEffect("button");
        bFly = !bFly;
        ApplyFlyMode();
    }

    /// <summary>
    /// When no CameraManager exists, the flag still changes and only the camera call is skipped.
    /// </summary>
    void ApplyFlyMode() {
        if (CameraManager.Instance != null) {
            if (bFly) {
                CameraManager.Instance.FlyOn();
            }
            else {
                CameraManager.Instance.FlyOff();
            }
        }
    }

    public bool GetFlyMode() {
        return bFly;
    }

    public void OffFlyMode() {
        bFly = false;
        ApplyFlyMode();
    }

    public void ShowSkillButton(int Index, bool show, bool bSkill = false) {
        // Index is offset by OasisTapIndex.Cloud, so an Index of Cloud + 2 selects skill button 2.
        // The effect plays only when bSkill is set and the button turns on from hidden.
        var skill = SkillButtonManager.GetSkillButton(Index - (int)OasisTapIndex.Cloud);
        if (skill != null) {
            if (bSkill && !skill.gameObject.activeSelf) {
                skill.ShowEffect();
            }
            skill.gameObject.SetActive(show);
        }

        if (show) {
            // Showing any skill slides the whole skill panel back to x = 0. HideSkillButton moves
            // it to x = -5000 instead of deactivating it.
            Util.CheckAction(PANEL_SKILL, () => {
                RectTransform r = PANEL_SKILL.GetComponent<RectTransform>();
                if (r != null) {
                    Vector2 p = r.anchoredPosition;
                    p.x = 0;
                    r.anchoredPosition = p;
                }
            });
        }
    }

    public void LoadSkillRemainTime() { 
        // Buttons 0 to 3 line up with the Skill1 to Skill4 children that SetData and ResetData
        // hide.
        for (int i = 0; i < 4; ++i) {
            SkillButtonControler skill = SkillButtonManager.GetSkillButton(i);
            if (skill != null) {
                skill.LoadRemainTime();
            }
        }
    }

    public void HideSkillButton() {
        Util.CheckAction(PANEL_SKILL, () => {
            RectTransform r = PANEL_SKILL.GetComponent<RectTransform>();
            if (r != null) {
                Vector2 p = r.anchoredPosition;
                p.x = -5000;
                r.anchoredPosition = p;
            }
        });
    }

    // ----------------------------------------------------
    // 도우미..

    public int calcTimeToSec() {
        TimeSpan endTime = SaveTime.saveTime - DateTime.Now;
        int calc_day = endTime.Days;
        int calc_hours = endTime.Hours;
        int calc_min = endTime.Minutes;

        int calc_sec = endTime.Seconds;
        int calc = 0;

        return calc;
    }

    /// ----------------------------------------------------
    /// 이벤트 핸들러.

    /// ------------------------------------------------
    public void TouchMenuSound() {
        SoundManager.PlayEffect("button");
    }
    /// 팝업창.

    /// 기존 창들 싹 삭제.
    public void RemoveAllPopup() {
        int count = POPUP_ROOT.childCount;
        // Walks backwards because DestroyImmediate removes each child at once. For [A, Cover, B],
        // index 2 (B) is destroyed, index 1 is kept because its name ends in "Cover", and index 0
        // (A) is destroyed.
        for (int n = count - 1; n >= 0; --n) {
            Transform popup = POPUP_ROOT.GetChild(n);
            if (!popup.name.EndsWith("Cover")) {
                DestroyImmediate(popup.gameObject);
            }
        }
    }

    public BuyPopup PopBuy() {
        // Every open window is closed before the buy popup is shown.
        WindowPanel.CloseAll();
        return this.ShowChild<BuyPopup>("Popup_Buy");
    }

    public void PopupOption() {
        ShowChild("Panel_Option");
    }

    public void CloseOption() {
        ShowChild("Panel_Option", false);
    }

    public void PopupLang(bool show = false) {
        // Opening the language panel closes the option panel. Calling with the default false hides
        // the language panel.
        if (show) {
            CloseOption();
        }
        ShowChild("Panel_Lang", show);
    }

    public void SwtichCover(bool opt) {
        obj_Cover.SetActive(opt);
    }

    public void SwapToTopCover() {
        // First places the cover just under the topmost popup, then moves it directly below the
        // last window that needs covering. With fewer than two popups, or no such window, the
        // cover is hidden.
        if (obj_Cover == null) {
            return;
        }
        RectTransform rt = obj_Cover.GetComponent<RectTransform>();

        WindowPanel window = null;

        if (POPUP_ROOT.childCount >= 2) {
            obj_Cover.SetActive(true);
            if (rt != null) {
                rt.SetSiblingIndex(POPUP_ROOT.childCount - 2);
            }
            window = WindowPanel.GetLastCovered();
        }

        if (window != null) {
            int count = POPUP_ROOT.childCount;
            bool find = false;
            // Trace for [A, W, B, Cover] with W the covered window: the cover first moves to index
            // 2, giving [A, W, Cover, B]. The loop then meets the cover at 2 and W at 1, and
            // SetSiblingIndex(1) gives [A, Cover, W, B].
            for (int n = count - 1; n >= 0; --n) {
                Transform popup = POPUP_ROOT.GetChild(n);
                if (!find && obj_Cover == popup.gameObject) {
                    find = true;
                    continue;
                }
                if (popup == window.TR) {
                    obj_Cover.SetActive(window.IsNeedCorver);
                    if (find) {
                        obj_Cover.transform.SetSiblingIndex(n);
                    }
                    else {
                        // Here the cover sits below the window. Taking it out shifts the window
                        // down by one, so index n - 1 leaves it directly under the window. Index 0
                        // is the only choice when the window is first.
                        obj_Cover.transform.SetSiblingIndex(n == 0 ? 0 : n - 1);
                    }
                    break;
                }
            }
        }
        else {
            obj_Cover.SetActive(false);
        }
    }

    public void RefreshQuestData() { 
        // Skips the refresh unless the Quest tab is current and the menu exists.
        if (PanelMenu.CUR_TAB != MenuIndex.Quest || panel_menu == null) {
            return;
        }

        UpdatePanelMenu();
    }

    public void SetShopHeartBooster() {
        // Sets the remaining boost seconds to the configured booster length. The boost end time
        // itself is not changed here.
        GameScene.Instance.HEART_BOOST_REMAIN_SEC = Public_Argument.GET.BOOSTER_HEART_S;
    }

    public void CheckBtnInteractable()
    {
        if (panel_menu == null)
        {
            return;
        }

        panel_menu.CheckBtnInteractable();
    }

    public void CheckBtnInteractableHeart()
    {
        if (panel_menu == null)
        {
            return;
        }

        panel_menu.CheckBtnInteractableHeart();
    }
    /// <summary>
    /// An idx of -1 is passed through to UpdateData unchanged, and the sub info is refreshed after
    /// the data.
    /// </summary>
    public void UpdatePanelMenu(int idx = -1) {
        if (panel_menu == null) {
            return;
        }

        panel_menu.UpdateData(idx);
        panel_menu.UpdateSubInfo();
    }

    public void UpdatePanelSubInfo()
    {
        if (panel_menu == null)
        {
            return;
        }
        panel_menu.UpdateSubInfo();
    }

	public T GetPanel<T>(int idx) where T : PanelCommon {
		if (panel_menu == null) {
			return null;
		}
		return panel_menu.GetPanel<T>(idx);
	}

    public Notice_Popup ShowPopupNotice(bool show = true) {
        return this.ShowChild<Notice_Popup>("Popup_Notice", show);
    }

    public ShopPopup ShowPopupShop(bool show = true) {
        return this.ShowChild<ShopPopup>("Popup_Shop", show);
    }

    /// <summary>
    /// The lookup path is "StaticPanel/" + middle + child; for example, "Left/" and "Panel_Dialog"
    /// give StaticPanel/Left/Panel_Dialog. A missing panel is loaded only when showing, so hiding
    /// one that is absent returns null.
    /// </summary>
    public Transform ShowStaticPanel(string child, bool show = true, string middle = "") {
        if (string.IsNullOrEmpty(child)) {
            return null;
        }

        Transform window = Util.Find_N_Active(transform, "StaticPanel/" + middle + child, show);
        if (window == null && show) {
            GameObject window_prefab = LoadStatic(child, show);
            if (window_prefab != null) {
                window = window_prefab.transform;
            }
        }

        return window;
    }

    public T ShowStaticPanel<T>(string child, bool show = true, string middle = "") where T : MonoBehaviour {
        Transform window = ShowStaticPanel(child, show, middle);
        if (window == null) {
            return null;
        }

        return window.GetComponent<T>();
    }

    /// <summary>
    /// The popup is found under PopupPanel or, when showing, loaded from Windows/. Any window
    /// without a WindowPanel gets one added, so Open and Close are always available.
    /// </summary>
    public Transform ShowChild(string child, bool show = true, bool dont_cover = false) {
        if (string.IsNullOrEmpty(child)) {
            return null;
        }

        Transform window = Util.Find_N_Active(transform, "PopupPanel/" + child, show);
        if (window == null && show) {
            GameObject window_prefab = LoadPopup(child, show);
            if (window_prefab != null) {
                window = window_prefab.transform;
            }
        }

        if (window == null) {
            return null;
        }

        WindowPanel wp = window.GetComponent<WindowPanel>();
        if (wp == null) {
            wp = window.gameObject.AddComponent<WindowPanel>();
        }

        if (show) {
            if (dont_cover) {
                wp.IsNeedCorver = false;
            }
            else {
                // Zero offsets mean the rect's edges sit on its anchors and fill that area, so no
                // cover is used. A centred 600x400 popup on point anchors has offsetMin (-300,
                // -200) and gets the cover.
                wp.IsNeedCorver = ((RectTransform)window).offsetMin != Vector2.zero || ((RectTransform)window).offsetMax != Vector2.zero;
            }

            wp.Open();
        }
        else {
            wp.Close(false);
        }
        return window;
    }

    public GameObject LoadPopup(string child, bool show) {
        GameObject prefab = ResourceManager.Instance.LoadPathPrefab(child, "Windows/");
        if (prefab == null) {
            return null;
        }

        // The loaded object is renamed to child so later "PopupPanel/" + child lookups find it
        // instead of loading it again.
        prefab.name = child;

        // Popups are attached with initPos left true, so they are moved to anchored position zero.
        AttachChild(prefab.transform, POPUP_ROOT);

        return prefab;
    }

    public GameObject LoadStatic(string child, bool show) {
        GameObject prefab = ResourceManager.Instance.LoadPathPrefab(child, "Statics/");
        if (prefab == null) {
            return null;
        }

        prefab.name = child;

        // Static panels are attached under the static root, where ShowStaticPanel looks them up,
        // and keep their prefab position. Popups are reset to anchored position zero.
        AttachChild(prefab.transform, STATIC_ROOT, false);
        prefab.SetActive(show);

        return prefab;
    }

    /// <summary>
    /// Reparenting through Transform.parent keeps the world position, which can change the rect's
    /// offsets. They are saved and restored, and then the anchored position is zeroed or restored.
    /// The child must be a RectTransform.
    /// </summary>
    public void AttachChild(Transform child, Transform parent, bool initPos = true) {
        if (child == null) {
            return;
        }
        RectTransform rt_child = child as RectTransform;
        Vector2 anchoredPos = rt_child.anchoredPosition;
        Vector2 ofmin = rt_child.offsetMin, ofmax = rt_child.offsetMax;
        child.parent = parent;
        child.localScale = Vector3.one;
        rt_child.offsetMin = ofmin;
        rt_child.offsetMax = ofmax;
        if (initPos) {
            rt_child.anchoredPosition = Vector2.zero;
        }
        else {
            rt_child.anchoredPosition = anchoredPos;
        }
    }

    public T ShowChild<T>(string child, bool show = true) where T : MonoBehaviour {
        Transform window = ShowChild(child, show);
        if (window == null) {
            return null;
        }

        // Returns null either when the popup could not be found or loaded, or when it has no T
        // component.
        return window.GetComponent<T>();
    }

    public T GetPopup<T>(string child) where T : WindowPanel {
        // Only looks up an existing popup and never loads or opens one.
        return Util.Find_N_Get<T>(TR, "PopupPanel/" + child);
    }

    public GameObject ShowSkillChild(string child, bool show = true){
        return Util.Find_N_Active(PANEL_SKILL, child, show);
    }

    public GameObject GetSkillChild(string child) {
        if (PANEL_SKILL == null) {
            return null;
        }

        // Looks only at direct children of the skill panel, so nested paths are not searched.
        Transform skillBtn = PANEL_SKILL.transform.FindChild(child);
        if (skillBtn == null) {
            return null;
        }

        return skillBtn.gameObject;
    }
    #region ETC

    public void ResetData()
    {
        if (panel_menu != null) {
		    // The menu data is reset before the menu closes. ExpProgress is cleared and every
		    // popup other than cover objects is destroyed. Both event objects, flight type 0 and
		    // ghost type 1, are turned off.
		    panel_menu.ResetData();
        }
        ShowMenu(false);
		ExpProgress.Clear(false);
        ShowSkillChild("Skill1", false);
        ShowSkillChild("Skill2", false);
        ShowSkillChild("Skill3", false);
        ShowSkillChild("Skill4", false);
        if (explore_Slider_Set != null) {
            explore_Slider_Set.gameObject.SetActive(false);
        }
        UpdatePoint.Reset();
        RemoveAllPopup();

        SetEventFlight(false);
        SetEventFlight(false,1);
    }
    #endregion

    public void CameraMode() {
        // Hides the main UI and opens the camera panel. The capture button is given a single
        // capture listener, and closing the panel returns to GameMode.
        OffUI();
        WindowPanel camera = this.ShowChild<WindowPanel>("Panel_Camera");
        if (camera != null) {
            Button capture_btn = Util.Find_N_Get<Button>(camera.TR, "IconButton_Capture");
            if (capture_btn != null) {
                capture_btn.onClick.RemoveAllListeners();
                capture_btn.onClick.AddListener(GameScene.Instance.CaptureScreen);
            }

            camera.close_action = () => {
                GameMode();
            };
        }

        Util.CheckAction(CameraManager.Instance, () => { 
            CameraManager.Instance.SetCameraMode(true);
        });
    }

    public void GameMode()
    {
        // Restores the main UI and turns camera mode off on the CameraManager.
        OnUI();

        Util.CheckAction(CameraManager.Instance, () => {
            CameraManager.Instance.SetCameraMode(false);
        });
        
    }

    public void ShowPopupRoot(bool show)
    {
        // Toggles the whole popup root. IsFadeEffect reports true while it is switched off.
        if (POPUP_ROOT == null)
            return;
        POPUP_ROOT.gameObject.SetActive(show);
    }

    public void SetDialogText(int txtnum)
    {
        // A text number of 0 hides the dialog, and an open menu also forces it hidden. The text is
        // still passed to the dialog component when one is returned.
        bool show = (txtnum != 0);
        if (IS_MENU)
        {
            show = false;
        }
        DialogManager dialog = ShowMusicDialog(show);
        if(dialog != null)
        {
            dialog.SetDialogText(txtnum);
        }
    }
    public DialogManager ShowMusicDialog(bool show)
    {
        // The dialog panel is searched under StaticPanel/Left/.
        return ShowStaticPanel<DialogManager>("Panel_Dialog", show, "Left/");
    }
    public void SetRebirthData() {
        if (panel_menu == null) {
            return;
        }

        panel_menu.SetReBirthData();
    }
    public void CheckRebirtBtn() {
        if (panel_menu == null) {
            return;
        }

        panel_menu.CheckRebirtBtn();
    }
    public void SetRebirtText(TimeSpan t) {

        if (panel_menu == null) {
            return;
        }

        panel_menu.SetRebirtText(t);
    }

    public void SetExploreSliderText(string start, string end) {
        // Writes the start and goal labels of the exploration slider.
        Util.SetText(explore_Goal_Start, start);
        Util.SetText(explore_Goal_End, end);
    }

    public void EndExploer(bool complete) {
        // The indices are read before ExpProgress changes, and the reward listener captures
        // zero_idx. The reward therefore uses the slot that was running when the exploration
        // ended.
        int explore_idx = ExpProgress.INDEX;
        int zero_idx = ExpProgress.INDEX_ZERO;

        if (explore_Slider_Set != null) {
            GameObject image = explore_Slider_Set.FindChild("Image").gameObject;
            if (image != null) {
                image.SetActive(true);

                Button btn = Util.Find_N_Get<Button>(image.transform, "Button");
                if (btn != null) {
                    // Old listeners are removed first, so pressing the button calls RewardExploer
                    // only once.
                    btn.onClick.RemoveAllListeners();
                    btn.onClick.AddListener(() =>
                    {
                        RewardExploer(zero_idx);
                    });
                }
            }
        }

        GameScene.Instance.SetText(explore_TimeInfo, 100073, "00:00");

        // The timeout path from CustomUpdate passes false and the goal-reached path from
        // CheckExploreSlider passes true. Both mark a menu point and recheck the buttons.
        ExpProgress.STATUS = (complete ? ExpProgress.eSTATUS.Complete : ExpProgress.eSTATUS.Fail);

        UpdatePoint.SetPointReady(MenuIndex.Explore, explore_idx);

        CheckBtnInteractable();
    }

    public void CheckExploreSlider(bool init = false) {
        // With init, it runs whenever saved exploration data exists. Without init, it runs only
        // while an exploration is active.
        if (init) {
            if (!ExpProgress.HAS_DATA) {
                return;
            }
        }
        else {
            if (!ExpProgress.ON) {
                return;
            }
        }

        int n = ExpProgress.INDEX_ZERO;

        // A goal of 0 hides the slider and clears ExpProgress. This also keeps the division below
        // from running with a zero goal.
        explore_Slider_Set.gameObject.SetActive(CalcSystem.Instance.m_ExploreSave[n].Goal != 0);
        if (!explore_Slider_Set.gameObject.activeSelf) {
            ExpProgress.Clear(false);
            return;
        }

        int per = 0;
        // Worked case: Exvalue 37 and Goal 80 give 3700 / 80 = 46 by integer division, so the star
        // count is 2. An Exvalue above the goal is clamped to it and gives 100 and 5 stars.
        if (CalcSystem.Instance.m_ExploreSave[n].Exvalue > CalcSystem.Instance.m_ExploreSave[n].Goal) {
            CalcSystem.Instance.m_ExploreSave[n].Exvalue = CalcSystem.Instance.m_ExploreSave[n].Goal;
            per = 100;
        } else {
            // The percent stays between 0 and 100 here, so the conversion to Int32 holds.
            per = BigInteger.ToInt32((CalcSystem.Instance.m_ExploreSave[n].Exvalue * 100) / CalcSystem.Instance.m_ExploreSave[n].Goal);
        }

        explore_Slider.value = per;
        ExpProgress.STAR = per/20;
        // Reaching the goal, including the exact-equal case, ends the exploration as complete.
        if (CalcSystem.Instance.m_ExploreSave[n].Exvalue >= CalcSystem.Instance.m_ExploreSave[n].Goal) {
            EndExploer(true);
        }

        // On init both labels are written. Otherwise only the current value changes, because the
        // goal label is already set.
        if (init) {
            SetExploreSliderText(Public_Argument.GET.GetBigIntStr(CalcSystem.Instance.m_ExploreSave[n].Exvalue, false), Public_Argument.GET.GetBigIntStr(CalcSystem.Instance.m_ExploreSave[n].Goal, false));
        }
        else {
            Util.SetText(explore_Goal_Start, Public_Argument.GET.GetBigIntStr(CalcSystem.Instance.m_ExploreSave[n].Exvalue, false));
        }
    }
    public void StartExploer(int idx)
    {
        // idx is the table row. The save array is offset by ExploreTabIndex.Explore1. The slider
        // labels are written before the panel opens, because the panel's goal text is copied from
        // explore_Goal_End.
        ExpProgress.Set(idx);
        SetExploreSliderText(Public_Argument.GET.GetBigIntStr(CalcSystem.Instance.m_ExploreSave[idx - (int)ExploreTabIndex.Explore1].Exvalue, false), Public_Argument.GET.GetBigIntStr(CalcSystem.Instance.GetExploreGoal(idx), false));
       
        WindowPanel windowPanel = this.ShowChild<WindowPanel>("Panel_Explore");
        if (windowPanel == null)
        {
            return;
        }
        Text title = Util.Find_N_Get<Text>(windowPanel.TR, "Title");
        Text subInfo = Util.Find_N_Get<Text>(windowPanel.TR, "Info");
        Text goal = Util.Find_N_Get<Text>(windowPanel.TR, "Goal");
        Text option = Util.Find_N_Get<Text>(windowPanel.TR, "Option");
        Button btn = Util.Find_N_Get<Button>(windowPanel.TR, "Button");
        if (btn != null)
        {
            // Button listeners are cleared here. HideExploerPanel adds the hide listener back only
            // after two seconds.
            btn.onClick.RemoveAllListeners();
        }
        Util.SetText(title, EditText.Text(idx));
        Util.SetText(subInfo, EditText.Text(Table.Data_Explore[idx].SubInfo));
        GameScene.Instance.SetText(goal, 100074, explore_Goal_End.text);
        GameScene.Instance.SetText(option, 100075, new sConv(Table.Data_Explore[idx].Info));

        
        if (ExploreCoroutine != null)
        {
            StopCoroutine(ExploreCoroutine);
        }
        // Any earlier timer is stopped first, so only one auto-hide timer runs.
        ExploreCoroutine = StartCoroutine(HideExploerPanel(windowPanel));
       
    }
    IEnumerator HideExploerPanel(WindowPanel explore)
    {
        
        // Realtime waits ignore Time.timeScale. The button closes the panel after 2 seconds, and
        // the panel closes by itself after 5.
        yield return new WaitForSecondsRealtime(2.0f);

        Button btn = Util.Find_N_Get<Button>(explore.TR, "Button");
        if(btn != null)
        {
            btn.onClick.AddListener(HideExploer);
        }

        yield return new WaitForSecondsRealtime(3.0f);

        // Cleared before calling HideExploer, so that method does not stop the coroutine that is
        // itself finishing.
        ExploreCoroutine = null;
        HideExploer();
    }
    public void HideExploer() {

        // Closing by button stops the pending timer. The panel closes in either case.
        if (ExploreCoroutine != null)
        {
            StopCoroutine(ExploreCoroutine);
        }

        ShowChild("Panel_Explore", false);

        // When an exploration is ready, the slider is shown with its reward image hidden and the
        // state set to Progressing. The slider is then refreshed without init.
        if (ExpProgress.READY) {
            GameObject slider = explore_Slider_Set == null ? null : explore_Slider_Set.gameObject;
            slider.SetActive(true);
            Util.Find_N_Active(slider, "Image", false);

            ExpProgress.STATUS = ExpProgress.eSTATUS.Progressing;

            CheckExploreSlider();
            CheckBtnInteractable();
        }
    }

    private int exploreAch = 0;
    public void RewardExploer(int index) {
        // The slider is hidden and every window closed before the count and rewards change.
        SoundManager.PlayEffect("button");

        if (explore_Slider_Set != null) {
            explore_Slider_Set.gameObject.SetActive(false);
        }
        WindowPanel.CloseAll();

        GameScene.Instance.m_Achievement.ExploreCount++;

        // Achievement ids 725 to 729 are exploration-count tiers, each reported once reached.
        // exploreAch keeps the highest tier already reached, and tiers at or below it are skipped.
        for (int i = 725; i <= 729; ++i )
        {
            if (exploreAch >= i)
                continue;

            if (GameScene.Instance.m_Achievement.ExploreCount >= Table.Data_Achieve[i].Value)
            {
                GameServiceManager.Instance.UnlockAchievement(i);
                exploreAch = i;
            }
        }

        // Artifact09 unlocks once the exploration count reaches that artifact's UnlockType value
        // while it is still locked. The notice popup is shown and the artifact is set to level 0.
        if (GameScene.Instance.IsArtifactLocked(ArtifactTabIndex2.Artifact09) && GameScene.Instance.m_Achievement.ExploreCount >= Table.Data_Artifact[(int)ArtifactTabIndex2.Artifact09].UnlockType)
        {
            var noticePopup = ShowPopupNotice();
            if (noticePopup != null)
                noticePopup.SetDataArtifact((int)ArtifactTabIndex2.Artifact09);

            GameScene.Instance.SetArtifactLevel(ArtifactTabIndex2.Artifact09,0);
        }

        BigInteger goalNum = 0;
        BigInteger sourceNum = 0;
        // DoExploreReward fills goalNum and sourceNum through ref and returns the percent that the
        // reward popup shows.
        int per = CalcSystem.Instance.DoExploreReward(index, ref goalNum, ref sourceNum);

        Explore_Popup ep = this.ShowChild<Explore_Popup>("Popup_Explore_Reward");
        if (ep != null) {
            ep.SetData(goalNum, sourceNum, index, per);
        }

        ExpProgress.Clear(false);

        // Clearing the flag makes CustomUpdate recheck the cooldowns on its next one-second tick.
        g_IsExploreCoolTimeOver = false;
        CheckBtnInteractable();
    }


    #region Active Tutorial


    private ActiveTutorialPanel active_tutorial;
    public void SetActiveTutorial(Tutorial tuto) {
        // The tutorial panel is found lazily and cached, and the call is skipped when it is not
        // present.
        if (active_tutorial == null) {
            active_tutorial = Util.Find_N_Get<ActiveTutorialPanel>(TR, "ActiveTutorialPanel");
        }
        if (active_tutorial == null) {
            return;
        }
        active_tutorial.SetTutorial(tuto);
    }

    public void SetTutorialSkip(bool visible) {
        Transform tutorialSkip = TR.Find("StaticPanel/Right/SkipTutorial");//튜토리얼 스킵
        if (tutorialSkip != null) {
            // The skip label text is set only when the button goes from hidden to visible.
            if (!tutorialSkip.gameObject.activeSelf && visible) {
                GameScene.Instance.SetText(Util.Find_N_Get<Text>(tutorialSkip, "text"), 200010);
            }
            tutorialSkip.gameObject.SetActive(visible);
        }
    }

    public void UpdateActiveTutorial(bool init = false, ActTutoMgr.eTRIGGER tri = ActTutoMgr.eTRIGGER.None, int value = 0) {
        // No lookup happens here, so updates are ignored until SetActiveTutorial or SkipTutorial
        // has cached the panel.
        if (active_tutorial == null) {
            return;
        }

        active_tutorial.UpdateProgress(init, tri, value);
    }

    public void RefreshTutorialMsg()
    {
        if (active_tutorial == null)
        {
            return;
        }

        active_tutorial.RefreshMsg();

    }
    /// <summary>
    /// Plays the touch sound, finds the tutorial panel if it is not cached, and forwards the skip.
    /// </summary>
    public void SkipTutorial() {
        TouchMenuSound();

        if (active_tutorial == null) {
            active_tutorial = Util.Find_N_Get<ActiveTutorialPanel>(TR, "ActiveTutorialPanel");
        }

        if (active_tutorial == null) {
            return;
        }

        active_tutorial.SkipTutorial();
    }

    #endregion

    public bool IsShowPanelMenuNotice()
    {
        // False unless the menu is open and a notice was shown earlier. In that case it returns
        // the notice's own active state.
        if (panel_menu == null || !IS_MENU || notice == null)
            return false;

        return notice.gameObject.activeSelf;
    }
    public Transform ShowPanelMenuNotice(bool show) {
        // Always shows the bonus notice without a cover and caches it for IsShowPanelMenuNotice.
        // The text is set only when the Text child exists.
        notice = Instance.ShowChild("Panel_NoticeBonus", true, true);
        Text notice_text = Util.Find_N_Get<Text>(notice,"Text");
        if(notice_text != null) {
            GameScene.Instance.SetText(notice_text, 100087);
        }
        return notice;
    }

    public void DeactivateQuestNotice() {
        // Hides the bonus notice through ShowChild. The cached notice stays set, so
        // IsShowPanelMenuNotice then reads its inactive state.
        Instance.ShowChild("Panel_NoticeBonus", false);
    }
}
