/*
 * Confirms an oasis reset. SetData stores the chosen land and shows the oasis level, artifact
 * count and total pieces. ClickReset then credits those pieces and starts the reset.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResetPopup : WindowPanel
{
    public Text Txt_Oasis;
    public Text Txt_Total;
    public Text Txt_Artifact;

    public Button Btn_Reset;

    [HideInInspector]
    public int g_TotalPieces = 0;
    
    private Land land;

    /// <summary>
    /// A null land is accepted, but ClickReset then returns without doing anything.
    /// </summary>
    public void SetData( Land l = null )
    {
        land = l;
        
	    int count;
	    g_TotalPieces = GameScene.Instance.CalcRestPiece( out count );

	    GameScene.Instance.SetText( Txt_Oasis,    100036, GameScene.Instance.OASIS_LV );
	    GameScene.Instance.SetText( Txt_Artifact, 100037, count );

        Util.SetText(Txt_Total, g_TotalPieces.ToString());
    }

    public void ClickReset()
    {
	    if( land == null )
		    return;
		
        Btn_Reset.GetComponent<Animator>().Play("Click");
        UIControlManager.Instance.TouchMenuSound();

        // 영토 설정 : Root 항목을 리셋하므로, 반드시 Land 설정 후 들어가야 한다.
	    GameScene.Instance.SELECT_LAND = land.Num;

        // 새벽 우주 조각으로 획득하자
		CalcSystem.Instance.SAVE_PIECE += g_TotalPieces;
        // The popup is closed, and the pieces credited, before CustomReset runs.
        Close();

        // Reset
        SuperManager.ins.CustomReset(0.0f);
    }

    public void ClosePopup()
    {
        Close();
    }
}
