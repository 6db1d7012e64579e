using UnityEngine;
using UnityEngine.SceneManagement;
/*
 * Dynamic Check
 * */
public class TestScene : MonoBehaviour {

	public static TestScene Instance {
		get { return instance; }
	}
	static TestScene instance = null;
	void Start () {
		#if UNITY_IOS || UNITY_ANDROID
		Screen.SetResolution(1280, 720, true);
		#else
		Screen.SetResolution(1920, 1080, true);
		#endif

        SceneManager.LoadSceneAsync("Land_01");
	}

    void Update () {
    }

    public void Awake()
	{
		instance = this;
		DontDestroyOnLoad(this);
		Application.targetFrameRate = 30;
	}

	static bool bFly = false;
    public void OnDayNight()
    {
		bFly = !bFly;
		if(bFly)
			CameraManager.Instance.FlyOn ();
		else
			CameraManager.Instance.FlyOff ();
    }

    public void OnPrev()
    {
		if (SceneManager.GetActiveScene().buildIndex > 1)
		{
			System.GC.Collect();
			SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().buildIndex - 1);
		}
    }

    public void OnNext()
    {
		if (SceneManager.GetActiveScene().buildIndex < 5)
		{
			System.GC.Collect();
			SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().buildIndex + 1);
		}
    }

    public void OnDay()
    {
		SuperManager.ins.DayOn ();
    }

    public void OnNight()
    {
		SuperManager.ins.NightOn ();
    }

    public void OnDawn()
    {
		SuperManager.ins.DawnOn ();
    }

    public void OnRain()
    {
		SuperManager.ins.RainOn ();
    }

    public void OnSnow()
    {
		SuperManager.ins.SnowOn ();
    }

    public void OnRainbow()
    {
		SuperManager.ins.RainbowOn ();
    }

    public void OnCherry()
    {
		SuperManager.ins.SetCherry (true);
    }
}
