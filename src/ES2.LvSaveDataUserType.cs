/*
 * Converts LvSaveData to and from an ES2 stream of 36 values, each identified by its position. The
 * stream holds eleven ints from OasisLv to MirageLv, then ten (int level, bool auto) pairs for
 * Quest1 to Quest10, then QuestBonus, then four Explore levels. Write and the two-argument Read
 * list these in the same order, and the one-argument Read calls the latter on a new instance.
 */
using UnityEngine;

/*
ES2 Warning!
Please do not modify this file since it is generated automatically by the system.
*/

public class ES2UserType_LvSaveData : ES2Type
{
	public ES2UserType_LvSaveData() : base(typeof(LvSaveData)){}

	public override void Write(object obj, ES2Writer writer)
	{
		LvSaveData data = (LvSaveData)obj;
		writer.Write<int>(data.OasisLv);
		writer.Write<int>(data.BeforeOasisLv);
		writer.Write<int>(data.SeedLv);
		writer.Write<int>(data.CloudLv);
		writer.Write<int>(data.WaterholeLv);
		writer.Write<int>(data.RainLv);
		writer.Write<int>(data.WindLv);
		writer.Write<int>(data.GoddessLv);
		writer.Write<int>(data.SpringLv);
		writer.Write<int>(data.FlowerLv);
		writer.Write<int>(data.MirageLv);
		// Quest values alternate between int and bool, so Quest1Lv is the 12th value and
		// Quest1Auto the 13th. A new quest field must keep this interleaving in Read as well.
		writer.Write<int>(data.Quest1Lv);
		writer.Write<bool>(data.Quest1Auto);
		writer.Write<int>(data.Quest2Lv);
		writer.Write<bool>(data.Quest2Auto);
		writer.Write<int>(data.Quest3Lv);
		writer.Write<bool>(data.Quest3Auto);
		writer.Write<int>(data.Quest4Lv);
		writer.Write<bool>(data.Quest4Auto);
		writer.Write<int>(data.Quest5Lv);
		writer.Write<bool>(data.Quest5Auto);
		writer.Write<int>(data.Quest6Lv);
		writer.Write<bool>(data.Quest6Auto);
		writer.Write<int>(data.Quest7Lv);
		writer.Write<bool>(data.Quest7Auto);
		writer.Write<int>(data.Quest8Lv);
		writer.Write<bool>(data.Quest8Auto);
		writer.Write<int>(data.Quest9Lv);
		writer.Write<bool>(data.Quest9Auto);
		writer.Write<int>(data.Quest10Lv);
		writer.Write<bool>(data.Quest10Auto);
		// QuestBonus sits between the quest pairs and the explore levels, at position 32 (11 ints
		// plus 20 pair values come before it).
		writer.Write<int>(data.QuestBonus);
		// The four explore levels close the record as values 33 to 36.
		writer.Write<int>(data.Explore1Lv);
		writer.Write<int>(data.Explore2Lv);
		writer.Write<int>(data.Explore3Lv);
		writer.Write<int>(data.Explore4Lv);
	}

	public override object Read(ES2Reader reader)
	{
		LvSaveData instance = new LvSaveData();
		Read(reader, instance);
		return instance;
	}

	/// <summary>
	/// Overwrites every field of c, so no value set before the call survives a load.
	/// </summary>
	public override void Read(ES2Reader reader, object c)
	{
		LvSaveData data = (LvSaveData)c;
		data.OasisLv = reader.Read<int>();
		data.BeforeOasisLv = reader.Read<int>();
		data.SeedLv = reader.Read<int>();
		data.CloudLv = reader.Read<int>();
		data.WaterholeLv = reader.Read<int>();
		data.RainLv = reader.Read<int>();
		data.WindLv = reader.Read<int>();
		data.GoddessLv = reader.Read<int>();
		data.SpringLv = reader.Read<int>();
		data.FlowerLv = reader.Read<int>();
		data.MirageLv = reader.Read<int>();
		data.Quest1Lv = reader.Read<int>();
		// Reading this as an int instead of a bool would misread everything after it, because
		// values are matched only by position.
		data.Quest1Auto = reader.Read<bool>();
		data.Quest2Lv = reader.Read<int>();
		data.Quest2Auto = reader.Read<bool>();
		data.Quest3Lv = reader.Read<int>();
		data.Quest3Auto = reader.Read<bool>();
		data.Quest4Lv = reader.Read<int>();
		data.Quest4Auto = reader.Read<bool>();
		data.Quest5Lv = reader.Read<int>();
		data.Quest5Auto = reader.Read<bool>();
		data.Quest6Lv = reader.Read<int>();
		data.Quest6Auto = reader.Read<bool>();
		data.Quest7Lv = reader.Read<int>();
		data.Quest7Auto = reader.Read<bool>();
		data.Quest8Lv = reader.Read<int>();
		data.Quest8Auto = reader.Read<bool>();
		data.Quest9Lv = reader.Read<int>();
		data.Quest9Auto = reader.Read<bool>();
		data.Quest10Lv = reader.Read<int>();
		data.Quest10Auto = reader.Read<bool>();
		data.QuestBonus = reader.Read<int>();
		data.Explore1Lv = reader.Read<int>();
		data.Explore2Lv = reader.Read<int>();
		data.Explore3Lv = reader.Read<int>();
		data.Explore4Lv = reader.Read<int>();
	}
}
