using Uno;
using Uno.Runtime.Implementation.Internal;

namespace Uno.BundleAccess.Generated
{
	/// <summary>
	/// Named views into the bundled data: the shape files are byte ranges of slot 2 (blob0.bin),
	/// the music is the bundle file in slot 5.
	/// </summary>
	public static class AppBundle
	{
		public static class Source
		{
			public static Buffer Particles_pts_file
			{
				get { return Blob(0, 551); }
			}

			public static Buffer Zeros
			{
				get { return Blob(551, 596); }
			}

			public static Buffer One
			{
				get { return Blob(1147, 386); }
			}

			public static Buffer Two
			{
				get { return Blob(1533, 461); }
			}

			public static Buffer Three
			{
				get { return Blob(1994, 506); }
			}

			public static Buffer Twenty_two
			{
				get { return Blob(2500, 581); }
			}

			public static Buffer Shapeless
			{
				get { return Blob(3081, 476); }
			}

			public static Buffer Numpad
			{
				get { return Blob(3557, 731); }
			}

			public static Buffer Dollarsign
			{
				get { return Blob(4288, 626); }
			}

			public static Buffer Memory
			{
				get { return Blob(4914, 611); }
			}

			public static Buffer music_mp3
			{
				get { return ((BundleFile)BundleRegistry.Get(5)).Buffer; }
			}

			static Buffer Blob(int offset, int length)
			{
				return ((Buffer)BundleRegistry.Get(2)).CreateReadOnlySubBuffer(offset, length);
			}
		}
	}
}
