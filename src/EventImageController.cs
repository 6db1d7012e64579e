/*
 * Drives a camera-facing world icon that hosts one timed event at a time, either a music note or a
 * dialog bubble. setMusic or setDialog places it above a target collider and schedules CloseEvent.
 * Update keeps it facing the camera and, for music, grants the reward once the player's entered
 * notes contain the chosen code. Selected handles taps: music plays the code note by note, and a
 * dialog pays at once and spawns a fading chat bubble. Both rewards count toward achievements, add
 * bonus hearts and can unlock an artifact.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

using DG.Tweening;
using ScottGarland;
using Random = UnityEngine.Random;

public class EventImageController : MonoBehaviour
{
    /// <summary>
    /// Names both the layer that LAYER looks up and the tag that Start gives to the parent.
    /// </summary>
    public const string TAG = "Event";

    private static EventImageController instance;
    /// <summary>
    /// -1 means not yet resolved. LAYER and MASK fill these on first access and share them across
    /// all instances.
    /// </summary>
    private static int _layer = -1;
    private static int _mask = -1;

    private SpriteRenderer Icon;
    private BoxCollider Box;
    private GameObject g_obj;

    public bool isMusic;
    public bool isDialog;
    /// <summary>
    /// Key into Table.Data_MusicCode chosen by setMusic. Update matches its code against the
    /// entered notes, and Selected plays it.
    /// </summary>
    int g_MusicIndex;
    /// <summary>
    /// True while PlayMusicCode runs, so further taps do not start a second playback.
    /// </summary>
    bool g_isplaying;

    /// <summary>
    /// Local scale given to each spawned chat bubble after it is reparented under the UI.
    /// </summary>
    Vector3 originSize = new Vector3(1,1,1);

    public static int LAYER
    {
        get
        {
            if (_layer == -1)
            {
                // If no layer has this name, NameToLayer returns -1, so the lookup repeats on each
                // access.
                _layer = LayerMask.NameToLayer(TAG);
            }

            return _layer;
        }
    }

    public static int MASK
    {
        get
        {
            if (_mask == -1)
            {
                // One bit per layer index. For example, a layer index of 8 would give 1 << 8 =
                // 256.
                _mask = (1 << LAYER);
            }

            return _mask;
        }
    }

    public int GetMusicIndex()
    {
        return g_MusicIndex;
    }

    Transform _tr;
    public Transform TR
    {
        get
        {
            if (_tr == null)
            {
                _tr = transform;
            }

            return _tr;
        }
    }

    /// <summary>
    /// Adds the collider and sprite renderer and hides the object until setMusic or setDialog shows
    /// it. Both of those methods use Box and Icon, so Start must have run before either is called.
    /// </summary>
    void Start()
    {
        if (transform.parent != null)
        {
            transform.parent.gameObject.tag = TAG;
        }

        isMusic = false;
        isDialog = false;
        Box = gameObject.AddComponent<BoxCollider>();
        Icon = gameObject.AddComponent<SpriteRenderer>();
        gameObject.SetActive(false);
    }

    void Update()
    {
        Transform camTr = Camera.main.transform;
        TR.LookAt(camTr.localPosition);

        // SoundNote holds the notes the player entered, and Contains finds the code anywhere in
        // it; for example, entered "xabcy" contains code "abc". The reward closes the event and
        // clears SoundNote, so the same match does not fire twice.
        if (isMusic)
        {
            if (GameScene.Instance.SoundNote.Contains(Table.Data_MusicCode[g_MusicIndex].Code))
            {
                GetEventMusicReward();
            }
        }

    }

    /// <summary>
    /// Returns false and changes nothing when an event is already showing, root is null or root has
    /// no BoxCollider. Otherwise it enables that collider, shows the note icon above it, picks a
    /// music code allowed by the oasis level and schedules CloseEvent after g_EventEndMusic
    /// seconds.
    /// </summary>
    public bool setMusic(Transform root)
    {
        if (isMusic || isDialog)
            return false;
        if (root == null)
            return false;

        BoxCollider bc = root.GetComponent<BoxCollider>();
        
        if (bc == null)
            return false;
        else
         bc.enabled = true;

        // Centers the icon on the root's x and z, at the top of the root collider's bounds.
        transform.position = new Vector3(root.position.x, bc.bounds.max.y, root.position.z);
        // With the local scale at 1, as CloseEvent leaves it, the lossy scale equals the parent's,
        // so the world scale becomes 3. For example, a parent scale of 0.5 gives a local scale of
        // 6.
        transform.localScale = new Vector3(3/transform.lossyScale.x, 3/transform.lossyScale.y, 3/transform.lossyScale.y);

        SpriteRenderer p = GetComponent<SpriteRenderer>();
        if (p != null)
            p.flipX = true;

        int firstMusicIndex = 8000;
        int firstMusicLvKey = 7000;
        int musicIndexEnd = 0;

        // Puts the object on the layer that MASK selects.
        gameObject.layer = LAYER;
        gameObject.SetActive(true);
        Icon.sprite = (Sprite)Resources.Load("ui/btn_music", typeof(Sprite));
        // Sizes the collider to the sprite's bounds, so taps register on the visible icon.
        Box.size = Icon.sprite.bounds.size;

        // Raises the icon by half the sprite's height, then by 2 more units.
        Icon.transform.position += new Vector3(0, Icon.sprite.bounds.extents.y, 0);
        Icon.transform.position += new Vector3(0, 2.0f, 0);

        // Walks the level rows from key 7000 upward while each row's OasisLv is within the
        // player's oasis level, keeping the last passing row's Type as the exclusive end of the
        // music range. Missing keys are skipped, and the first row above the level stops the walk.
        // For example, rows 7000 and 7001 passing with types 8003 and 8005, then 7002 failing,
        // give an end of 8005.
        for (int i = 0; i < Table.Data_Music_Lv.Count; i++)
        {
            if (!Table.Data_Music_Lv.ContainsKey(firstMusicLvKey + i))
                continue;

            if (Table.Data_Music_Lv[firstMusicLvKey + i].OasisLv <= GameScene.Instance.OASIS_LV)
            {
                musicIndexEnd = Table.Data_Music_Lv[firstMusicLvKey + i].Type;
            }
            else
            {
                break;
            }
        }
        // Random.Range on ints excludes the upper bound. The index falls in [8000, musicIndexEnd).
        g_MusicIndex = Random.Range(firstMusicIndex, musicIndexEnd);
        isMusic = true;
        Invoke("CloseEvent", GameScene.Instance.g_EventEndMusic);
        return true;
    }

    /// <summary>
    /// Uses the same guards and placement as setMusic, but shows a bubble icon lifted by five
    /// half-heights and schedules CloseEvent after g_EventEndDialog seconds. The dialog line itself
    /// is chosen only when the icon is tapped.
    /// </summary>
    public bool setDialog(Transform root)
    {
        if (isDialog || isMusic)
            return false;
        if (root == null)
            return false;

        BoxCollider bc = root.GetComponent<BoxCollider>();
        if (bc == null)
            return false;
        else
            bc.enabled = true;

        transform.position = new Vector3(root.position.x, bc.bounds.max.y, root.position.z);
        transform.localScale = new Vector3(3/transform.lossyScale.x, 3/transform.lossyScale.y, 3/transform.lossyScale.y);

        gameObject.layer = LAYER;
        gameObject.SetActive(true);
        Icon.sprite = (Sprite)Resources.Load("ui/btn_bubble", typeof(Sprite));
        Box.size = Icon.sprite.bounds.size;
        Icon.transform.position += new Vector3(0, Icon.sprite.bounds.extents.y * 5, 0);

        isDialog = true;
        Invoke("CloseEvent", GameScene.Instance.g_EventEndDialog);
        return true;
    }

    /// <summary>
    /// Returns true when an EventSystem raycast at the mouse position hits any UI element. Selected
    /// uses this to ignore taps that land on UI.
    /// </summary>
    public static bool IsPointerOverUIObject()
    {
        PointerEventData eventDataCurrentPosition = new PointerEventData(EventSystem.current);
        eventDataCurrentPosition.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        List<RaycastResult> results = new List<RaycastResult>();
        EventSystem.current.RaycastAll(eventDataCurrentPosition, results);
        return results.Count > 0;
    }

    /// <summary>
    /// Taps over UI are ignored. A music tap while nothing plays spawns a note effect and starts
    /// PlayMusicCode, and the reward comes later from Update. A dialog tap pays at once, which also
    /// closes the event, then spawns a chat bubble over the icon.
    /// </summary>
    public void Selected()
    {
        GameObject effect = GameObject.FindGameObjectWithTag("Effect");
        if (!IsPointerOverUIObject())
        {
            if (isMusic)
            {
                if (!g_isplaying)
                {
                    // Projects the icon's screen point through the Effect-tagged camera at depth
                    // 25, so the note effect appears over the icon.
                    Vector3 wp = Camera.main.WorldToScreenPoint(TR.position);
                    Vector3 wTp = effect.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(wp.x, wp.y, 25));
                    GameObject eff = ResourceManager.Clone("ObjectNotes");
                    if (eff != null)
                    {
                        eff.transform.position = wTp;
                    }
                    StartCoroutine("PlayMusicCode", Table.Data_MusicCode[g_MusicIndex].Code);
                    UIControlManager.Instance.UpdateActiveTutorial(false, ActTutoMgr.eTRIGGER.MUSIC);
                }
            }
            else if (isDialog)
            {
                // The reward is paid before the bubble is built, so a missing Chat prefab or child
                // still pays it.
                GetEventDialogReward();
                CancelInvoke("CloseEvent");
                GameObject dialog;
                int dialogKey;
                Camera UICam = GameObject.FindWithTag("Effect").GetComponent<Camera>();
                int dialogNum = 0;
                // A pending interstitial flag is used up by this tap: the bubble uses the ad
                // prefab and an ad dialog line, and the next tap returns to the normal table.
                if (GameScene.Instance.g_InterstitialAD)
                {
                    GameScene.Instance.g_InterstitialAD = false;
                    dialog = ResourceManager.Clone("ChatAd");
                    // Random.Range excludes its upper bound, so with 4 ad rows the key is one of
                    // 9100 to 9103. The lookup relies on the keys running contiguously from 9100.
                    dialogKey = Random.Range(0, Table.Data_Dialog_Ad.Count) + 9100;
                    dialogNum = Table.Data_Dialog_Ad[dialogKey].Info;
                }
                else
                {
                    dialog = ResourceManager.Clone("Chat");
                    dialogKey = Random.Range(0, Table.Data_Dialog.Count) + 9000;
                    dialogNum = Table.Data_Dialog[dialogKey].Info;
                }
                
                if (dialog == null)
                    return;
                dialog.transform.SetParent(UIControlManager.Instance.transform);
                // As the first sibling, the bubble is drawn beneath the other UI children.
                dialog.transform.SetAsFirstSibling();
                dialog.transform.localScale = originSize;

                // Maps the icon's viewport position in the main camera to the same viewport point
                // of the UI camera, so the bubble sits over the icon on screen.
                Vector3 newPos = UICam.ViewportToWorldPoint(Camera.main.WorldToViewportPoint(TR.position));
                dialog.transform.position = newPos;

                Transform Txt_T = dialog.transform.FindChild("Text");
                Transform Img_T = dialog.transform.FindChild("Image");
                if (Txt_T == null || Img_T == null)
                    return;

                Text Txt_txt = Txt_T.GetComponent<Text>();
                Image Img_img = Img_T.GetComponent<Image>();
                if (Txt_txt == null || Img_img == null)
                    return;

                GameScene.Instance.SetText(Txt_txt, dialogNum);
                
                // The zero-duration fade sets alpha to 0 at once, and the second call fades it
                // back up over 0.5 s.
                Txt_txt.CrossFadeAlpha(0, 0, false);
                Txt_txt.CrossFadeAlpha(1, 0.5f, false);

                // For the listed languages, the text may overflow vertically and keeps a minimum
                // best-fit size of 20 instead of 2.
                bool isLongLang = CheckLongLanguage();
                Txt_txt.verticalOverflow = (isLongLang ? VerticalWrapMode.Overflow : VerticalWrapMode.Truncate);
                Txt_txt.resizeTextMinSize = (isLongLang ? 20 : 2);
                
                Img_img.CrossFadeAlpha(0, 0, false);
                Img_img.CrossFadeAlpha(1, 0.5f, false);
            }
        }
    }

    bool CheckLongLanguage()
    {
        SystemLanguage language = LanguageSetting.GetSystemLang();
        return language == SystemLanguage.Japanese || language == SystemLanguage.ChineseSimplified || language == SystemLanguage.Chinese || language == SystemLanguage.Thai;
    }

    /// <summary>
    /// Spawns three heart effects at the icon's screen position, projected through the Effect
    /// camera at depth 20.
    /// </summary>
    void PlayReardEffect()
    {
        GameObject effect = GameObject.FindGameObjectWithTag("Effect");

        Vector3 wp = Camera.main.WorldToScreenPoint(TR.position);
        Vector3 wTp = effect.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(wp.x, wp.y, 20));

        GameObject eff = null;
        for(int i = 0;i<3;i++)
        {
            eff = ResourceManager.Clone("Hearts");
            if (eff != null)
            {
                eff.transform.position = wTp;
            }
        }
    }

    /// <summary>
    /// Unregisters from GameScene, clears both event flags and the playing flag, hides the object
    /// and resets the scale to 1. The next placement's scale calculation depends on that reset.
    /// </summary>
    public void CloseEvent()
    {
        // A bubble closed before its timeout drops that timeout, so it cannot close a later event.
        CancelInvoke("CloseEvent");
        GameScene.Instance.RemoveEvent(this);
        isMusic = false;
        isDialog = false;
        g_isplaying = false;
        gameObject.SetActive(false);
        TR.localScale = new Vector3(1, 1, 1);
    }

    /// <summary>
    /// Counts a played code and reports note achievements 730 to 734. It adds bonus hearts, closes
    /// the event and clears the entered notes. Once the count reaches Artifact10's UnlockType, it
    /// also sets that artifact to level 0, provided it is still locked.
    /// </summary>
    public void GetEventMusicReward()
    {
        BigInteger gainAmount = new BigInteger();

        GameScene.Instance.m_Achievement.PlayNoteCount++;
        // The loop reports each achievement id whose threshold the count has reached and records the
        // highest. Ids at or below the one already recorded are skipped.
        for (int i = 730; i <= 734; i++)
        {
            if (playnoteAch >= i)
                continue;
            if (GameScene.Instance.m_Achievement.PlayNoteCount >= Table.Data_Achieve[i].Value)
            {
                GameServiceManager.Instance.UnlockAchievement(i);
                playnoteAch = i;
            }
        }

        // Pays 30 times the sum of tap, seed and per-second hearts. For example, tap 5, seed 2 and
        // 3 per second give (5 + 2 + 3) * 30 = 300, and an Artifact16 effect of 4 adds 5 * 4 for a
        // total of 320.
        gainAmount = ((Heart.TapHeart + Heart.SeedValue + GameScene.Instance.GetTotalHeartPerSec())) * 30;
        if (GameScene.Instance.m_ArtifactData.Artifact16Lv > 0)
                gainAmount += Heart.TapHeart * (int)GameScene.Instance.m_ArtifactData.Artifact16Effect;

        CalcSystem.Instance.CheckCalcType((int)eCASH.TYPE_BONUSHEART, gainAmount);

        SoundManager.PlayEffect("get");

        PlayReardEffect();
        CloseEvent();
        GameScene.Instance.SoundNote = string.Empty;
        if (GameScene.Instance.IsArtifactLocked(ArtifactTabIndex2.Artifact10) && GameScene.Instance.m_Achievement.PlayNoteCount >= Table.Data_Artifact[(int)ArtifactTabIndex2.Artifact10].UnlockType)
        {
            Notice_Popup Raindrop = UIControlManager.Instance.ShowPopupNotice();
            if (Raindrop != null)
                Raindrop.SetDataArtifact((int)ArtifactTabIndex2.Artifact10);
            GameScene.Instance.SetArtifactLevel(ArtifactTabIndex2.Artifact10, 0);
        }

        UIControlManager.Instance.UpdateActiveTutorial(false, ActTutoMgr.eTRIGGER.MUSIC_PLAY);
    }
    /// <summary>
    /// Mirrors the music reward for dialogs: it counts the tap, reports achievements 735 to 739,
    /// pays 10 times the heart sum plus the Artifact18 bonus, and closes the event. Artifact11
    /// unlocks when the count reaches its UnlockType. SoundNote and the tutorial are left
    /// untouched.
    /// </summary>
    public void GetEventDialogReward()
    {
        BigInteger gainAmount = new BigInteger();

        GameScene.Instance.m_Achievement.TapDialogCount++;
        for (int i = 735; i <= 739; i++)
        {
            if (dialogAch >= i)
                continue;
            if (GameScene.Instance.m_Achievement.TapDialogCount >= Table.Data_Achieve[i].Value)
            {
                GameServiceManager.Instance.UnlockAchievement(i);
                dialogAch = i;
            }
        }

        gainAmount = ((Heart.TapHeart + Heart.SeedValue + GameScene.Instance.GetTotalHeartPerSec())) * 10;
        if (GameScene.Instance.m_ArtifactData.Artifact18Lv > 0)
                gainAmount += Heart.TapHeart * (int)GameScene.Instance.m_ArtifactData.Artifact18Effect;

        CalcSystem.Instance.CheckCalcType((int)eCASH.TYPE_BONUSHEART, gainAmount);

        SoundManager.PlayEffect("get");

        PlayReardEffect();
        CloseEvent();
        if (GameScene.Instance.IsArtifactLocked(ArtifactTabIndex2.Artifact11) && GameScene.Instance.m_Achievement.TapDialogCount >= Table.Data_Artifact[(int)ArtifactTabIndex2.Artifact11].UnlockType)
        {
            Notice_Popup Coupon = UIControlManager.Instance.ShowPopupNotice();
            if (Coupon != null)
                Coupon.SetDataArtifact((int)ArtifactTabIndex2.Artifact11);
            GameScene.Instance.SetArtifactLevel(ArtifactTabIndex2.Artifact11, 0);
        }
    }

    /// <summary>
    /// After 0.1 s, plays one note per character of code with 0.6 s of real time between notes. A
    /// 4-note code therefore keeps g_isplaying set for about 0.1 + 4 * 0.6 = 2.5 s. Realtime waits
    /// keep the pace when the time scale changes.
    /// </summary>
    IEnumerator PlayMusicCode(string code)
    {
        int count = code.Length;
        g_isplaying = true;
        yield return new WaitForSecondsRealtime(0.1f);

        for(int i=0; i< count; i++)
        {
            // Each pass takes the first character and removes it from the local copy. The count
            // was fixed before the loop, so every character is played once.
            string NoteSet = code[0].ToString();
            code = code.Remove(0, 1);
            SoundManager.PlayAction(NoteSet);
            // With the music helper on, each note also shows its visual effect.
            if (GameScene.Instance.bMusicHelper)
                GameScene.Instance.NoteEffect(NoteSet);
            yield return new WaitForSecondsRealtime(0.6f);
        }

        g_isplaying = false;
    }

    /// <summary>
    /// Highest note achievement id this instance has reported, and dialogAch likewise for dialogs.
    /// Both start at 0, so the first reward checks every id in the range.
    /// </summary>
    int playnoteAch;
    int dialogAch;
}
