using UnityEngine;

/// <summary>
/// Root of the Updater tree and the game's start. Its chain: Start → LoadTemplate (DataManager
/// reads the tables, then calls CustomInit) → Init → LoadData → LoadLand (the land scene loads, and
/// GameScene's sceneLoaded handler calls CustomStartGame) → StartGame. It also owns the lights and
/// the weather and skill effects that the code switches by method name.
/// </summary>
public class SuperManager : UpdaterRoot
{
	public static SuperManager ins { get; private set; }

	public DataManager dataManager;
	public GameObject objDayLight;
	public GameObject objNightLight;
	GameObject objDawnLight, objRain, objSnow, objRainbow, objAurora, objCloud, objCherry, objDandelion, objBuffDandelion;

	global::EVENT_TYPE state = global::EVENT_TYPE.NONE;
	// Nothing is saved until the land is shown (GameScene.GameSave checks this).
	public new global::EVENT_TYPE EVENT_TYPE { get { return state; } }

	/// <summary>
	/// Unity calls this with no scene loaded: it builds the managers under one persistent root and
	/// loads the HUD. The root's Start then sets the chain going.
	/// </summary>
	[RuntimeInitializeOnLoadMethod]
	static void Startup()
	{
		GameObject root = new GameObject("SuperManager");
		DontDestroyOnLoad(root);
		SuperManager sm = root.AddComponent<SuperManager>();
		Transform tr = root.transform;

		sm.objDayLight = Make("DayLight", tr, false);
		sm.objNightLight = Make("NightLight", tr, false);
		sm.objDawnLight = Make("DawnLight", tr, false);
		foreach (GameObject light in new[] { sm.objDayLight, sm.objNightLight, sm.objDawnLight })
			light.AddComponent<Light>();
		sm.objRain = Make("Rain", tr, false);
		sm.objSnow = Make("Snow", tr, false);
		sm.objRainbow = Make("Rainbow", tr, false);
		sm.objAurora = Make("Aurora", tr, false);
		sm.objCloud = Make("Cloud", tr, false);
		sm.objCherry = Make("Cherry", tr, false);
		sm.objDandelion = Make("Dandelion", tr, false);
		sm.objBuffDandelion = Make("BuffDandelion", tr, false);

		Make("CWebManager", tr, true).AddComponent<CWebManager>();
		Make("ResourceManager", tr, true).AddComponent<ResourceManager>();
		Make("SoundManager", tr, true).AddComponent<SoundManager>();
		Make("CalcSystem", tr, true).AddComponent<CalcSystem>();
		sm.dataManager = Make("DataManager", tr, true).AddComponent<DataManager>();
		GameScene game = Make("GameScene", tr, true).AddComponent<GameScene>();
		// The inspector values of the event bubbles (seconds, counts, chance in %).
		game.g_EventMusicMax = 1;
		game.g_EventDialogMax = 1;
		game.g_EventLoopMusic = 20;
		game.g_EventLoopDialog = 15;
		game.g_EventEndMusic = 20;
		game.g_EventEndDialog = 10;
		game.g_EventMusicChance = 50;
		game.g_EventDialogChance = 50;

		// CameraManager looks its cameras up by name in Awake, and the fly manager beside itself.
		Make("Pegasus Manager", tr, false);
		Transform cams = Make("CameraManager", tr, true).transform;
		foreach (string name in new[] { "Orbit Camera", "Pegasus Camera", "Follow Camera" })
		{
			GameObject cam = Make(name, cams, true);
			cam.tag = "MainCamera";
			cam.AddComponent<Camera>();
		}
		cams.Find("Orbit Camera").gameObject.AddComponent<bl_CameraOrbit>();
		// The fade camera carries one fader per CameraManager.FADE_TYPE, in that order.
		GameObject fade = Make("Camera", cams, true);
		fade.AddComponent<Camera>();
		fade.AddComponent<CameraFadePackTransition>();
		fade.AddComponent<CameraFadePackTransition>();
		Make("AudioListener", cams, true);
		Make("xyz_cam", cams, true);
		cams.gameObject.AddComponent<CameraManager>();
		// Effects and the UI are placed through the camera tagged "Effect".
		GameObject effect = Make("Effect Camera", tr, true);
		effect.tag = "Effect";
		effect.AddComponent<Camera>();

		GameObject canvas = (GameObject)Instantiate(Resources.Load("Canvas"));
		canvas.name = "Canvas";
	}

	static GameObject Make(string name, Transform parent, bool active)
	{
		GameObject obj = new GameObject(name);
		obj.transform.SetParent(parent);
		obj.SetActive(active);
		return obj;
	}

	protected override void CustomAwake()
	{
		base.CustomAwake();
		ins = this;
	}

	public override void CustomStart(float delta)
	{
		state = global::EVENT_TYPE.INTRO;
		base.CustomStart(delta);
		CustomLoadTemplate(delta);
	}

	// Called by DataManager once the tables are read, and again to reload the save (GameLoadBtn).
	public override void CustomInit(float delta)
	{
		state = global::EVENT_TYPE.INTRO;
		base.CustomInit(delta);
		CustomLoadData(delta);
		CustomLoadLand(delta);
	}

	public override void CustomStartGame(float delta)
	{
		state = global::EVENT_TYPE.INGAME;
		base.CustomStartGame(delta);
	}

	// After a rebirth the selected land is shown from its first stage, as a level-up changes scene.
	public override void CustomReset(float delta)
	{
		base.CustomReset(delta);
		GameScene game = GameScene.Instance;
		game.ChangeSceneEffect();
		System.Action change = () => game.ChangeScene(game.GetOasisLandLevel(game.OASIS_LV));
		if (CameraManager.Instance != null)
			CameraManager.Instance.FadeOut(CameraManager.FADE_TYPE.INGAME, 2f, change);
		else
			change();
	}

	public void LightSetting(LightShadows shadow)
	{
		foreach (GameObject light in new[] { objDayLight, objNightLight, objDawnLight })
			light.GetComponent<Light>().shadows = shadow;
	}

	// Only the first call sets the time of day; later scene loads keep what music or notes chose.
	public void CheckDaytime(GameScene.Daytime time)
	{
		if (objDayLight.activeSelf || objNightLight.activeSelf || objDawnLight.activeSelf)
			return;
		if (time == GameScene.Daytime.night) NightOn();
		else if (time == GameScene.Daytime.dawn) DawnOn();
		else DayOn();
	}

	// env is the name of one of the day or weather methods below (also what the Day/Weather tags hold).
	public void ChangeEvironment(string env)
	{
		Invoke(env, 0f);
	}

	public void DayOn() { SetDaytime(objDayLight); }
	public void NightOn() { SetDaytime(objNightLight); }
	public void DawnOn() { SetDaytime(objDawnLight); }

	void SetDaytime(GameObject light)
	{
		objDayLight.SetActive(light == objDayLight);
		objNightLight.SetActive(light == objNightLight);
		objDawnLight.SetActive(light == objDawnLight);
		// A rainbow shows by day only and an aurora by night only.
		if (light != objDayLight) objRainbow.SetActive(false);
		if (light != objNightLight) objAurora.SetActive(false);
	}

	public void SunnyDayOn() { SetWeather(null); }
	public void RainOn() { SetWeather(objRain); }
	public void SnowOn() { SetWeather(objSnow); }
	public void RainbowOn() { SetWeather(objRainbow); }
	public void AuroraOn() { SetWeather(objAurora); }

	void SetWeather(GameObject weather)
	{
		foreach (GameObject obj in new[] { objRain, objSnow, objRainbow, objAurora })
			obj.SetActive(obj == weather);
	}

	public void SetCloud(bool on) { objCloud.SetActive(on); }
	public void SetCherry(bool on) { objCherry.SetActive(on); }
	public void SetBuffDandelion(bool on) { objBuffDandelion.SetActive(on); }
	public void DandelionOn() { objDandelion.SetActive(true); }
	public void DandelionOff() { objDandelion.SetActive(false); }
}
