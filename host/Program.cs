// The start: dotnet run --project host [-- SCENE]. Player data lives in GAME_DATA (default ./playerdata);
// commands come one a line on standard input (see README).
using System;
using System.IO;

namespace Host {

	static class Program {
		static int Main( string[] args ) {
			var data = Environment.GetEnvironmentVariable("GAME_DATA");
			if( string.IsNullOrEmpty(data) ) data = Path.Combine(Environment.CurrentDirectory, "playerdata");
			var seed = int.TryParse(Environment.GetEnvironmentVariable("GAME_SEED"), out var s) ? s : 0;
			HostApp.Setup(Path.GetFullPath(data), seed);
			var scene = args.Length > 0 ? args[0] : HostApp.FirstScene;
			if( !UnityEngine.Application.CanStreamedLevelBeLoaded(scene) ) {
				Console.Error.WriteLine("No scene named " + scene);
				return 1;
			}
			HostApp.Start(scene);
			string line;
			while( !HostApp.Quitting && (line = Console.ReadLine()) != null ) {
				Console.WriteLine("> " + line);
				HostApp.Execute(line);
			}
			HostApp.Quit();
			return 0;
		}
	}
}
