/*
 * Numbers shop tabs from MenuIndex.Shop × 100, so FreeGem is 600 and Max is 611.
 */
using UnityEngine;
using UnityEngine.UI;

public enum GemShopTabIndex
{
    FreeGem = (int)MenuIndex.Shop * 100,
	GemPkg,
	PiecePkg,
    HeartPkg,
    Gem100,
    Gem600,
    Gem1300,
    Gem3500,
    Gem7500,
	Gem20000,
    BuyAdsOff,
	Max
}
