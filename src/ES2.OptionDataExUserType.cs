/*
 * Stores an OptionDataEX for ES2 as four bools in a fixed order (IsBgOn, IsEffectOn, IsShadowOn,
 * IsPushOn) and reads them back in the same order.
 */
using UnityEngine;

/*
ES2 Warning!
Please do not modify this file since it is generated automatically by the system.
*/

public class ES2UserType_OptionDataEX : ES2Type
{
	public ES2UserType_OptionDataEX() : base(typeof(OptionDataEX)){}

	public override void Write(object obj, ES2Writer writer)
	{
		OptionDataEX data = (OptionDataEX)obj;
		writer.Write<bool>(data.IsBgOn);
		writer.Write<bool>(data.IsEffectOn);
		writer.Write<bool>(data.IsShadowOn);
		// IsPushOn is the fourth bool. ES2UserType_OptionData writes only the first three, so the
		// two layouts cannot be used in place of each other.
		writer.Write<bool>(data.IsPushOn);
	}

	public override object Read(ES2Reader reader)
	{
		OptionDataEX instance = new OptionDataEX();
		Read(reader, instance);
		return instance;
	}

	public override void Read(ES2Reader reader, object c)
	{
		OptionDataEX data = (OptionDataEX)c;
		data.IsBgOn = reader.Read<bool>();
		data.IsEffectOn = reader.Read<bool>();
		data.IsShadowOn = reader.Read<bool>();
		data.IsPushOn = reader.Read<bool>();
	}
}
