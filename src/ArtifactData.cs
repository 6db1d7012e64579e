/*
 * Stores state for twenty artifact slots: a float effect, an int level and a BigInteger heart
 * amount for each, in separately named fields numbered 1 to 20. Slots are reached in two ways: by
 * a plain slot number 1–20 in the int overloads, or by an ArtifactTabIndex2 value in the enum
 * overloads, which map the enum onto slot fields in a fixed, non-sequential order.
 * GetArtifactIndex gives the same mapping in the other direction, so the two paths agree:
 * GetArtifactLv(GetArtifactIndex(n)) reads the same field as GetArtifactLv(n). Unmatched inputs
 * fall through to a default return or, for the void setters, change nothing.
 */
using UnityEngine;

using ForceFieldData;
using ScottGarland;

public class ArtifactData
{
	/// <summary>
	/// Level cap constant; none of the setters below compare against it, so SetArtifactLv stores
	/// whatever level it is given.
	/// </summary>
	public const int MAX_LV = 20;

	/// <summary>
	/// Effect per slot, starting at 0f; among the methods here it is written by SetArtifactEffect
	/// with an enum key and read by GetArtifactEffect with a slot number, so a caller converts
	/// between the two with GetArtifactIndex.
	/// </summary>
	public float Artifact1Effect = 0f;
	public float Artifact2Effect = 0f;
	public float Artifact3Effect = 0f;
	public float Artifact4Effect = 0f;
	public float Artifact5Effect = 0f;
	public float Artifact6Effect = 0f;
	public float Artifact7Effect = 0f;
	public float Artifact8Effect = 0f;
	public float Artifact9Effect = 0f;
	public float Artifact10Effect = 0f;
	public float Artifact11Effect = 0f;
	public float Artifact12Effect = 0f;
	public float Artifact13Effect = 0f;
	public float Artifact14Effect = 0f;
	public float Artifact15Effect = 0f;
	public float Artifact16Effect = 0f;
	public float Artifact17Effect = 0f;
	public float Artifact18Effect = 0f;
	public float Artifact19Effect = 0f;
	public float Artifact20Effect = 0f;

	/// <summary>
	/// Levels start at -1, which the getters also return for an index they do not recognise, so the
	/// value alone cannot tell an untouched slot from an unmatched index.
	/// </summary>
	public int Artifact1Lv = -1;
	/// <summary>
	/// Heart amount per slot, starting at 0 and written through SetArtifactHeart; each sits beside
	/// the level field of the same slot number.
	/// </summary>
	public BigInteger Artifact1EffectHeart = 0;
	public int Artifact2Lv = -1;
	public BigInteger Artifact2EffectHeart = 0;
	public int Artifact3Lv = -1;
	public BigInteger Artifact3EffectHeart = 0;
	public int Artifact4Lv = -1;
	public BigInteger Artifact4EffectHeart = 0;
	public int Artifact5Lv = -1;
	public BigInteger Artifact5EffectHeart = 0;
	public int Artifact6Lv = -1;
	public BigInteger Artifact6EffectHeart = 0;
	public int Artifact7Lv = -1;
	public BigInteger Artifact7EffectHeart = 0;
	public int Artifact8Lv = -1;
	public BigInteger Artifact8EffectHeart = 0;
	public int Artifact9Lv = -1;
	public BigInteger Artifact9EffectHeart = 0;
	public int Artifact10Lv = -1;
	public BigInteger Artifact10EffectHeart = 0;
	public int Artifact11Lv = -1;
	public BigInteger Artifact11EffectHeart = 0;
	public int Artifact12Lv = -1;
	public BigInteger Artifact12EffectHeart = 0;
	public int Artifact13Lv = -1;
	public BigInteger Artifact13EffectHeart = 0;
	public int Artifact14Lv = -1;
	public BigInteger Artifact14EffectHeart = 0;
	public int Artifact15Lv = -1;
	public BigInteger Artifact15EffectHeart = 0;
	public int Artifact16Lv = -1;
	public BigInteger Artifact16EffectHeart = 0;
	public int Artifact17Lv = -1;
	public BigInteger Artifact17EffectHeart = 0;
	public int Artifact18Lv = -1;
	public BigInteger Artifact18EffectHeart = 0;
	public int Artifact19Lv = -1;
	public BigInteger Artifact19EffectHeart = 0;
	public int Artifact20Lv = -1;
	public BigInteger Artifact20EffectHeart = 0;
	/// <summary>
	/// No method in this class sums the per-slot heart values into this total, so it changes only
	/// when a caller assigns it directly.
	/// </summary>
	public BigInteger ArtifactTotalHeartEffect = 0;

	/// <summary>
	/// Reads a level by plain slot number. Example: idx 3 returns Artifact3Lv, while idx 0 or 21
	/// matches no case and returns -1.
	/// </summary>
	public int GetArtifactLv( int idx )
	{
		switch ( idx )
		{
		case 1: return this.Artifact1Lv;
		case 2: return this.Artifact2Lv;
		case 3: return this.Artifact3Lv;
		case 4: return this.Artifact4Lv;
		case 5: return this.Artifact5Lv;
		case 6: return this.Artifact6Lv;
		case 7: return this.Artifact7Lv;
		case 8: return this.Artifact8Lv;
		case 9: return this.Artifact9Lv;
		case 10: return this.Artifact10Lv;
		case 11: return this.Artifact11Lv;
		case 12: return this.Artifact12Lv;
		case 13: return this.Artifact13Lv;
		case 14: return this.Artifact14Lv;
		case 15: return this.Artifact15Lv;
		case 16: return this.Artifact16Lv;
		case 17: return this.Artifact17Lv;
		case 18: return this.Artifact18Lv;
		case 19: return this.Artifact19Lv;
		case 20: return this.Artifact20Lv;
		}

		return -1;
	}

	/// <summary>
	/// Reads an effect by slot number; an out-of-range index returns 0, the same as a slot whose
	/// effect was never set.
	/// </summary>
	public float GetArtifactEffect( int idx )
	{
		switch ( idx )
		{
		case 1: return this.Artifact1Effect;
		case 2: return this.Artifact2Effect;
		case 3: return this.Artifact3Effect;
		case 4: return this.Artifact4Effect;
		case 5: return this.Artifact5Effect;
		case 6: return this.Artifact6Effect;
		case 7: return this.Artifact7Effect;
		case 8: return this.Artifact8Effect;
		case 9: return this.Artifact9Effect;
		case 10: return this.Artifact10Effect;
		case 11: return this.Artifact11Effect;
		case 12: return this.Artifact12Effect;
		case 13: return this.Artifact13Effect;
		case 14: return this.Artifact14Effect;
		case 15: return this.Artifact15Effect;
		case 16: return this.Artifact16Effect;
		case 17: return this.Artifact17Effect;
		case 18: return this.Artifact18Effect;
		case 19: return this.Artifact19Effect;
		case 20: return this.Artifact20Effect;
		}

		return 0;
	}

	/// <summary>
	/// Reads the heart amount by slot number; out-of-range indexes return 0, converted implicitly
	/// to a zero BigInteger.
	/// </summary>
	public BigInteger GetArtifactEffectHeart( int idx )
	{
		switch ( idx )
		{
		case 1: return this.Artifact1EffectHeart;
		case 2: return this.Artifact2EffectHeart;
		case 3: return this.Artifact3EffectHeart;
		case 4: return this.Artifact4EffectHeart;
		case 5: return this.Artifact5EffectHeart;
		case 6: return this.Artifact6EffectHeart;
		case 7: return this.Artifact7EffectHeart;
		case 8: return this.Artifact8EffectHeart;
		case 9: return this.Artifact9EffectHeart;
		case 10: return this.Artifact10EffectHeart;
		case 11: return this.Artifact11EffectHeart;
		case 12: return this.Artifact12EffectHeart;
		case 13: return this.Artifact13EffectHeart;
		case 14: return this.Artifact14EffectHeart;
		case 15: return this.Artifact15EffectHeart;
		case 16: return this.Artifact16EffectHeart;
		case 17: return this.Artifact17EffectHeart;
		case 18: return this.Artifact18EffectHeart;
		case 19: return this.Artifact19EffectHeart;
		case 20: return this.Artifact20EffectHeart;
		}
		
		return 0;
	}

	/// <summary>
	/// The cases follow slot fields 1 to 20 rather than the enum names, so Artifact14 reads slot 3
	/// and Artifact02 reads slot 1. This mapping must match GetArtifactIndex and the three enum
	/// setters; changing one case without the others makes reads and writes land on different
	/// slots.
	/// </summary>
	public int GetArtifactLv( ArtifactTabIndex2 idx )
	{
		switch ( idx )
		{
		case ArtifactTabIndex2.Artifact02: return this.Artifact1Lv;
		case ArtifactTabIndex2.Artifact01: return this.Artifact2Lv;
		case ArtifactTabIndex2.Artifact14: return this.Artifact3Lv;
		case ArtifactTabIndex2.Artifact04: return this.Artifact4Lv;
		case ArtifactTabIndex2.Artifact03: return this.Artifact5Lv;
		case ArtifactTabIndex2.Artifact05: return this.Artifact6Lv;
		case ArtifactTabIndex2.Artifact16: return this.Artifact7Lv;
		case ArtifactTabIndex2.Artifact06: return this.Artifact8Lv;
		case ArtifactTabIndex2.Artifact07: return this.Artifact9Lv;
		case ArtifactTabIndex2.Artifact09: return this.Artifact10Lv;
		case ArtifactTabIndex2.Artifact08: return this.Artifact11Lv;
		case ArtifactTabIndex2.Artifact17: return this.Artifact12Lv;
		case ArtifactTabIndex2.Artifact13: return this.Artifact13Lv;
		case ArtifactTabIndex2.Artifact15: return this.Artifact14Lv;
		case ArtifactTabIndex2.Artifact20: return this.Artifact15Lv;
		case ArtifactTabIndex2.Artifact10: return this.Artifact16Lv;
		case ArtifactTabIndex2.Artifact18: return this.Artifact17Lv;
		case ArtifactTabIndex2.Artifact11: return this.Artifact18Lv;
		case ArtifactTabIndex2.Artifact19: return this.Artifact19Lv;
		case ArtifactTabIndex2.Artifact12: return this.Artifact20Lv;
		} 
		
		// Any enum value without a case here, such as the Max that GetArtifactIndex returns for a
		// bad slot number, reads as -1.
		return -1;
	}

	/// <summary>
	/// Writes the level into the slot mapped from idx and returns the value just stored. An
	/// unmatched enum writes nothing and returns -1, which equals the starting level, so the return
	/// value alone does not signal that nothing was written.
	/// </summary>
	public int
	SetArtifactLv( ArtifactTabIndex2 idx, int level )
	{
		switch ( idx )
		{
		case ArtifactTabIndex2.Artifact02:
			this.Artifact1Lv = level;
			return this.Artifact1Lv;
		case ArtifactTabIndex2.Artifact01:
			this.Artifact2Lv = level;
			return this.Artifact2Lv;
		case ArtifactTabIndex2.Artifact14:
			this.Artifact3Lv = level;
			return this.Artifact3Lv;
		case ArtifactTabIndex2.Artifact04:
			this.Artifact4Lv = level;
			return this.Artifact4Lv;
		case ArtifactTabIndex2.Artifact03:
			this.Artifact5Lv = level;
			return this.Artifact5Lv;
		case ArtifactTabIndex2.Artifact05:
			this.Artifact6Lv = level;
			return this.Artifact6Lv;
		case ArtifactTabIndex2.Artifact16:
			this.Artifact7Lv = level;
			return this.Artifact7Lv;
		case ArtifactTabIndex2.Artifact06:
			this.Artifact8Lv = level;
			return this.Artifact8Lv;
		case ArtifactTabIndex2.Artifact07:
			this.Artifact9Lv = level;
			return this.Artifact9Lv;
		case ArtifactTabIndex2.Artifact09:
			this.Artifact10Lv = level;
			return this.Artifact10Lv;
		case ArtifactTabIndex2.Artifact08:
			this.Artifact11Lv = level;
			return this.Artifact11Lv;
		case ArtifactTabIndex2.Artifact17:
			this.Artifact12Lv = level;
			return this.Artifact12Lv;
		case ArtifactTabIndex2.Artifact13:
			this.Artifact13Lv = level;
			return this.Artifact13Lv;
		case ArtifactTabIndex2.Artifact15:
			this.Artifact14Lv = level;
			return this.Artifact14Lv;
		case ArtifactTabIndex2.Artifact20:
			this.Artifact15Lv = level;
			return this.Artifact15Lv;
		case ArtifactTabIndex2.Artifact10:
			this.Artifact16Lv = level;
			return this.Artifact16Lv;
		case ArtifactTabIndex2.Artifact18:
			this.Artifact17Lv = level;
			return this.Artifact17Lv;
		case ArtifactTabIndex2.Artifact11:
			this.Artifact18Lv = level;
			return this.Artifact18Lv;
		case ArtifactTabIndex2.Artifact19:
			this.Artifact19Lv = level;
			return this.Artifact19Lv;
		case ArtifactTabIndex2.Artifact12:
			this.Artifact20Lv = level;
			return this.Artifact20Lv;
		}
		
		return -1;
	}

	/// <summary>
	/// Uses the same enum-to-slot mapping as SetArtifactLv; an unmatched enum leaves every field
	/// unchanged and gives no signal.
	/// </summary>
	public void SetArtifactEffect( ArtifactTabIndex2 idx, float value )
	{
		switch ( idx )
		{
		case ArtifactTabIndex2.Artifact02: this.Artifact1Effect = value; break;
		case ArtifactTabIndex2.Artifact01: this.Artifact2Effect = value; break;
		case ArtifactTabIndex2.Artifact14: this.Artifact3Effect = value; break;
		case ArtifactTabIndex2.Artifact04: this.Artifact4Effect = value; break;
		case ArtifactTabIndex2.Artifact03: this.Artifact5Effect = value; break;
		case ArtifactTabIndex2.Artifact05: this.Artifact6Effect = value; break;
		case ArtifactTabIndex2.Artifact16: this.Artifact7Effect = value; break;
		case ArtifactTabIndex2.Artifact06: this.Artifact8Effect = value; break;
		case ArtifactTabIndex2.Artifact07: this.Artifact9Effect = value; break;
		case ArtifactTabIndex2.Artifact09: this.Artifact10Effect = value; break;
		case ArtifactTabIndex2.Artifact08: this.Artifact11Effect = value; break;
		case ArtifactTabIndex2.Artifact17: this.Artifact12Effect = value; break;
		case ArtifactTabIndex2.Artifact13: this.Artifact13Effect = value; break;
		case ArtifactTabIndex2.Artifact15: this.Artifact14Effect = value; break;
		case ArtifactTabIndex2.Artifact20: this.Artifact15Effect = value; break;
		case ArtifactTabIndex2.Artifact10: this.Artifact16Effect = value; break;
		case ArtifactTabIndex2.Artifact18: this.Artifact17Effect = value; break;
		case ArtifactTabIndex2.Artifact11: this.Artifact18Effect = value; break;
		case ArtifactTabIndex2.Artifact19: this.Artifact19Effect = value; break;
		case ArtifactTabIndex2.Artifact12: this.Artifact20Effect = value; break;
		}
	}

	/// <summary>
	/// Heart counterpart of SetArtifactEffect with the identical mapping, so Artifact20 writes
	/// Artifact15EffectHeart just as SetArtifactLv writes Artifact15Lv for it.
	/// </summary>
	public void
	SetArtifactHeart( ArtifactTabIndex2 idx, BigInteger value )
	{
		switch ( idx )
		{
		case ArtifactTabIndex2.Artifact02: this.Artifact1EffectHeart = value; break;
		case ArtifactTabIndex2.Artifact01: this.Artifact2EffectHeart = value; break;
		case ArtifactTabIndex2.Artifact14: this.Artifact3EffectHeart = value; break;
		case ArtifactTabIndex2.Artifact04: this.Artifact4EffectHeart = value; break;
		case ArtifactTabIndex2.Artifact03: this.Artifact5EffectHeart = value; break;
		case ArtifactTabIndex2.Artifact05: this.Artifact6EffectHeart = value; break;
		case ArtifactTabIndex2.Artifact16: this.Artifact7EffectHeart = value; break;
		case ArtifactTabIndex2.Artifact06: this.Artifact8EffectHeart = value; break;
		case ArtifactTabIndex2.Artifact07: this.Artifact9EffectHeart = value; break;
		case ArtifactTabIndex2.Artifact09: this.Artifact10EffectHeart = value; break;
		case ArtifactTabIndex2.Artifact08: this.Artifact11EffectHeart = value; break;
		case ArtifactTabIndex2.Artifact17: this.Artifact12EffectHeart = value; break;
		case ArtifactTabIndex2.Artifact13: this.Artifact13EffectHeart = value; break;
		case ArtifactTabIndex2.Artifact15: this.Artifact14EffectHeart = value; break;
		case ArtifactTabIndex2.Artifact20: this.Artifact15EffectHeart = value; break;
		case ArtifactTabIndex2.Artifact10: this.Artifact16EffectHeart = value; break;
		case ArtifactTabIndex2.Artifact18: this.Artifact17EffectHeart = value; break;
		case ArtifactTabIndex2.Artifact11: this.Artifact18EffectHeart = value; break;
		case ArtifactTabIndex2.Artifact19: this.Artifact19EffectHeart = value; break;
		case ArtifactTabIndex2.Artifact12: this.Artifact20EffectHeart = value; break;
		}
	}

	/// <summary>
	/// Converts a slot number 1–20 to the enum key the setters take, reversing the enum switches
	/// above. Example: slot 15 yields Artifact20, and SetArtifactLv(Artifact20, 5) then stores 5
	/// into Artifact15Lv, which GetArtifactLv(15) reads back.
	/// </summary>
	public ArtifactTabIndex2
	GetArtifactIndex( int idx )
	{
		switch ( idx )
		{
		case 1: return ArtifactTabIndex2.Artifact02;
		case 2: return ArtifactTabIndex2.Artifact01;
		case 3: return ArtifactTabIndex2.Artifact14;
		case 4: return ArtifactTabIndex2.Artifact04;
		case 5: return ArtifactTabIndex2.Artifact03;
		case 6: return ArtifactTabIndex2.Artifact05;
		case 7: return ArtifactTabIndex2.Artifact16;
		case 8: return ArtifactTabIndex2.Artifact06;
		case 9: return ArtifactTabIndex2.Artifact07;
		case 10: return ArtifactTabIndex2.Artifact09;
		case 11: return ArtifactTabIndex2.Artifact08;
		case 12: return ArtifactTabIndex2.Artifact17;
		case 13: return ArtifactTabIndex2.Artifact13;
		case 14: return ArtifactTabIndex2.Artifact15;
		case 15: return ArtifactTabIndex2.Artifact20;
		case 16: return ArtifactTabIndex2.Artifact10;
		case 17: return ArtifactTabIndex2.Artifact18;
		case 18: return ArtifactTabIndex2.Artifact11;
		case 19: return ArtifactTabIndex2.Artifact19;
		case 20: return ArtifactTabIndex2.Artifact12;
		}

		// Slot numbers outside 1–20 give Max, which no enum switch in this class matches, so
		// passing it on makes the getters return -1 and the setters do nothing.
		return ArtifactTabIndex2.Max;
	}
}
