/*
 * Saves an AudioClip's name, sample count, channel count, frequency and raw sample data, and
 * builds a new clip from them on load.
 */
using UnityEngine;

/*
ES2 Warning!
Please do not modify this file since it is generated automatically by the system.
*/

[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)] public sealed class ES2_AudioClip : ES2Type
{
	public ES2_AudioClip() : base(typeof(AudioClip))
	{
		key = 25;
	}

	public override void Write(object data, ES2Writer writer)
	{
		AudioClip acp = (AudioClip)data;
		// This count of 5 becomes varsTotal in Read, which reads one item per index and creates
		// the clip only at index 4.
		writer.writer.Write((byte)5);
		
    	// Holds one float per sample per channel; for example, a stereo clip of 44100 samples
    	// needs 88200 floats.
    	float[] floatArray = new float[acp.samples * acp.channels];
    	acp.GetData(floatArray, 0);

		writer.writer.Write(acp.name);
		writer.writer.Write(acp.samples);
		writer.writer.Write(acp.channels);
		writer.writer.Write(acp.frequency);
		writer.Write<float>(floatArray);
	}

	public override object Read(ES2Reader reader)
	{
		AudioClip acp = null;
		
		string name = string.Empty;
		int samples = 0;
		int channels = 0;
		int frequency = 0;

		// If the stored count is below 5, the clip is never created and null is returned. An index
		// past 4 hits the default case and returns early.
		int varsTotal = reader.reader.ReadByte();
		for(int i = 0; i < varsTotal; i++)
		{
			switch(i)
			{
				case 0:
					name = reader.reader.ReadString();
					break;
				case 1:
					samples = reader.reader.ReadInt32();
					break;
				case 2:
					channels = reader.reader.ReadInt32();
					break;
				case 3:
					frequency = reader.reader.ReadInt32();
					break;
				case 4:
					acp = AudioClip.Create(name, samples, channels, frequency, false);
					acp.SetData(reader.ReadArray<float>(new ES2_float()), 0);
					break;
				default: 
					return acp;
			}
		}
		
		return acp;
	}
}
