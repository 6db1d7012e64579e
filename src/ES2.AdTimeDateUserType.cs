/*
 * Saves and loads an AdTimeDate as two DateTime values, Heart then Gem, for Easy Save 2;
 * Read(reader) fills a new instance through Read(reader, object), which must read in the order
 * Write writes.
 */
using UnityEngine;

public class ES2UserType_AdTimeDate : ES2Type
{
	public ES2UserType_AdTimeDate() : base(typeof(AdTimeDate)){}

	public override void Write(object obj, ES2Writer writer)
	{
		AdTimeDate data = (AdTimeDate)obj;
		writer.Write<System.DateTime>(data.Heart);
		writer.Write<System.DateTime>(data.Gem);
	}

	public override object Read(ES2Reader reader)
	{
		AdTimeDate instance = new AdTimeDate();
		Read(reader, instance);
		return instance;
	}

	public override void Read(ES2Reader reader, object c)
	{
		AdTimeDate data = (AdTimeDate)c;
		data.Heart = reader.Read<System.DateTime>();
		data.Gem = reader.Read<System.DateTime>();
	}
}
