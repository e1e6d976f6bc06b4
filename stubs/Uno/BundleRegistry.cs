// Stand-in for the runtime's bundle registry: assets are read from the Assets folder beside the
// program and kept under integer slots; font faces and the music file are kept as name and bytes, a
// texture as its size from the PNG header. Also the runtime's array-to-buffer converters.
using System;
using System.Buffers.Binary;
using System.IO;
using Uno.Graphics;
using Uno.Runtime.Implementation.ShaderBackends.OpenGL;

namespace Uno.Runtime.Implementation.Internal
{
	public class BundleFile
	{
		public string Name;
		public Buffer Buffer;

		public BundleFile(string name, Buffer buffer)
		{
			Name = name;
			Buffer = buffer;
		}
	}

	public static class BundleRegistry
	{
		static object[] slots = new object[0];

		public static int Count
		{
			get { return slots.Length; }
		}

		public static void Init(int count)
		{
			slots = new object[count];
		}

		public static void EnqueueFontFace(int slot, string name)
		{
			Register(slot, new BundleFile(name, new Buffer(ReadFile(name))));
		}

		public static void EnqueueBuffer(int slot, string name)
		{
			Register(slot, new Buffer(ReadFile(name)));
		}

		public static void EnqueueTexture2D(int slot, string name)
		{
			var bytes = ReadFile(name);
			// Only the width and height are read from the PNG header, as big-endian ints at byte
			// offsets 16 and 20. No pixels are decoded, unlike a real texture load, so the texture
			// has a size but no image.
			Register(slot, new Texture2D(new Int2(ReadBigEndianInt(bytes, 16), ReadBigEndianInt(bytes, 20))));
		}

		public static void RegisterBundleFile(int slot, string name)
		{
			Register(slot, new BundleFile(name, new Buffer(ReadFile(name))));
		}

		public static void Register(int slot, object obj)
		{
			CheckSlot(slot);
			if (slots[slot] != null)
				throw new InvalidOperationException("Bundle slot " + slot + " is already taken");
			var program = obj as GLProgram;
			if (program != null)
				program.Slot = slot;
			slots[slot] = obj;
		}

		public static object Get(int slot)
		{
			CheckSlot(slot);
			return slots[slot];
		}

		static void CheckSlot(int slot)
		{
			if (slot < 0 || slot >= slots.Length)
				throw new ArgumentOutOfRangeException("slot", "Bundle slot " + slot + " is outside the registry's " + slots.Length + " slots");
		}

		static byte[] ReadFile(string name)
		{
			// A missing file throws FileNotFoundException.
			return File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "Assets", name));
		}

		static int ReadBigEndianInt(byte[] bytes, int offset)
		{
			return BinaryPrimitives.ReadInt32BigEndian(new ReadOnlySpan<byte>(bytes, offset, 4));
		}
	}

	public static class BufferConverters
	{
		public static Buffer ToBuffer(ushort[] values)
		{
			var bytes = new byte[values.Length * 2];
			for (int i = 0; i < values.Length; i++)
			{
				BinaryPrimitives.WriteUInt16LittleEndian(new Span<byte>(bytes, i * 2, 2), values[i]);
			}
			return new Buffer(bytes);
		}

		public static Buffer ToBuffer(Float2[] values)
		{
			var bytes = new byte[values.Length * 8];
			for (int i = 0; i < values.Length; i++)
			{
				BinaryPrimitives.WriteSingleLittleEndian(new Span<byte>(bytes, i * 8, 4), values[i].X);
				BinaryPrimitives.WriteSingleLittleEndian(new Span<byte>(bytes, i * 8 + 4, 4), values[i].Y);
			}
			return new Buffer(bytes);
		}
	}
}
