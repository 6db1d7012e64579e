// Stand-in for Easy Save 2 (ES2, ES2Type, ES2Writer, ES2Reader, ES2_float): saves and loads for real, written from its callers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

// Paths look like "SaveData?tag=X" or "SaveData?tag=X&savelocation=PlayerPrefs". A file keeps all its tags in
// one binary file under Application.persistentDataPath (count, then tag + length + bytes each); the PlayerPrefs
// location keeps each tag's bytes base64 under the key "File?tag=X". Each tag's bytes start with the saved type's name.
public static class ES2
{
	public static void Save<T>(T data, string path) { Put(path, typeof(T), w => w.Write<T>(data)); }
	public static void Save<T>(List<T> data, string path) { Put(path, typeof(List<T>), w => w.Write<T>(data)); }
	public static T Load<T>(string path) { return Open(path, typeof(T)).Read<T>(); }
	public static List<T> LoadList<T>(string path) { return Open(path, typeof(List<T>)).ReadList<T>(); }
	/// <summary>
	/// With no tag in the path this checks the file's untagged entry, whereas Easy Save 2 reports
	/// whether the file itself exists.
	/// </summary>
	public static bool Exists(string path) { return Fetch(new Where(path)) != null; }

	/// <summary>
	/// A path with no tag removes only the untagged entry here, while Easy Save 2 deletes the whole
	/// file.
	/// </summary>
	public static void Delete(string path)
	{
		var at = new Where(path);
		if (at.prefs) { PlayerPrefs.DeleteKey(at.Key); return; }
		var tags = ReadFile(at.File);
		if (tags.Remove(at.tag)) WriteFile(at.File, tags);
	}

	struct Where
	{
		public string file, tag;
		public bool prefs;
		public Where(string path)
		{
			int q = path.IndexOf('?');
			file = q < 0 ? path : path.Substring(0, q);
			tag = "";
			prefs = false;
			if (q < 0) return;
			// Only tag and savelocation are read. Other parameters, such as encrypt and password,
			// which Easy Save 2 honours, are ignored, and any savelocation other than PlayerPrefs
			// is kept as a file.
			foreach (string pair in path.Substring(q + 1).Split('&'))
			{
				int eq = pair.IndexOf('=');
				string key = eq < 0 ? pair : pair.Substring(0, eq), value = eq < 0 ? "" : pair.Substring(eq + 1);
				if (key == "tag") tag = value;
				else if (key == "savelocation") prefs = value.Equals("PlayerPrefs", StringComparison.OrdinalIgnoreCase);
			}
		}
		public string Key => file + "?tag=" + tag;
		public string File => Path.Combine(Application.persistentDataPath, file);
	}

	static void Put(string path, Type type, Action<ES2Writer> write)
	{
		var ms = new MemoryStream();
		var w = new ES2Writer(new BinaryWriter(ms));
		w.writer.Write(type.ToString());
		write(w);
		w.writer.Flush();
		var at = new Where(path);
		if (at.prefs) { PlayerPrefs.SetString(at.Key, Convert.ToBase64String(ms.ToArray())); return; }
		var tags = ReadFile(at.File);
		tags[at.tag] = ms.ToArray();
		WriteFile(at.File, tags);
	}

	static ES2Reader Open(string path, Type type)
	{
		byte[] bytes = Fetch(new Where(path)) ?? throw new IOException("ES2: no data at \"" + path + "\"");
		var r = new ES2Reader(new BinaryReader(new MemoryStream(bytes)));
		string saved = r.reader.ReadString();
		if (saved != type.ToString()) throw new InvalidCastException("ES2: \"" + path + "\" holds " + saved + ", not " + type);
		return r;
	}

	static byte[] Fetch(Where at)
	{
		if (at.prefs) return PlayerPrefs.HasKey(at.Key) ? Convert.FromBase64String(PlayerPrefs.GetString(at.Key)) : null;
		return ReadFile(at.File).TryGetValue(at.tag, out byte[] bytes) ? bytes : null;
	}

	static Dictionary<string, byte[]> ReadFile(string file)
	{
		var tags = new Dictionary<string, byte[]>();
		if (!File.Exists(file)) return tags;
		using var r = new BinaryReader(File.OpenRead(file));
		for (int n = r.ReadInt32(); n > 0; n--) tags[r.ReadString()] = r.ReadBytes(r.ReadInt32());
		return tags;
	}

	static void WriteFile(string file, Dictionary<string, byte[]> tags)
	{
		Directory.CreateDirectory(Path.GetDirectoryName(file));
		var ms = new MemoryStream();
		var w = new BinaryWriter(ms);
		w.Write(tags.Count);
		foreach (var tag in tags) { w.Write(tag.Key); w.Write(tag.Value.Length); w.Write(tag.Value); }
		w.Flush();
		File.WriteAllBytes(file, ms.ToArray());
	}
}

public abstract class ES2Type
{
	public byte key;
	internal readonly Type type;

	protected ES2Type(Type type) { this.type = type; }
	public abstract void Write(object data, ES2Writer writer);
	public abstract object Read(ES2Reader reader);
	public virtual void Read(ES2Reader reader, object c) { }

	static readonly Dictionary<Type, ES2Type> known = new Dictionary<Type, ES2Type>
	{
		[typeof(bool)] = new Builtin(typeof(bool), (w, o) => w.Write((bool)o), r => r.ReadBoolean()),
		[typeof(byte)] = new Builtin(typeof(byte), (w, o) => w.Write((byte)o), r => r.ReadByte()),
		[typeof(int)] = new Builtin(typeof(int), (w, o) => w.Write((int)o), r => r.ReadInt32()),
		[typeof(long)] = new Builtin(typeof(long), (w, o) => w.Write((long)o), r => r.ReadInt64()),
		[typeof(float)] = new ES2_float(),
		[typeof(double)] = new Builtin(typeof(double), (w, o) => w.Write((double)o), r => r.ReadDouble()),
		[typeof(string)] = new Builtin(typeof(string), (w, o) => w.Write((string)o), r => r.ReadString()),
		[typeof(DateTime)] = new Builtin(typeof(DateTime), (w, o) => w.Write(((DateTime)o).ToBinary()), r => DateTime.FromBinary(r.ReadInt64())),
	};
	static readonly HashSet<Assembly> scanned = new HashSet<Assembly>();

	// The game's own ES2UserType_* classes are found by looking through the loaded assemblies that use this one.
	internal static ES2Type For(Type t)
	{
		if (known.TryGetValue(t, out ES2Type es)) return es;
		string mine = typeof(ES2Type).Assembly.GetName().Name;
		foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
		{
			if (!scanned.Add(asm) || asm.IsDynamic) continue;
			if (asm != typeof(ES2Type).Assembly && !asm.GetReferencedAssemblies().Any(n => n.Name == mine)) continue;
			Type[] types;
			try { types = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types; }
			foreach (Type x in types)
				if (x != null && x.IsSubclassOf(typeof(ES2Type)) && !x.IsAbstract && x.GetConstructor(Type.EmptyTypes) != null)
				{
					var found = (ES2Type)Activator.CreateInstance(x);
					known.TryAdd(found.type, found);
				}
		}
		return known.TryGetValue(t, out es) ? es : throw new NotSupportedException("ES2: no ES2Type for " + t);
	}

	sealed class Builtin : ES2Type
	{
		readonly Action<BinaryWriter, object> write;
		readonly Func<BinaryReader, object> read;
		public Builtin(Type t, Action<BinaryWriter, object> write, Func<BinaryReader, object> read) : base(t) { this.write = write; this.read = read; }
		public override void Write(object data, ES2Writer writer) { write(writer.writer, data); }
		public override object Read(ES2Reader reader) { return read(reader.reader); }
	}
}

public sealed class ES2_float : ES2Type
{
	public ES2_float() : base(typeof(float)) { }
	public override void Write(object data, ES2Writer writer) { writer.writer.Write((float)data); }
	public override object Read(ES2Reader reader) { return reader.reader.ReadSingle(); }
}

// A value of a reference type is written after a flag saying whether it is there (so null round-trips).
public sealed class ES2Writer
{
	public BinaryWriter writer;
	internal ES2Writer(BinaryWriter writer) { this.writer = writer; }

	public void Write<T>(T data) { One(ES2Type.For(typeof(T)), data); }
	public void Write<T>(T[] data) { Many(data); }
	public void Write<T>(List<T> data) { Many(data); }

	void Many<T>(ICollection<T> data)
	{
		ES2Type type = ES2Type.For(typeof(T));
		writer.Write(data.Count);
		foreach (T item in data) One(type, item);
	}

	void One(ES2Type type, object data)
	{
		if (!type.type.IsValueType) { writer.Write(data != null); if (data == null) return; }
		type.Write(data, this);
	}
}

public sealed class ES2Reader
{
	public BinaryReader reader;
	internal ES2Reader(BinaryReader reader) { this.reader = reader; }

	public T Read<T>() { return (T)One(ES2Type.For(typeof(T))); }

	public T[] ReadArray<T>(ES2Type type)
	{
		var items = new T[reader.ReadInt32()];
		for (int i = 0; i < items.Length; i++) items[i] = (T)One(type);
		return items;
	}

	internal List<T> ReadList<T>() { return new List<T>(ReadArray<T>(ES2Type.For(typeof(T)))); }

	object One(ES2Type type)
	{
		if (!type.type.IsValueType && !reader.ReadBoolean()) return null;
		return type.Read(this);
	}
}
