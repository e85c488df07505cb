using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Program.Tests
{
	/// <summary>Starts the game and plays frames the way the host does.</summary>
	static class Play
	{
		public static main.AppData Data => form.MyFormBase.apdat_;

		public static main.Main Start(string screen = null, int n = 0)
		{
			main.Main game = new main.Main();
			if (screen != null) {
				host.Host.Open(game, screen, n);
			}
			return game;
		}
		/// <summary>Runs one frame per line, as lines of standard input.</summary>
		public static main.Main Frames(this main.Main game, params string[] lines)
		{
			foreach (string line in lines) {
				host.Host.Run(game, line, TextWriter.Null);
			}
			return game;
		}
		/// <summary>Taps the touch area of the last frame that gives code.</summary>
		public static main.Main Tap(main.Main game, int code)
		{
			int i = game.g_.touches_.FindIndex(t => t.touch_[1] == code);
			Assert.True(0 <= i, "no touch area " + code);
			return game.Frames("TAP" + i);
		}
		/// <summary>The texts drawn in the last frame.</summary>
		public static string Screen(this main.Main game)
		{
			return string.Join("\n", game.g_.texts_.Select(t => t.text_));
		}
		public static List<string> Forms(this main.Main game)
		{
			return main.Main.formMan_.forms_.ConvertAll(f => f.GetName());
		}
		public static string Top(this main.Main game)
		{
			return main.Main.formMan_.GetTop().GetName();
		}
	}
}
