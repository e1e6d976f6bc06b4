// Stand-in for the engine's window and keyboard. There is no real window: the title, fullscreen
// flag and pointer cursor are only kept. Each line read from standard input that names a Key raises
// KeyDown on the next frame; with no input there are no keys. Close() ends the frame loop.
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace Uno.Platform
{
	public enum Key
	{
		Escape
	}

	public enum PointerCursor
	{
		Default,
		None
	}

	public class KeyEventArgs : EventArgs
	{
		public Key Key { get; private set; }

		public KeyEventArgs(Key key)
		{
			Key = key;
		}
	}

	public class Window
	{
		readonly ConcurrentQueue<Key> _keys = new ConcurrentQueue<Key>();

		public string Title { get; set; }
		public bool Fullscreen { get; set; }
		public PointerCursor PointerCursor { get; set; }
		public bool IsClosed { get; private set; }

		public event EventHandler<KeyEventArgs> KeyDown;

		public Window()
		{
			var input = Console.In;
			var reader = new Thread(() =>
			{
				string line;
				while ((line = input.ReadLine()) != null)
				{
					Key key;
					if (Enum.TryParse(line.Trim(), out key))
						_keys.Enqueue(key);
				}
			});
			reader.IsBackground = true;
			reader.Start();
		}

		internal void RaiseKeys()
		{
			Key key;
			while (_keys.TryDequeue(out key))
				if (KeyDown != null) KeyDown(this, new KeyEventArgs(key));
		}

		public void Close()
		{
			IsClosed = true;
		}
	}
}
