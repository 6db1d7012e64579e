/*
 * Serializes an ArtifactData object for the ES2 save system as a flat sequence of values with no
 * names attached: for each of the 20 artifacts, an int level, a float effect and a
 * ScottGarland.BigInteger heart value, then one BigInteger total. Write emits the values in that
 * order, and the two-argument Read takes them back in the same order. The one-argument Read
 * creates a fresh instance and hands it to that overload. Because each value is found only by its
 * position, the two method bodies must change together.
 */
using UnityEngine;

/*
ES2 Warning!
Please do not modify this file since it is generated automatically by the system.
*/

public class ES2UserType_ArtifactData : ES2Type
{
	/// <summary>
	/// Passes typeof(ArtifactData) to the ES2Type base, which ties this serializer to that type.
	/// </summary>
	public ES2UserType_ArtifactData() : base(typeof(ArtifactData)){}

	/// <summary>
	/// Writes 61 values in total: 20 triplets of (int, float, BigInteger) make 60, and
	/// ArtifactTotalHeartEffect is the last one. Artifact k's triplet is the k-th group, so
	/// Artifact3Lv is the 7th value written (after 1, 2, 3 for Artifact1 and 4, 5, 6 for
	/// Artifact2).
	/// </summary>
	public override void Write(object obj, ES2Writer writer)
	{
		// The cast throws InvalidCastException if obj is any other type, and this method has
		// written nothing by that point.
		ArtifactData data = (ArtifactData)obj;
		// Inserting, removing or reordering any value here shifts every later value, so earlier
		// saves would load into the wrong fields unless Read changes the same way.
		writer.Write<int>(data.Artifact1Lv);
		writer.Write<float>(data.Artifact1Effect);
		writer.Write<ScottGarland.BigInteger>(data.Artifact1EffectHeart);
		writer.Write<int>(data.Artifact2Lv);
		writer.Write<float>(data.Artifact2Effect);
		writer.Write<ScottGarland.BigInteger>(data.Artifact2EffectHeart);
		writer.Write<int>(data.Artifact3Lv);
		writer.Write<float>(data.Artifact3Effect);
		writer.Write<ScottGarland.BigInteger>(data.Artifact3EffectHeart);
		writer.Write<int>(data.Artifact4Lv);
		writer.Write<float>(data.Artifact4Effect);
		writer.Write<ScottGarland.BigInteger>(data.Artifact4EffectHeart);
		writer.Write<int>(data.Artifact5Lv);
		writer.Write<float>(data.Artifact5Effect);
		writer.Write<ScottGarland.BigInteger>(data.Artifact5EffectHeart);
		writer.Write<int>(data.Artifact6Lv);
		writer.Write<float>(data.Artifact6Effect);
		writer.Write<ScottGarland.BigInteger>(data.Artifact6EffectHeart);
		writer.Write<int>(data.Artifact7Lv);
		writer.Write<float>(data.Artifact7Effect);
		writer.Write<ScottGarland.BigInteger>(data.Artifact7EffectHeart);
		writer.Write<int>(data.Artifact8Lv);
		writer.Write<float>(data.Artifact8Effect);
		writer.Write<ScottGarland.BigInteger>(data.Artifact8EffectHeart);
		writer.Write<int>(data.Artifact9Lv);
		writer.Write<float>(data.Artifact9Effect);
		writer.Write<ScottGarland.BigInteger>(data.Artifact9EffectHeart);
		writer.Write<int>(data.Artifact10Lv);
		writer.Write<float>(data.Artifact10Effect);
		writer.Write<ScottGarland.BigInteger>(data.Artifact10EffectHeart);
		writer.Write<int>(data.Artifact11Lv);
		writer.Write<float>(data.Artifact11Effect);
		writer.Write<ScottGarland.BigInteger>(data.Artifact11EffectHeart);
		writer.Write<int>(data.Artifact12Lv);
		writer.Write<float>(data.Artifact12Effect);
		writer.Write<ScottGarland.BigInteger>(data.Artifact12EffectHeart);
		writer.Write<int>(data.Artifact13Lv);
		writer.Write<float>(data.Artifact13Effect);
		writer.Write<ScottGarland.BigInteger>(data.Artifact13EffectHeart);
		writer.Write<int>(data.Artifact14Lv);
		writer.Write<float>(data.Artifact14Effect);
		writer.Write<ScottGarland.BigInteger>(data.Artifact14EffectHeart);
		writer.Write<int>(data.Artifact15Lv);
		writer.Write<float>(data.Artifact15Effect);
		writer.Write<ScottGarland.BigInteger>(data.Artifact15EffectHeart);
		writer.Write<int>(data.Artifact16Lv);
		writer.Write<float>(data.Artifact16Effect);
		writer.Write<ScottGarland.BigInteger>(data.Artifact16EffectHeart);
		writer.Write<int>(data.Artifact17Lv);
		writer.Write<float>(data.Artifact17Effect);
		writer.Write<ScottGarland.BigInteger>(data.Artifact17EffectHeart);
		writer.Write<int>(data.Artifact18Lv);
		writer.Write<float>(data.Artifact18Effect);
		writer.Write<ScottGarland.BigInteger>(data.Artifact18EffectHeart);
		writer.Write<int>(data.Artifact19Lv);
		writer.Write<float>(data.Artifact19Effect);
		writer.Write<ScottGarland.BigInteger>(data.Artifact19EffectHeart);
		writer.Write<int>(data.Artifact20Lv);
		writer.Write<float>(data.Artifact20Effect);
		writer.Write<ScottGarland.BigInteger>(data.Artifact20EffectHeart);
		// The total comes after all 20 triplets, and Read takes it as its final value, so it must
		// stay in this position.
		writer.Write<ScottGarland.BigInteger>(data.ArtifactTotalHeartEffect);
	}

	/// <summary>
	/// Builds a default ArtifactData and fills it through the overload below, so the read order is
	/// defined in one place.
	/// </summary>
	public override object Read(ES2Reader reader)
	{
		ArtifactData instance = new ArtifactData();
		Read(reader, instance);
		return instance;
	}

	/// <summary>
	/// Fills an object the caller already holds, in place, and overwrites all 61 of its fields.
	/// </summary>
	public override void Read(ES2Reader reader, object c)
	{
		// The same cast rule as in Write applies: c must be an ArtifactData.
		ArtifactData data = (ArtifactData)c;
		// Each Read<T> takes the next value from the stream, so its type must match the type
		// written at the same position. Reading a float where an int was written would misalign
		// every field after it.
		data.Artifact1Lv = reader.Read<int>();
		data.Artifact1Effect = reader.Read<float>();
		data.Artifact1EffectHeart = reader.Read<ScottGarland.BigInteger>();
		data.Artifact2Lv = reader.Read<int>();
		data.Artifact2Effect = reader.Read<float>();
		data.Artifact2EffectHeart = reader.Read<ScottGarland.BigInteger>();
		data.Artifact3Lv = reader.Read<int>();
		data.Artifact3Effect = reader.Read<float>();
		data.Artifact3EffectHeart = reader.Read<ScottGarland.BigInteger>();
		data.Artifact4Lv = reader.Read<int>();
		data.Artifact4Effect = reader.Read<float>();
		data.Artifact4EffectHeart = reader.Read<ScottGarland.BigInteger>();
		data.Artifact5Lv = reader.Read<int>();
		data.Artifact5Effect = reader.Read<float>();
		data.Artifact5EffectHeart = reader.Read<ScottGarland.BigInteger>();
		data.Artifact6Lv = reader.Read<int>();
		data.Artifact6Effect = reader.Read<float>();
		data.Artifact6EffectHeart = reader.Read<ScottGarland.BigInteger>();
		data.Artifact7Lv = reader.Read<int>();
		data.Artifact7Effect = reader.Read<float>();
		data.Artifact7EffectHeart = reader.Read<ScottGarland.BigInteger>();
		data.Artifact8Lv = reader.Read<int>();
		data.Artifact8Effect = reader.Read<float>();
		data.Artifact8EffectHeart = reader.Read<ScottGarland.BigInteger>();
		data.Artifact9Lv = reader.Read<int>();
		data.Artifact9Effect = reader.Read<float>();
		data.Artifact9EffectHeart = reader.Read<ScottGarland.BigInteger>();
		data.Artifact10Lv = reader.Read<int>();
		data.Artifact10Effect = reader.Read<float>();
		data.Artifact10EffectHeart = reader.Read<ScottGarland.BigInteger>();
		data.Artifact11Lv = reader.Read<int>();
		data.Artifact11Effect = reader.Read<float>();
		data.Artifact11EffectHeart = reader.Read<ScottGarland.BigInteger>();
		data.Artifact12Lv = reader.Read<int>();
		data.Artifact12Effect = reader.Read<float>();
		data.Artifact12EffectHeart = reader.Read<ScottGarland.BigInteger>();
		data.Artifact13Lv = reader.Read<int>();
		data.Artifact13Effect = reader.Read<float>();
		data.Artifact13EffectHeart = reader.Read<ScottGarland.BigInteger>();
		data.Artifact14Lv = reader.Read<int>();
		data.Artifact14Effect = reader.Read<float>();
		data.Artifact14EffectHeart = reader.Read<ScottGarland.BigInteger>();
		data.Artifact15Lv = reader.Read<int>();
		data.Artifact15Effect = reader.Read<float>();
		data.Artifact15EffectHeart = reader.Read<ScottGarland.BigInteger>();
		data.Artifact16Lv = reader.Read<int>();
		data.Artifact16Effect = reader.Read<float>();
		data.Artifact16EffectHeart = reader.Read<ScottGarland.BigInteger>();
		data.Artifact17Lv = reader.Read<int>();
		data.Artifact17Effect = reader.Read<float>();
		data.Artifact17EffectHeart = reader.Read<ScottGarland.BigInteger>();
		data.Artifact18Lv = reader.Read<int>();
		data.Artifact18Effect = reader.Read<float>();
		data.Artifact18EffectHeart = reader.Read<ScottGarland.BigInteger>();
		data.Artifact19Lv = reader.Read<int>();
		data.Artifact19Effect = reader.Read<float>();
		data.Artifact19EffectHeart = reader.Read<ScottGarland.BigInteger>();
		data.Artifact20Lv = reader.Read<int>();
		data.Artifact20Effect = reader.Read<float>();
		data.Artifact20EffectHeart = reader.Read<ScottGarland.BigInteger>();
		// The last value read, matching the final Write of ArtifactTotalHeartEffect.
		data.ArtifactTotalHeartEffect = reader.Read<ScottGarland.BigInteger>();
	}
}
