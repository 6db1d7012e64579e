using UnityEngine;

/*
ES2 Warning!
Please do not modify this file since it is generated automatically by the system.
*/

public class ES2UserType_ScottGarlandBigInteger : ES2Type
{
	/// <summary>
	/// Both Write and Read touch no stream data. Write emits nothing for the value, and Read
	/// returns a newly constructed BigInteger.
	/// </summary>
	public ES2UserType_ScottGarlandBigInteger() : base(typeof(ScottGarland.BigInteger)){}

	public override void Write(object obj, ES2Writer writer)
	{
		ScottGarland.BigInteger data = (ScottGarland.BigInteger)obj;
	}

	public override object Read(ES2Reader reader)
	{
		ScottGarland.BigInteger instance = new ScottGarland.BigInteger();
		Read(reader, instance);
		return instance;
	}

	public override void Read(ES2Reader reader, object c)
	{
		ScottGarland.BigInteger data = (ScottGarland.BigInteger)c;
	}
}
