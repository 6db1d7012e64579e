/*
 * Numbers quests from MenuIndex.Quest × 100, so Quest1 is 200 and Max is 210.
 */
using UnityEngine;
using UnityEngine.UI;

public enum QuestTabIndex
{
	Quest1 = (int)MenuIndex.Quest * 100,
	Quest2,
	Quest3,
	Quest4,
	Quest5,
	Quest6,
	Quest7,
	Quest8,
	Quest9,
	Quest10,
	Max
}
