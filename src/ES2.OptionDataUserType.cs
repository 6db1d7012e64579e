using UnityEngine;

/*
ES2 Warning!
Please do not modify this file since it is generated automatically by the system.
*/

public class ES2UserType_OptionData : ES2Type
{
	/// <summary>
	/// Three bool toggles, in this order on both sides. This layout differs from OptionDataEX, so
	/// one type's files cannot be read as the other's.
	/// </summary>
	public ES2UserType_OptionData() : base(typeof(OptionData)){}

	public override void Write(object obj, ES2Writer writer)
	{
		OptionData data = (OptionData)obj;
		writer.Write<bool>(data.IsBgOn);
		writer.Write<bool>(data.IsEffectOn);
		writer.Write<bool>(data.IsShadowOn);
	}

	public override object Read(ES2Reader reader)
	{
		OptionData instance = new OptionData();
		Read(reader, instance);
		return instance;
	}

	public override void Read(ES2Reader reader, object c)
	{
		OptionData data = (OptionData)c;
		data.IsBgOn = reader.Read<bool>();
		data.IsEffectOn = reader.Read<bool>();
		data.IsShadowOn = reader.Read<bool>();
	}
}
