/*
 * Reads values one after another from a Buffer. Each Read call first moves the offset forward by
 * the value's size and then reads at the old offset, with the byte order chosen at construction
 * (little-endian by default).
 */
using Uno;
using Uno.Scenes;
using Uno.Graphics;

namespace Tg2014_2
{
	public class BufferReader {
		Buffer buffer;
		/// <summary>
		/// The next read position starts at zero and only grows.
		/// </summary>
		int offsetAt;
		bool littleEndian;

		public float ReadFloat() {
			offsetAt += 4;
			return buffer.GetFloat(offsetAt - 4, littleEndian);
		}
		
		public long ReadLong() {
			offsetAt += 8;
			return buffer.GetLong(offsetAt - 8, littleEndian);
		}
		
		public int ReadInt() {
			offsetAt += 4;
			return buffer.GetInt(offsetAt - 4, littleEndian);
		}
		
		public float ReadByte() {
			offsetAt += 1;
			return buffer.GetByte(offsetAt - 1);
		}

		public BufferReader(Buffer buffer, bool littleEndian = true) 
		{
			this.buffer = buffer;
			this.littleEndian = littleEndian;
		}
	}
}
