/*
 * Saves and restores an ExploreDataEx for ES2 as three strings (Goal, Exvalue, PreValue) followed
 * by two DateTime values, and reads them back in exactly the order they were written.
 */
using UnityEngine;
using System;

/*
ES2 Warning!
Please do not modify this file since it is generated automatically by the system.
*/

public class ES2UserType_ExploreDataEx : ES2Type
{
	public ES2UserType_ExploreDataEx() : base(typeof(ExploreDataEx)){}

	public override void Write(object obj, ES2Writer writer)
	{
		ExploreDataEx data = (ExploreDataEx)obj;
		writer.Write<string>(data.Goal);
		writer.Write<string>(data.Exvalue);
		writer.Write<string>(data.PreValue);
		// The two DateTimes come after all three strings, and Read expects them at this same
		// position.
		writer.Write<System.DateTime>(data.ProgressTime);
		writer.Write<System.DateTime>(data.CoolTime);
	}

	public override object Read(ES2Reader reader)
	{
		ExploreDataEx instance = new ExploreDataEx();
		Read(reader, instance);
		return instance;
	}

	public override void Read(ES2Reader reader, object c)
	{
		ExploreDataEx data = (ExploreDataEx)c;
		data.Goal = reader.Read<string>();
		data.Exvalue = reader.Read<string>();
		data.PreValue = reader.Read<string>();
		data.ProgressTime = reader.Read<System.DateTime>();
		data.CoolTime = reader.Read<System.DateTime>();
	}
}
