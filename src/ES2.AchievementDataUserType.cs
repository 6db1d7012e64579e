/*
 * Saves and loads an AchievementData as nine int counters for Easy Save 2. Write puts them out in
 * one fixed order, and Read(reader) fills a new instance through Read(reader, object), which takes
 * them back in that same order.
 */
using UnityEngine;

public class ES2UserType_AchievementData : ES2Type
{
	public ES2UserType_AchievementData() : base(typeof(AchievementData)){}

	public override void Write(object obj, ES2Writer writer)
	{
		AchievementData data = (AchievementData)obj;
		writer.Write<int>(data.TapCount);
		writer.Write<int>(data.ResetCount);
		writer.Write<int>(data.UsingSeedCount);
		writer.Write<int>(data.TotalSeedCount);
		writer.Write<int>(data.ExploreCount);
		writer.Write<int>(data.ArtifactCount);
		writer.Write<int>(data.PlayNoteCount);
		writer.Write<int>(data.TapDialogCount);
		writer.Write<int>(data.GetBonusCount);
	}

	public override object Read(ES2Reader reader)
	{
		AchievementData instance = new AchievementData();
		Read(reader, instance);
		return instance;
	}

	/// <summary>
	/// Values come back by position only, so this list must match Write line for line. Swapping two
	/// lines on one side would move ResetCount's value into TapCount.
	/// </summary>
	public override void Read(ES2Reader reader, object c)
	{
		AchievementData data = (AchievementData)c;
		data.TapCount = reader.Read<int>();
		data.ResetCount = reader.Read<int>();
		data.UsingSeedCount = reader.Read<int>();
		data.TotalSeedCount = reader.Read<int>();
		data.ExploreCount = reader.Read<int>();
		data.ArtifactCount = reader.Read<int>();
		data.PlayNoteCount = reader.Read<int>();
		data.TapDialogCount = reader.Read<int>();
		data.GetBonusCount = reader.Read<int>();
	}
}
