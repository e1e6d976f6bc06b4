// Stand-in for the sound device. No sound is made: a channel keeps its position and playing state
// and prints one line when Play() starts it.
using System.Globalization;
using Uno;

namespace Experimental.Audio
{
	public class Sound
	{
		readonly Buffer _data;

		public Sound(Buffer data)
		{
			_data = data;
		}

		public Channel PlayLoop()
		{
			// The loop starts at once; only Play() after a pause prints.
			var channel = new Channel();
			channel.IsPlaying = true;
			return channel;
		}
	}

	public class Channel
	{
		public bool IsPlaying { get; internal set; }

		/// <summary>
		/// Playback position in seconds.
		/// </summary>
		public double Position { get; set; }

		public void Play()
		{
			if (IsPlaying) return;
			IsPlaying = true;
			System.Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "music playing from {0:F2} s", Position));
		}

		public void Pause()
		{
			IsPlaying = false;
		}
	}
}
