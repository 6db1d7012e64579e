/*
 * Switches the scene among three child cameras (orbit, follow and fly), runs screen fades through
 * per-type fader components, and loads a saved screenshot file into a popup. Awake publishes the
 * single instance through a static field. The child cameras and a sibling manager object are found
 * by name the first time they are needed and then cached. Only the CAM_MODE setter changes which
 * camera is active, toggles the manager object and moves the audio listener, so FlyOn, FlyOff,
 * FollowObject, SetblSetup and the follow timer all go through it. Fades enable one fader, disable
 * the rest, and pass control back through callbacks.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class CameraManager : MonoBehaviour
{
    /// <summary>
    /// The values index camera_fade and bound GetFader's loop; Count is the array length and loop
    /// limit, not a real fade.
    /// </summary>
    public enum FADE_TYPE
    {
        INTRO = 0,
        INGAME,

        Count
    };

    /// <summary>
    /// The array is sized to Count here, but Awake replaces it with the fader components found on
    /// fadeCamera, in component order, so FADE_TYPE i selects the i-th component found.
    /// </summary>
    private CameraFadePackTransition[] camera_fade = new CameraFadePackTransition[(int)FADE_TYPE.Count];

    /// <summary>
    /// These caches are filled by the CAM_* and PEGASUS_MGR getters. A destroyed Unity object
    /// compares equal to null, so the getter searches for it again.
    /// </summary>
    private GameObject _flyCamera = null, _mainCamera = null, _followCamera = null, _pegasusManager = null;

    //constant values
    private float dist = 30;
    private float height = 20;
    private float smoothRotate = 5;

    /// <summary>
    /// The orbit camera's local pose is captured in Start and restored when an INGAME fade-out
    /// finishes.
    /// </summary>
    private Vector3 init_pos = Vector3.zero;
    private Quaternion init_rote = Quaternion.identity;

    //keep a reference to the routine so that we can stop it
    Coroutine follow_cor = null;

    /// <summary>
    /// The camera is searched among this object's children on first access and cached; CAM_MAIN and
    /// CAM_FOLLOW work the same way.
    /// </summary>
    public GameObject CAM_FLY { 
        get 
        { 
            if (_flyCamera == null) 
                _flyCamera = Util.Find_N_ChildGameObj(transform, "Pegasus Camera"); 
            return _flyCamera; 
        } 
    } 

    public GameObject CAM_MAIN { 
        get 
        { 
            if (_mainCamera == null) 
                _mainCamera = Util.Find_N_ChildGameObj(transform, "Orbit Camera"); 
            return _mainCamera; 
        } 
    } 

    public GameObject CAM_FOLLOW { 
        get 
        { 
            if (_followCamera == null) 
                _followCamera = Util.Find_N_ChildGameObj(transform, "Follow Camera"); 
            return _followCamera; 
        } 
    } 

    /// <summary>
    /// Unlike the camera getters, this one searches under the parent transform, so the manager
    /// object is a sibling of this one.
    /// </summary>
    public GameObject PEGASUS_MGR { 
        get 
        { 
            if (_pegasusManager == null) 
                _pegasusManager = Util.Find_N_ChildGameObj(transform.parent, "Pegasus Manager"); 
            return _pegasusManager; 
        } 
    } 

    /// <summary>
    /// It stays null until an instance runs Awake; LoadCamera uses it to decide whether to
    /// instantiate the prefab.
    /// </summary>
    public static CameraManager Instance
    {
        get { return _instance; }
    }
    private static CameraManager _instance;
    public enum CAMERA_MODE
    {
        MAIN = 0,
        FOLLOW,
        FLY,

        Count
    };

    /// <summary>
    /// The mode starts at Count, which no setter case handles, so the first assignment of MAIN in
    /// Start always gets past the equality check and applies the activation.
    /// </summary>
    CAMERA_MODE _mode = CAMERA_MODE.Count;
    public CAMERA_MODE CAM_MODE {
        get {
            return _mode;
        }
        set { 
            // Assigning the current mode again does nothing, so a caller that must force a refresh
            // resets _mode first, as SetblSetup does.
            if (_mode == value)
                return;
            _mode = value;
            // A pending MainCameraOn timer is stopped so it cannot switch the mode back later.
            if (follow_cor != null)
                StopCoroutine(follow_cor);
            Transform tr_audio = null;
            // Each case activates one camera and deactivates the other two; the manager object is
            // active only in FLY. Count matches no case, so tr_audio stays null and the listener
            // is left where it was.
            switch (value) {
            case CAMERA_MODE.MAIN:
                tr_audio = CAM_MAIN.transform;
                CAM_MAIN.SetActive (true);
                CAM_FLY.SetActive (false);
                CAM_FOLLOW.SetActive(false);
                PEGASUS_MGR.SetActive(false);
                break;
            case CAMERA_MODE.FOLLOW:
                tr_audio = CAM_FOLLOW.transform;
                CAM_MAIN.SetActive (false);
                CAM_FLY.SetActive (false);
                CAM_FOLLOW.SetActive(true);
                PEGASUS_MGR.SetActive(false);
                break;
            case CAMERA_MODE.FLY:
                tr_audio = CAM_FLY.transform;
                CAM_MAIN.SetActive (false);
                CAM_FLY.SetActive (true);
                CAM_FOLLOW.SetActive(false);
                PEGASUS_MGR.SetActive(true);
                break;
            }
            if (audio_listener != null && tr_audio != null) {
                // The listener is parented under the active camera at its origin and turned 180
                // degrees about Y.
                audio_listener.parent = tr_audio;
                audio_listener.localPosition = Vector3.zero;
                audio_listener.localEulerAngles = new Vector3 (0, 180, 0);
            }
        }
    }

    /// <summary>
    /// fadeCamera may already be set in the Inspector; the child named Camera is searched only when
    /// it is empty. The orbit controller is switched to its mobile setting here.
    /// </summary>
    public void Awake()
    {
        _instance = this;
        bl_cam = CAM_MAIN.GetComponent<bl_CameraOrbit>();
        if (bl_cam != null)
            bl_cam.isForMobile = true;
        if (fadeCamera == null)
            fadeCamera = Util.Find_N_Get<Camera> (transform, "Camera");
        if (fadeCamera != null)
            camera_fade = fadeCamera.GetComponents<CameraFadePackTransition>();
        // This stays null if no direct child is named AudioListener, and the mode setter then
        // skips reparenting.
        audio_listener = transform.Find ("AudioListener");
    }

    void Start(){
        // The intro fade plays only when SuperManager.ins exists: an instant fade-out (time 0),
        // then a 2-second fade-in.
        if (SuperManager.ins != null) {
            FadeOut (FADE_TYPE.INTRO, 0, () => {
                FadeIn (FADE_TYPE.INTRO, 2, null);
            });
        }

        // The Camera components are cached for GetMainCamera and for the raycast in Update.
        compFlyCamera = CAM_FLY.GetComponent<Camera>();
        compMainCamera = CAM_MAIN.GetComponent<Camera>();

        init_pos = CAM_MAIN.transform.localPosition;
        init_rote = CAM_MAIN.transform.localRotation;

        AddMask (CAM_MAIN, EventImageController.MASK);
        AddMask (CAM_FOLLOW, EventImageController.MASK);
        AddMask (CAM_FLY, EventImageController.MASK);

        // Assigning MAIN here is what first activates the orbit camera and deactivates the other
        // two.
        CAM_MODE = CAMERA_MODE.MAIN;
    }

    /// <summary>
    /// The base prefab set is instantiated from Resources only while no instance is registered;
    /// once one has run Awake, later calls return at once.
    /// </summary>
    public static void LoadCamera()
    {
        if (_instance != null)
            return;

        Instantiate (Resources.Load ("Prefabs/Base/BaseSet"));
    }

    /// <summary>
    /// ORs EventImageController.MASK into the camera's culling mask and keeps its existing layers;
    /// a null object or a missing Camera is skipped.
    /// </summary>
    void AddMask(GameObject obj, int mask)
    {
        if (obj != null) 
        {
            Camera comp = obj.GetComponent<Camera> ();
            if (comp != null)
                comp.cullingMask |= EventImageController.MASK;
        }
    }

    /// <summary>
    /// Enables only the fader of the requested type, disables every other non-null one, and returns
    /// the enabled one, or null when that slot is empty. Example: with two faders and INGAME, index
    /// 0 is disabled and index 1 is enabled and returned.
    /// </summary>
    CameraFadePackTransition GetFader(FADE_TYPE type)
    {
        CameraFadePackTransition fade = null;
        for (FADE_TYPE i = FADE_TYPE.INTRO; i < FADE_TYPE.Count; ++i)
        {
            if (camera_fade[(int)i] != null)
            {
                camera_fade[(int)i].enabled = type == i;
                if (camera_fade[(int)i].enabled)
                    fade = camera_fade[(int)i];
            }
        }
        return fade;
    }

    /// <summary>
    /// If no fader exists, act runs at once. Only an INGAME fade-in turns the fade camera off again
    /// and restores the game UI when it finishes, before act runs.
    /// </summary>
    public void FadeIn(FADE_TYPE type, float time, System.Action act)
    {
        if (camera_fade == null)
            return;
        
        SetFadeOnOff (true);
        CameraFadePackTransition fade = GetFader (type);
        if(fade == null)
        {
            if(act != null)
                act();
            return;
        }
        fade.transitionTime = time;
        fade.fadeIn(() => {
            if(type == FADE_TYPE.INGAME)
            {
                SetFadeOnOff (false);
                
                GameScene.Instance.OnUI ();
                GameScene.Instance.CheckOasisLv();
            }
            
            if(act != null)
                act();
        });
    }

    public void FadeOut(FADE_TYPE type, float time, System.Action act)
    {
        // The manager object is hidden and the fade camera is shown before the null check, so both
        // happen even when no faders exist.
        if (PEGASUS_MGR != null)
            PEGASUS_MGR.SetActive(false);
        
        SetFadeOnOff (true);
        if (camera_fade == null)
            return;

        CameraFadePackTransition fade = GetFader (type);
        if(fade == null)
        {
            if(act != null)
                act();
            return;
        }
        // A timed INGAME fade-out leaves free-camera mode, releases the orbit touch state, plays a
        // sound and hides all UI; an instant one (time 0) skips all of this.
        if (type == FADE_TYPE.INGAME && time > 0)
        {
            SetCameraMode(false);
            bl_OrbitTouch comp = bl_cam.gameObject.GetComponent<bl_OrbitTouch>();
            if (comp != null)
                comp.ReleaseState();

            SoundManager.PlayEffect("land_change");
            GameScene.Instance.OffAllUI();
        }
        fade.transitionTime = time;
        // After an INGAME fade-out, the orbit camera returns to the pose saved in Start, so the
        // next fade-in starts from that view.
        fade.fadeOut(() => {
            if (type == FADE_TYPE.INGAME && CAM_MAIN != null) {
                CAM_MAIN.transform.localPosition = init_pos;
                CAM_MAIN.transform.localRotation = init_rote;
            }
            if(act != null)
                act();
        });
    }

    /// <summary>
    /// Resets _mode to Count so MAIN is applied even if already current, then passes value to the
    /// orbit controller when there is one.
    /// </summary>
    public void SetblSetup(float value) {
        _mode = CAMERA_MODE.Count;
        CAM_MODE = CAMERA_MODE.MAIN;

        if (bl_cam == null)
            return;
        bl_cam.SetUp (value);
    }

    //¼¼ÆÃ Ä«¸Þ¶ó ÆäÀÌ´õ µÇ°Ô~ ÇÏºÎºÐ sorting rayer ¸Þ½¬ Ãß°¡ Àß~ µÇ´Ï±î.. à­´õ ¿¹½è°¡ Áß¿äÇÔ.
    public Camera fadeCamera = null;
    public System.Action fade_out_act;
    public System.Action fade_in_act;
    private Transform audio_listener = null;

    /// <summary>
    /// This is true while free-camera mode lets taps in Update retarget the orbit controller; it is
    /// set only through SetCameraMode.
    /// </summary>
    private bool g_bCameraMode = false;
    private bl_CameraOrbit bl_cam = null;

    //Capture
    Texture2D m_texCapture = null;
    /// <summary>
    /// Screenshot paths are kept in request order; GoPopupScreenShot reads only the last entry.
    /// </summary>
    List<string> m_lstScreenshot = new List<string>();

    public Texture2D texCapture { get { return m_texCapture; } }
    public bool bCameraMode { get { return g_bCameraMode; } } 

    public void SetFadeOnOff(bool act){
        if (fadeCamera == null)
            return;
        fadeCamera.gameObject.SetActive (act);
    }

    public void FlyOn(){
        CAM_MODE = CAMERA_MODE.FLY;
    }

    /// <summary>
    /// The free-camera flag is cleared first. In FLY the orbit camera is still inactive, so
    /// SetCameraMode only stores the flag and does not restore the target.
    /// </summary>
    public void FlyOff(){
        SetCameraMode (false);
        CAM_MODE = CAMERA_MODE.MAIN;
    }

    /// <summary>
    /// Places the follow camera once rather than per frame: its yaw is lerped toward the target's
    /// by smoothRotate*deltaTime, then it is moved dist back and height up, looking at the target.
    /// Example: at 60 fps the fraction is 5/60, about 0.083, so from yaw 0 toward 90 it turns to
    /// 7.5 degrees, then sits 30 units back along that heading and 20 up.
    /// </summary>
    public void FollowObject(Transform target){ 
        var currentRotation = CAM_FOLLOW.transform.eulerAngles.y;

        var wantedRotation = target.transform.eulerAngles.y;
        float rotation = Mathf.LerpAngle(currentRotation, wantedRotation, smoothRotate  * Time.deltaTime);

        Quaternion currentRotationAngle = Quaternion.Euler(0, rotation, 0);

        CAM_FOLLOW.transform.position = target.transform.position;
        CAM_FOLLOW.transform.position -= currentRotationAngle * Vector3.forward * dist;
        CAM_FOLLOW.transform.position += Vector3.up * height;

        CAM_FOLLOW.transform.LookAt(target.transform);
        // If the mode is already FOLLOW, the setter returns early without stopping the old timer,
        // so it is stopped here before the 2-second timer restarts.
        if (follow_cor != null)
            StopCoroutine(follow_cor);
        CAM_MODE = CAMERA_MODE.FOLLOW;
        follow_cor = StartCoroutine(MainCameraOn());
    }

    /// <summary>
    /// After 2 seconds, returns to FLY or MAIN according to the UI's fly mode, then clears
    /// follow_cor.
    /// </summary>
    IEnumerator MainCameraOn()
    {
        yield return new WaitForSeconds(2.0f);
        if(UIControlManager.Instance.GetFlyMode() == false)
            CAM_MODE = CAMERA_MODE.MAIN;
        else
            CAM_MODE = CAMERA_MODE.FLY;
        follow_cor = null;
        yield break;
    }

    //dropobject¿¡¼­ ÇÊ¿äÇÏ¹Ç·Î.
    private Camera compFlyCamera = null;
    private Camera compMainCamera = null;
    /// <summary>
    /// The choice follows the UI's fly mode, not CAM_MODE, so during FOLLOW this still returns the
    /// fly or orbit camera; both are null before Start.
    /// </summary>
    public Camera GetMainCamera()
    {
        return ((UIControlManager.Instance.GetFlyMode() == true) ? compFlyCamera : compMainCamera);
    }

    private Transform m_target = null;
    /// <summary>
    /// Only in free-camera mode: input is polled, and on a screen tap a ray is cast from the orbit
    /// camera through the touch point and the hit collider becomes the orbit target. A miss leaves
    /// the target unchanged.
    /// </summary>
    void Update()
    {
        if (g_bCameraMode == false)
            return;

        if (bl_cam == null || compMainCamera == null)
            return;

        CSingleton<CInput>.Instance.Update();
        if (CSingleton<CInput>.Instance.GetTouchClick(CInput.e_Touch.screen))
        {
            Vector3 v = (Vector3)CSingleton<CInput>.Instance.GetTouchMovePosition(CInput.e_Touch.screen);
            Ray ray = compMainCamera.ScreenPointToRay(v);
            RaycastHit hit;
            Physics.Raycast(ray, out hit);
            if (hit.transform != null)
            {
                bl_cam.SetTarget(hit.transform);
            }
        }
    }


    //»óÅÂ¿¡µû¸¥ Ä«¸Þ¶ó ºÐÇÒÈ­.
    public void SetCameraMode(bool bMode) 
    {
        // The flag is stored even when the orbit controller is inactive; the target and
        // DistanceClamp change only while it is active and enabled.
        if (bl_cam == null)
            return;

        g_bCameraMode = bMode;

        //inactive ÀÏ°æ¿ì´Â ³Ñ¾î°£´Ù~
        if (bl_cam.isActiveAndEnabled == false)
            return;
        
        //CAMERA_MODE
        if (g_bCameraMode == true){
            // Entering free mode remembers the current orbit target and sets DistanceClamp.x to
            // 15. Leaving restores that target, or the child xyz_cam if none was remembered, and
            // sets it to 35.
            m_target = bl_cam.Target;
            bl_cam.DistanceClamp.x = 15;
        }
        else {
            if (m_target == null) {
                m_target = transform.Find("xyz_cam");
            }
            bl_cam.SetTarget(m_target);
            bl_cam.DistanceClamp.x= 35;
        }
    }

    /// <summary>
    /// Every call appends a path and starts its own waiting coroutine, and each coroutine reads
    /// whichever path is newest.
    /// </summary>
    public void SetCapture ( string filename ) //parameter½Ã °æ·Î/ÆÄÀÏ¸í/Å©±â
    {
        m_lstScreenshot.Add(filename);
        StartCoroutine(GoPopupScreenShot());
    }

    /// <summary>
    /// Polls by yielding once, starting a fresh copy of itself and ending, until the newest path
    /// exists and can be opened and read. Then it replaces the previous capture texture and shows
    /// it in the capture popup.
    /// </summary>
    IEnumerator GoPopupScreenShot()
    {
        yield return new WaitForSeconds(0.0f);

        if (File.Exists(m_lstScreenshot[m_lstScreenshot.Count - 1]) == false)
        {
            StartCoroutine(GoPopupScreenShot());
            yield break;
        }

        // The previous capture is destroyed before it is replaced, so its texture memory is
        // released.
        if (m_texCapture != null)
            Destroy(m_texCapture);

        // The texture is screen-sized ARGB32 without mipmaps; LoadImage resizes it to the decoded
        // image's own size.
        m_texCapture = new Texture2D(Screen.width, Screen.height, TextureFormat.ARGB32, false);

        FileStream fs = null;
        try
        {
            fs = File.OpenRead(m_lstScreenshot[m_lstScreenshot.Count - 1]);
        }
        catch (Exception)
        {
            StartCoroutine(GoPopupScreenShot());
            yield break;
        }

        byte[] bt = new byte[fs.Length];

        try
        {
            fs.Read(bt, 0, (int)fs.Length);
        }
        catch (Exception)
        {
            StartCoroutine(GoPopupScreenShot());
            yield break;
        }

        m_texCapture.LoadImage(bt);
        m_texCapture.Apply();
        fs.Close();

        // The popup root is shown first, then the child. If the child component isn't found, the
        // texture is kept but not shown.
        UIControlManager.Instance.ShowPopupRoot(true);
        Capture_Popup comp = UIControlManager.Instance.ShowChild<Capture_Popup>("Popup_Capture", true);
        if (comp == null)
            yield break;

        comp.Img_Capture.texture = m_texCapture;
    }
}
