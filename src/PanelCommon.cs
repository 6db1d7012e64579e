/*
 * Base behaviour for UI panels: subclasses override the empty virtual hooks, and the base only
 * hides or shows a child object named "New".
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelCommon : MonoBehaviour
{
    public Button Btn;
    public GameObject Disable;
    [HideInInspector] public int g_ListIndex;//同類型的第幾個

    public virtual void CheckBtnInteractable()
    {
        Util.Find_N_Active(transform, "New", false);
    }
    public virtual void UpdatePanelData()
    {
    }
    public void PlayBtnAni(string name)
    {
        if (Btn == null || string.IsNullOrEmpty(name))
            return;
    }
    public virtual void SetData(int idx)
    {
    }
    public virtual void UpdateCost()
    {
    }
    public virtual void OnUpdate()
    {
    }
    public virtual void UpdateNewPoint(MenuIndex idx)
    {
        // The "New" child is visible only when UpdatePoint.IsPoint reports a point for this menu
        // index and this panel's g_ListIndex.
        Util.Find_N_Active(transform, "New", UpdatePoint.IsPoint(idx, g_ListIndex));
    }
}
