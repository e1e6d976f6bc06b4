using System;
using System.IO;
using Xunit;

// The engine stand-ins keep static state (the bundle registry, the render context), so tests run
// one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tg2014_2.Tests
{
	/// <summary>
	/// Starts the program once per test process, as `dotnet run` does, and closes it with an Escape
	/// key on standard input; afterwards the registry is filled and Application.Current is set.
	/// </summary>
	static class Boot
	{
		static bool started;

		public static string Run()
		{
			if (started) return null;
			started = true;
			return RunMain("Escape\n");
		}

		public static string RunMain(string input)
		{
			var output = new StringWriter();
			var stdout = Console.Out;
			Console.SetIn(new StringReader(input));
			Console.SetOut(output);
			try
			{
				__Program__b00.Main();
			}
			finally
			{
				Console.SetOut(stdout);
			}
			return output.ToString();
		}
	}
}
