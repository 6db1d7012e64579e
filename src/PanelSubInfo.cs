/*
 * Switches the sub-info panel between three views: oasis, quest and artifact. Each method
 * activates one child object, hides the other two, and fills that view's labels through
 * GameScene.Instance.SetText. The values come from CalcSystem, GameScene and the artifact data,
 * formatted with GetBigIntStr.
 */
using UnityEngine;

public class PanelSubInfo : MonoBehaviour
{
    public GameObject objOasis;
    public GameObject objQuest;
    public GameObject objArtifact;
    public GameObject Btn;
    public UnityEngine.UI.Text Text_Seed;

    public UnityEngine.UI.Text Text_Tap;

    public UnityEngine.UI.Text Text_Heart;

    public UnityEngine.UI.Text Text_Bonus;
    public UnityEngine.UI.Text Text_Count;

    public void SetOasisSubInfo()
    {
        objOasis.SetActive(true);
        objQuest.SetActive(false);
        objArtifact.SetActive(false);
        // The shared Btn is shown in the oasis and quest views and hidden in the artifact view.
        Btn.SetActive(true);

        GameScene.Instance.SetText(Text_Seed, 
				100028, Public_Argument.GET.GetBigIntStr( CalcSystem.Instance.SEED_HEART, false ));
			
		GameScene.Instance.SetText(Text_Tap, 
				100029, Public_Argument.GET.GetBigIntStr( CalcSystem.Instance.TAP_HEART , false));
    }

    public void SetQuestSubInfo()
    {
        objOasis.SetActive(false);
        objQuest.SetActive(true);
        objArtifact.SetActive(false);
        Btn.SetActive(true);

			var heartPerSec = Public_Argument.GET.GetBigIntStr(GameScene.Instance.GetTotalHeartPerSec(false), false);
			GameScene.Instance.SetText(Text_Heart, 
					100030, heartPerSec);
    }
    
    public void SetArtifactSubInfo()
    {
        objOasis.SetActive(false);
        objQuest.SetActive(false);
        objArtifact.SetActive(true);
        Btn.SetActive(false);

		// The count label gets two values: the achieved artifact count and the artifact table's
		// size minus 5.
		GameScene.Instance.SetText(Text_Count, 
				100031
				,GameScene.Instance.m_Achievement.ArtifactCount
				,Table.Data_Artifact.Count - 5);

		GameScene.Instance.SetText(Text_Bonus,
				100032, Public_Argument.GET.GetBigIntStr(GameScene.Instance.m_ArtifactData.ArtifactTotalHeartEffect, false) );
    }
}
