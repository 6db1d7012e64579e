/*
 * Numbers tabs from MenuIndex.Heart × 100, so FreeHeart is 500 and Max is 507.
 */
using UnityEngine;
using UnityEngine.UI;

public enum HeartShopTabIndex
{
	FreeHeart = (int)MenuIndex.Heart * 100,
	MusicHelper,
	CoolTime,
	HeartBoost,
	Ssandwatch,
	Bsandwatch,
	RewardReset,
	Max
}
