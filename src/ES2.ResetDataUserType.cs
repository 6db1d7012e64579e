using UnityEngine;

/*
ES2 Warning!
Please do not modify this file since it is generated automatically by the system.
*/

public class ES2UserType_ResetData : ES2Type
{
	/// <summary>
	/// Three int counters. All share one type, so reordering only one side would load with no error
	/// but the counts exchanged.
	/// </summary>
	public ES2UserType_ResetData() : base(typeof(ResetData)){}

	public override void Write(object obj, ES2Writer writer)
	{
		ResetData data = (ResetData)obj;
		writer.Write<int>(data.reset_count);
		writer.Write<int>(data.free_count);
		writer.Write<int>(data.gem_count);
	}

	public override object Read(ES2Reader reader)
	{
		ResetData instance = new ResetData();
		Read(reader, instance);
		return instance;
	}

	public override void Read(ES2Reader reader, object c)
	{
		ResetData data = (ResetData)c;
		data.reset_count = reader.Read<int>();
		data.free_count = reader.Read<int>();
		data.gem_count = reader.Read<int>();
	}
}
