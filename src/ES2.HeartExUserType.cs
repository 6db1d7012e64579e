/*
 * Serializes a HeartEx for ES2 as five strings followed by one int, saveSeedCnt. Read creates an
 * instance when needed and assigns the values in the same order.
 */
using UnityEngine;

/*
ES2 Warning!
Please do not modify this file since it is generated automatically by the system.
*/

public class ES2UserType_HeartEx : ES2Type
{
	public ES2UserType_HeartEx() : base(typeof(HeartEx)){}

	public override void Write(object obj, ES2Writer writer)
	{
		HeartEx data = (HeartEx)obj;
		writer.Write<string>(data.saveGems);
		writer.Write<string>(data.saveHeart);
		writer.Write<string>(data.savePiece);
		writer.Write<string>(data.TapHeart);
		writer.Write<string>(data.SeedVelue);
		// The only value that is not a string, written last; moving it would break the loading of
		// existing saves.
		writer.Write<int>(data.saveSeedCnt);
	}

	public override object Read(ES2Reader reader)
	{
		HeartEx instance = new HeartEx();
		Read(reader, instance);
		return instance;
	}

	public override void Read(ES2Reader reader, object c)
	{
		HeartEx data = (HeartEx)c;
		data.saveGems = reader.Read<string>();
		data.saveHeart = reader.Read<string>();
		data.savePiece = reader.Read<string>();
		data.TapHeart = reader.Read<string>();
		data.SeedVelue = reader.Read<string>();
		data.saveSeedCnt = reader.Read<int>();
	}
}
