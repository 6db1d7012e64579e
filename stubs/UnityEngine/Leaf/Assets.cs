// Stand-in for Unity's asset types (TextAsset, Sprite, Texture, Texture2D, AudioClip, Font, Material) (engine not available here).
using System;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public byte[] bytes { get; internal set; } = new byte[0];
		public string text => Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF');
		public TextAsset() { }
	}

	public class Sprite : Object
	{
		public Bounds bounds { get; internal set; } = new Bounds(Vector3.zero, new Vector3(1, 1, 0));
	}

	public enum TextureFormat { ARGB32 }

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D() : this(1, 1, TextureFormat.ARGB32, false) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipChain) { this.width = width; this.height = height; }
		// Takes the size from a PNG header; the pixels are not kept.
		public bool LoadImage(byte[] data)
		{
			// Data that is not PNG, JPG included, gives false here, while Unity also loads JPG.
			if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
			width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
			height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
			return true;
		}
		/// <summary>
		/// This does nothing here, while Unity uploads the pixels to the GPU.
		/// </summary>
		public void Apply() { }
	}

	public class Material : Object
	{
		public Texture mainTexture { get; set; }
	}

	public class Font : Object { }

	public class AudioClip : Object
	{
		float[] sampleData = new float[0];
		public int samples { get; private set; }
		public int channels { get; private set; } = 1;
		public int frequency { get; private set; } = 44100;
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
			new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, sampleData = new float[lengthSamples * channels] };
		public bool GetData(float[] data, int offsetSamples)
		{
			Array.Copy(sampleData, offsetSamples * channels, data, 0, Math.Min(data.Length, sampleData.Length - offsetSamples * channels));
			return true;
		}
		public bool SetData(float[] data, int offsetSamples)
		{
			Array.Copy(data, 0, sampleData, offsetSamples * channels, Math.Min(data.Length, sampleData.Length - offsetSamples * channels));
			return true;
		}
	}
}
