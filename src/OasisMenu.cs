using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Each tab enum starts at its menu value times 100. Reordering these members renumbers every tab.
/// </summary>
public enum MenuIndex
{
	/// <summary>
	/// The count starts at 1, so no tab range begins at 0.
	/// </summary>
	Oasis = 1,       //!< 오아시스
	Quest,	     //!< 퀘스트
	Explore,	//!< 탐색
    Artifact,	    //!< 아티팩트
	Heart,		//!< 심상
	Shop,		//!< 상점
	Max
}

public enum OasisTapIndex
{
	/// <summary>
	/// The values run from 100 (Oasis) to 109 (Mirage). A menu needs fewer than 100 tabs, or its
	/// range runs into the next menu's.
	/// </summary>
	Oasis = (int)MenuIndex.Oasis * 100, //!< 오아시스
	Seed,		//!< 씨앗
	Cloud,		//!< 구름
	Waterhole,	//!< 웅덩이
	Rain,		//!< 비
	Wind,		//!< 바람
	Goddess,	//!< 여신
	Spring,		//!< 샘
	Flower,		//!< 꽃
	Mirage,		//!< 신기루
	Max
}
