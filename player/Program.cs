// The host stand-in: what the Unity player does for the game. It registers the scenes, loads `start`, runs
// frames at 60 a second in real time and passes a person's typed commands in (see Host for the commands).
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;

namespace Player
{
	static class Program
	{
		static int Main(string[] args)
		{
			string data = "player-data", noticeUrl = null;
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == "--data" && i + 1 < args.Length) data = args[++i];
				else if (args[i] == "--notice-url" && i + 1 < args.Length) noticeUrl = args[++i];
				else { Console.Error.WriteLine("usage: Player [--data DIR] [--notice-url URL]"); return 2; }
			}
			Host.Start(data, noticeUrl);

			var lines = new BlockingCollection<string>();
			new Thread(() =>
			{
				string line;
				while ((line = Console.ReadLine()) != null) lines.Add(line);
				lines.CompleteAdding();
			}) { IsBackground = true }.Start();

			var clock = Stopwatch.StartNew();
			double next = 0;
			while (!Host.quit)
			{
				if (Host.busyFrames == 0 && lines.TryTake(out var command))
				{
					Console.WriteLine("> " + command);
					Host.Execute(command);
				}
				else if (Host.busyFrames == 0 && lines.IsCompleted) Host.Execute("quit");
				if (Host.quit) break;
				next += Host.FrameTime;
				var wait = next - clock.Elapsed.TotalSeconds;
				if (wait > 0) Thread.Sleep(TimeSpan.FromSeconds(wait));
				Host.Frame();
			}
			return 0;
		}
	}
}
