/*
 * Drives the options window. On enable it mirrors the option flags in GameScene.Instance.m_Option
 * as on/off labels with black or white button backgrounds. Each click handler flips a flag,
 * applies its side effect and redraws the same display. Cloud save and load post a form through
 * CWebManager and finish in response callbacks, which remove the cover shown before sending. Other
 * handlers open store pages, mail, the credit panel, the tutorial and the language popup.
 */
using System;
using System.Text;
using UnityEngine;
using UnityEngine.UI;





public class Option_Popup : WindowPanel
{
	public static bool           ad_view = false;
	public static bool       exp_unlock  = false;

    public Text Txt_BG;
    public Text Txt_Effect;
    public Text Txt_Shadow;

	public Text Txt_CloudSave;
	public Text Txt_CloudLoad;
	public Text Txt_Lang;
	public Text Txt_Recommend;
	public Text Txt_QnA;
	public Text Txt_Creater;
	public Text Txt_Guide;
	public Text Txt_Push;

    public GameObject objCredit;
    
    /// <summary>
    /// Static labels are set once here; the toggle labels are redrawn in OnEnable instead.
    /// </summary>
    void Awake()
    {
	    SetTextBase();
    }

    void SetTextBase(){
	    GameScene.Instance.SetText( Txt_CloudSave, 	100140 );
		GameScene.Instance.SetText( Txt_CloudLoad,  100141 );
		GameScene.Instance.SetText( Txt_Recommend, 	100142 );
		GameScene.Instance.SetText( Txt_QnA, 		100144 );
		GameScene.Instance.SetText( Txt_Creater, 	100146 );
		GameScene.Instance.SetText( Txt_Guide, 		100145 );
		GameScene.Instance.SetText( Txt_Lang, 		100213 );
    }

    /// <summary>
    /// The Bgm, Effect and Push helpers only redraw a label and colour here. ShadowOn and ShadowOff
    /// also write IsShadowOn back with its current value and reapply the light setting.
    /// </summary>
    void OnEnable()
    {
	    if( !GameScene.Instance.m_Option.IsBgOn       )   BgmOff();	   else  BgmOn();
	    if( !GameScene.Instance.m_Option.IsEffectOn   )   EffectOff(); else  EffectOn();
	    if( !GameScene.Instance.m_Option.IsShadowOn   )   ShadowOff(); else  ShadowOn();
	    if( !GameScene.Instance.m_Option.IsPushOn     )   PushOff();   else  PushOn();

		// The child named "Manager" is hidden every time the window is enabled.
		Util.Find_N_Active(TR, "Manager", false);
    }

    /// <summary>
    /// If the credit panel is showing, Esc closes only that panel, so a second Esc is needed to
    /// close the window.
    /// </summary>
    public override void Esc()
    {
	    if (objCredit.activeSelf)
	    {
		    CloseCredit();
	    }
	    else
	    {
		    Close();
	    }
    }
    
	
	
    /// <summary>
    /// Flips IsBgOn and pauses or resumes background music to match before redrawing the button.
    /// </summary>
    public void ClickBGBtn()
    {
        if( GameScene.Instance.m_Option.IsBgOn )
        {
            GameScene.Instance.m_Option.IsBgOn = false;
            SoundManager.Instance.PlayBgPause();

            BgmOff();
        }
        else
        {
            GameScene.Instance.m_Option.IsBgOn = true;
            SoundManager.Instance.PlayBgResume();

            BgmOn();
        }
    }

    /// <summary>
    /// Effect volume drops to 0 when turned off and goes back to a fixed 0.35 when turned on, so
    /// any other level is replaced by 0.35. AudioOptionPlayer.SOUND is then synced with the new
    /// flag.
    /// </summary>
    public void ClickEffectBtn()
    {
        if( GameScene.Instance.m_Option.IsEffectOn )
        {
            GameScene.Instance.m_Option.IsEffectOn = false;
            SoundManager.Instance.m_EffectVolume = 0.0f;

            EffectOff();
        }
        else
        {
            GameScene.Instance.m_Option.IsEffectOn = true;
            SoundManager.Instance.m_EffectVolume = 0.35f;
            EffectOn();
        }
        AudioOptionPlayer.SOUND = GameScene.Instance.m_Option.IsEffectOn;
    }

    /// <summary>
    /// Unlike the other toggles, this one writes its flag inside ShadowOff and ShadowOn, which also
    /// switch light shadows between None and Soft.
    /// </summary>
    public void ClickShadow()
    {
        if( GameScene.Instance.m_Option.IsShadowOn )
            ShadowOff();
        else
            ShadowOn();
    }

    public void ClickPush()
    {
        if( GameScene.Instance.m_Option.IsPushOn )
        {
            GameScene.Instance.m_Option.IsPushOn = false;
            PushOff();
        }
        else
        {
            GameScene.Instance.m_Option.IsPushOn = true;
            PushOn();
        }
    }

    /// <summary>
    /// Each Off helper shows its off label and paints the Image on the label's parent black; each
    /// On helper paints it white. The label's parent must carry an Image, because the colour is set
    /// on the GetComponent result directly.
    /// </summary>
    void ShadowOff()
    {
        GameScene.Instance.m_Option.IsShadowOn = false;
        SuperManager.ins.LightSetting( LightShadows.None );
        GameScene.Instance.SetText(Txt_Shadow, 100022);
        Txt_Shadow.transform.parent.gameObject.GetComponent<Image>().color = Color.black;
    }

    void ShadowOn()
    {
        GameScene.Instance.m_Option.IsShadowOn = true;
        SuperManager.ins.LightSetting( LightShadows.Soft );
        GameScene.Instance.SetText(Txt_Shadow, 100023);
        Txt_Shadow.transform.parent.gameObject.GetComponent<Image>().color = Color.white;
    }

    void EffectOff()
    {
        GameScene.Instance.SetText(Txt_Effect, 100024);
        Txt_Effect.transform.parent.gameObject.GetComponent<Image>().color = Color.black;
    }

    void EffectOn()
    {
        GameScene.Instance.SetText(Txt_Effect, 100025);
        Txt_Effect.transform.parent.gameObject.GetComponent<Image>().color = Color.white;
    }

    void BgmOff()
    {
		GameScene.Instance.SetText(Txt_BG, 100026);
        Txt_BG.transform.parent.gameObject.GetComponent<Image>().color = Color.black;
    }

    void BgmOn()
    {
		GameScene.Instance.SetText(Txt_BG, 100027);
        Txt_BG.transform.parent.gameObject.GetComponent<Image>().color = Color.white;
    }

    void PushOff()
    {
		GameScene.Instance.SetText( Txt_Push, 100228 );
        Txt_Push.transform.parent.gameObject.GetComponent<Image>().color = Color.black;
    }

    void PushOn()
    {
		GameScene.Instance.SetText( Txt_Push, 100229 );
        Txt_Push.transform.parent.gameObject.GetComponent<Image>().color = Color.white;
    }





	public void PopupLang()
	{
		UIControlManager.Instance.PopupLang(true);
	}

	/// <summary>
	/// Sends a "data_load" request keyed by the device's unique identifier; the purchase cover
	/// stays up until Response_Load closes it.
	/// </summary>
	public void LoadCloud(){
		string cmd = "data_load";
		UIControlManager.Instance.ShowPurchaseCover();
		string url = CWebManager.SERVER_URL;
        WWWForm form = new WWWForm();
        form.AddField( "cmd", cmd);
        form.AddField( "uid", SystemInfo.deviceUniqueIdentifier);
        StartCoroutine( CWebManager.Instance.Send2( new System.Collections.Generic.List<string>{ url }, form.data,  Response_Load, 0, 3 ) );
	}

	public void SaveCloud(){
		// The game is saved first so EX2ServerData.GetStringSave serialises current progress,
		// which is then posted as "data_save" under the same device identifier.
		GameScene.Instance.GameSave(true);
		string data = EX2ServerData.GetStringSave();
		string cmd = "data_save";
		UIControlManager.Instance.ShowPurchaseCover();
		string url = CWebManager.SERVER_URL;
        WWWForm form = new WWWForm();
        form.AddField( "cmd", cmd);
        form.AddField( "uid", SystemInfo.deviceUniqueIdentifier);
        form.AddField( "data", data );
        StartCoroutine( CWebManager.Instance.Send2( new System.Collections.Generic.List<string>{ url }, form.data,  Response_Save, 0, 3 ) );
	}

	/// <summary>
	/// The cover is removed for every response. The saved popup appears only when the JSON object
	/// has "rollback" and it parses to 0; any other value, or an empty response, shows nothing.
	/// </summary>
	public void Response_Save( string data){
		UIControlManager.Instance.ClosePurchaseCover();
		if (!String.IsNullOrEmpty(data))
		{
			var dic = (System.Collections.Generic.Dictionary<string, System.Object>) MiniJSONV.Json.Deserialize (data);
			if (dic.ContainsKey("rollback")){
				int r = int.Parse( dic["rollback"].ToString() );
				if (r == 0) {
					UIControlManager.Instance.ShowChild ("Popup_CloudSave", true, false);
				}
			}
		}
	}

	public void Response_Load( string data){
		UIControlManager.Instance.ClosePurchaseCover();
		if (!String.IsNullOrEmpty(data)){
			var dic = (System.Collections.Generic.Dictionary<string, System.Object>) MiniJSONV.Json.Deserialize (data);
			// The game reloads, the options window closes and the loaded popup appears only when
			// "data" is present and EX2ServerData.GetStringLoad returns true.
			if (dic.ContainsKey("data")) {
				string jsonData = dic["data"].ToString();
				bool r = EX2ServerData.GetStringLoad(jsonData);
				if (r) {
					GameScene.Instance.GameLoadBtn();
					UIControlManager.Instance.CloseOption();
					UIControlManager.Instance.ShowChild ("Popup_CloudLoad", true, false);
				}
			}
		}
	}

	public void SendMail(){
		Public_Argument.GET.SendMail();
	}

	public void SetGameRating()
	{
		Application.OpenURL("market://details?id=com.examplegames.myoasis");
	}

    public void RecommandGame()
    {
		Application.OpenURL("market://search?q=pub:Example Games Co.,Ltd.");
    }

    public void CloseCredit()
    {
        objCredit.SetActive(false);
    }

    public void OpenCredit()
    {
        objCredit.SetActive(true);
    }
    public void ShowTutorial()
    {
        TutorialManager tut = Util.Find_N_Get<TutorialManager>(UIControlManager.Instance.TR , "Panel_Tutorial", true);
        if(tut != null) tut.ShowTutorial();
    }
    

    /// <summary>
    /// Replaces every listener on the named child Button, and the new listener passes that button
    /// to the action. A null action leaves the button with no listener. A null transform, an empty
    /// name or a missing Button leaves everything unchanged.
    /// </summary>
    public void BtnSet(Transform tr, string child, Action<Button> action)
    {
	    if (tr == null || string.IsNullOrEmpty(child))
		    return;

	    // if not exit the click is not set
	    Button btn = Util.Find_N_Get<Button>(tr, child);
	    if (btn == null) return;

		btn.onClick.RemoveAllListeners();
		if (action != null)
			btn.onClick.AddListener(()=>{
				    action(btn);
			    });
    }

	string ByteToString(byte[] strByte)
	{
		return Encoding.UTF8.GetString(strByte);
	}
	byte[] StringToByte(string str)
	{
		return Encoding.UTF8.GetBytes(str);
	}
    private void CheckTwitter()
    {
	    // The Twitter button is shown only when LanguageSetting.GetLang() returns 2.
	    Util.Find_N_Active( TR, "Twitter", LanguageSetting.GetLang() == 2 );
    }

    private void CheckArchiev()
    {
		// The "Ach" child is always hidden.
		Util.Find_N_Active(TR, "Ach", false);
	}

    public void OpenTwitter()
    {
        Application.OpenURL(Public_Argument.GET.TWITTER);
    }

    /// <summary>
    /// Twitter and "Ach" visibility are rechecked after base.Open on every open.
    /// </summary>
    public override void Open()
    {
        base.Open();
        CheckTwitter();
        CheckArchiev();
    }

    public void PopUpManager()
    {

    }
}
