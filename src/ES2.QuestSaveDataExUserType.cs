using UnityEngine;
using System;

/*
ES2 Warning!
Please do not modify this file since it is generated automatically by the system.
*/

public class ES2UserType_QuestSaveDataEx : ES2Type
{
	/// <summary>
	/// Stores an absolute EndTime instead of a float timer, followed by the same flag and tick as
	/// QuestSaveData.
	/// </summary>
	public ES2UserType_QuestSaveDataEx() : base(typeof(QuestSaveDataEx)){}

	public override void Write(object obj, ES2Writer writer)
	{
		QuestSaveDataEx data = (QuestSaveDataEx)obj;
		// The DateTime comes first, so it must also be read first.
		writer.Write<System.DateTime>(data.EndTime);
		writer.Write<bool>(data.InComplete);
		writer.Write<float>(data.Tick);
	}

	public override object Read(ES2Reader reader)
	{
		QuestSaveDataEx instance = new QuestSaveDataEx();
		Read(reader, instance);
		return instance;
	}

	public override void Read(ES2Reader reader, object c)
	{
		QuestSaveDataEx data = (QuestSaveDataEx)c;
		data.EndTime = reader.Read<System.DateTime>();
		data.InComplete = reader.Read<bool>();
		data.Tick = reader.Read<float>();
	}
}
