/*
 * Keeps the last-awakened instance as a singleton holding four skill buttons; static lookups map
 * indices 0–3 to skill1–skill4 and return false or null for other indices or before Awake.
 */
using UnityEngine;

public class SkillButtonManager : MonoBehaviour
{
	private static SkillButtonManager instance;
	public static SkillButtonManager Instance { get { return instance; } }
	void Awake() { instance = this; }

	public static bool IsSkillOn(int zero_idx) {
		if (instance == null) return false;
		switch (zero_idx) {
			case 0: return instance.skill1.IS_ON;
			case 1: return instance.skill2.IS_ON;
			case 2: return instance.skill3.IS_ON;
			case 3: return instance.skill4.IS_ON;
		}
		return false;
	}

	public static SkillButtonControler GetSkillButton(int zero_idx) {
		if (instance == null) return null;
		switch (zero_idx) {
			case 0: return instance.skill1;
			case 1: return instance.skill2;
			case 2: return instance.skill3;
			case 3: return instance.skill4;
		}
		return null;
	}

	public SkillButtonControler skill1;
	public SkillButtonControler skill2;
	public SkillButtonControler skill3;
	public SkillButtonControler skill4;

	/// <summary>
	/// Both loops call every button, so all four fields must be assigned.
	/// </summary>
	public void StopAllSkill() {
		skill1.StopSkill();
		skill2.StopSkill();
		skill3.StopSkill();
		skill4.StopSkill( );
	}

	public void SaveAllSkill() {
		skill1.SaveAllTime();
		skill2.SaveAllTime();
		skill3.SaveAllTime();
		skill4.SaveAllTime();
	}
}
