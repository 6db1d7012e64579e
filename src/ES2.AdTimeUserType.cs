/*
 * Saves and loads an AdTime as two ints, Heart then Gem, for Easy Save 2; both Read overloads
 * share one body, which must keep Write's order.
 */
using UnityEngine;

public class ES2UserType_AdTime : ES2Type
{
	public ES2UserType_AdTime() : base(typeof(AdTime)){}

	public override void Write(object obj, ES2Writer writer)
	{
		AdTime data = (AdTime)obj;
		writer.Write<int>(data.Heart);
		writer.Write<int>(data.Gem);
	}

	public override object Read(ES2Reader reader)
	{
		AdTime instance = new AdTime();
		Read(reader, instance);
		return instance;
	}

	public override void Read(ES2Reader reader, object c)
	{
		AdTime data = (AdTime)c;
		data.Heart = reader.Read<int>();
		data.Gem = reader.Read<int>();
	}
}
