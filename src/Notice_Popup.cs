/*
 * Fills one reusable notice window for several kinds of reward or purchase result and binds its OK
 * button. Each SetData method sets the title, icon, name and info through
 * GameScene.Instance.SetText with numeric text ids, or with a literal string for amounts. It then
 * clears the OK button's listeners before adding one, so calling a SetData method again on the
 * same window replaces the old handler instead of stacking it. Every OK handler ends by closing
 * the window.
 */
using UnityEngine;
using UnityEngine.UI;
using ScottGarland;

/// <summary>
/// 알림창 팝업(Popup_Notice)
/// </summary>
public class Notice_Popup : WindowPanel
{
    //타이틀
    public Text Txt_Title;
    //이름
    public Text Txt_Name;
    //정보
    public Text Txt_Info;
    //아이콘 이미지
    public Image Img_Icon;
    //확인 버튼
    public Button Btn_OK;

    /// <summary>
    /// The artifact number is used both as the key into Table.Data_Artifact for the icon and as the
    /// text id passed for the name.
    /// </summary>
    public void SetDataArtifact(int num)
    {
        GameScene.Instance.SetText(Txt_Title, 100015);
        // Resources.Load returns null for a path it cannot find, which leaves the image without a
        // sprite.
        Img_Icon.sprite = (Sprite)Resources.Load(Table.Data_Artifact[num].IconName, typeof(Sprite));
        GameScene.Instance.SetText(Txt_Name, num);
        GameScene.Instance.SetText(Txt_Info, 100016);
        Btn_OK.onClick.RemoveAllListeners();
        Btn_OK.onClick.AddListener(() => ClickArtifact());
    }
    public void SetDataHeart(BigInteger heart)
    {
        GameScene.Instance.SetText(Txt_Title, 100017);
        Img_Icon.sprite = (Sprite)Resources.Load("ui/store_heart01", typeof(Sprite));
        // The name line shows the heart amount as a formatted big-number string instead of a text
        // id.
        Txt_Name.SetText(Public_Argument.GET.GetBigIntStr(heart, false));
        GameScene.Instance.SetText(Txt_Info, 100018);
        Btn_OK.onClick.RemoveAllListeners();
        Btn_OK.onClick.AddListener(() => ClickHeart(heart));
    }
    /// <summary>
    /// 젬 리셋 보상표시
    /// </summary>
    /// <param name="gem"></param>
    public void SetDataResetGem(int gem)
    {
        GameScene.Instance.SetText(Txt_Title, 100017);
        Img_Icon.sprite = (Sprite)Resources.Load("ui/store_heart07", typeof(Sprite));
        Txt_Name.SetText(gem.ToString());
        GameScene.Instance.SetText(Txt_Info, 100234);
        Btn_OK.onClick.RemoveAllListeners();
        // Unlike the other variants, OK closes directly instead of going through a Click method.
        Btn_OK.onClick.AddListener(() => Close());
    }
    public void SetDataGem(int gem)
    {
        GameScene.Instance.SetText(Txt_Title, 100017);
        Img_Icon.sprite = (Sprite)Resources.Load("ui/store_gem01", typeof(Sprite));
        Txt_Name.SetText(gem.ToString());
        GameScene.Instance.SetText(Txt_Info, 100019);
        Btn_OK.onClick.RemoveAllListeners();
        Btn_OK.onClick.AddListener(() => ClickGem(gem));
    }
    /// <summary>
    /// Maps a store product id to a GemShopTabIndex row, then shows that row's icon and uses the
    /// row index as the name text id. An id with no matching case leaves ID at 0, so row 0 of
    /// Table.Data_ShopGem is shown.
    /// </summary>
    public void SetDataShop(string id)
    {
        int ID = 0;

        switch (id)
        {
            case "myoasis.100gem":
                ID = (int)GemShopTabIndex.Gem100;
                break;
            case "myoasis.600gem":
                ID = (int)GemShopTabIndex.Gem600;
                break;
            case "myoasis.1300gem":
                ID = (int)GemShopTabIndex.Gem1300;
                break;
            case "myoasis.2800gem":
                ID = (int)GemShopTabIndex.Gem3500;
                break;
            case "myoasis.7500gem":
                ID = (int)GemShopTabIndex.Gem7500;
                break;
            case "myoasis.piecepkg":
                ID = (int)GemShopTabIndex.PiecePkg;
                break;
            case "myoasis.heartpkg":
                ID = (int)GemShopTabIndex.HeartPkg;
                break;
            case "myoasis.20000gem":
                ID = (int)GemShopTabIndex.Gem20000;
                break;
            case "myoasis.gempkg":
                ID = (int)GemShopTabIndex.GemPkg;
                break;
            case "myoasis.removeads":
                ID = (int)GemShopTabIndex.BuyAdsOff;
                break;
        }

        GameScene.Instance.SetText(Txt_Title, 100017);
        Img_Icon.sprite = (Sprite)Resources.Load(Table.Data_ShopGem[ID].IconName, typeof(Sprite));
        GameScene.Instance.SetText(Txt_Name, ID);
        GameScene.Instance.SetText(Txt_Info, 100020);
        Btn_OK.onClick.RemoveAllListeners();
        Btn_OK.onClick.AddListener(() => ClickShop());
    }
    /// <summary>
    /// Always shows the HeartPkg shop row with its own info text id, and closes on OK like
    /// SetDataShop.
    /// </summary>
    public void RestoreDataShop()
    {
        int ID = (int)GemShopTabIndex.HeartPkg;

        GameScene.Instance.SetText(Txt_Title, 100017);
        Img_Icon.sprite = (Sprite)Resources.Load(Table.Data_ShopGem[ID].IconName, typeof(Sprite));
        GameScene.Instance.SetText(Txt_Name, ID);
        GameScene.Instance.SetText(Txt_Info, 100021);
        Btn_OK.onClick.RemoveAllListeners();
        Btn_OK.onClick.AddListener(ClickShop);
    }
    /// <summary>
    /// [확인] 버튼을 클릭해서 창닫기
    /// </summary>
    public void ClickHeart(BigInteger heart)
    {
        Close();
    }
    public void ClickGem(int gem)
    {
        Close();
    }
    /// <summary>
    /// [확인] 버튼을 클릭해서 창닫기
    /// </summary>
    public void ClickArtifact()
    {
        Close();
    }
    public void ClickShop()
    {
        Close();
    }
}
