/*
 * Touchable element that, on a pointer press, shows an interstitial ad through GameScene and then
 * destroys its own GameObject.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ChatAd : MonoBehaviour, IPointerDownHandler
{
    bool isFirst = false;

    private void Update()
    {
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        GameScene.Instance.ShowInterstitialAD();
        Destroy(this.gameObject);
    }

    void OnEnable()
    {
        isFirst = false;
    }
}
