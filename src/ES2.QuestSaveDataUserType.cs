using UnityEngine;

/*
ES2 Warning!
Please do not modify this file since it is generated automatically by the system.
*/

public class ES2UserType_QuestSaveData : ES2Type
{
	/// <summary>
	/// Float timer, bool flag, float tick. Timer and Tick share a type, so swapping them would load
	/// without error but exchange the values.
	/// </summary>
	public ES2UserType_QuestSaveData() : base(typeof(QuestSaveData)){}

	public override void Write(object obj, ES2Writer writer)
	{
		QuestSaveData data = (QuestSaveData)obj;
		// Timer is kept as a float here. QuestSaveDataEx stores an EndTime DateTime in this slot,
		// so the two layouts differ.
		writer.Write<float>(data.Timer);
		writer.Write<bool>(data.InComplete);
		writer.Write<float>(data.Tick);
	}

	public override object Read(ES2Reader reader)
	{
		QuestSaveData instance = new QuestSaveData();
		Read(reader, instance);
		return instance;
	}

	public override void Read(ES2Reader reader, object c)
	{
		QuestSaveData data = (QuestSaveData)c;
		data.Timer = reader.Read<float>();
		data.InComplete = reader.Read<bool>();
		data.Tick = reader.Read<float>();
	}
}
