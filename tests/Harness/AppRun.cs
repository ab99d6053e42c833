// A run of the app as the host plays it, on a data folder of its own, with typed commands.
using System;
using System.IO;
using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.Internal;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests {

	public sealed class AppRun : IDisposable {
		public readonly string Data;
		readonly bool _ownData;

		/// <summary> Starts the app (or one scene) on a new data folder, or on the given one (a later run). </summary>
		public AppRun( string scene = HostApp.FirstScene, string data = null, int seed = 0 ) {
			_ownData = data == null;
			Data = data ?? Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
			Statics.Reset();
			HostApp.Setup(Data, seed);
			HostApp.Start(scene);
		}

		public AppRun Do( params string[] commands ) {
			foreach( var c in commands ) HostApp.Execute(c);
			return this;
		}

		public AppRun Wait( float seconds ) { HostApp.Wait(seconds); return this; }

		public string Screen { get { return HostApp.Screen(); } }
		public string Scene { get { return Application.loadedLevelName; } }
		public bool Quit { get { return HostApp.Quitting; } }
		public GameObject Find( string name ) { return HostApp.Find(name); }
		public T Get<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

		/// <summary> The text shown by the object with this name (a label on it or its children). </summary>
		public string Text( string name ) {
			var go = Find(name);
			if( go == null ) return null;
			var label = go.GetComponentInChildren<UILabel>();
			if( label != null ) return label.text;
			var text = go.GetComponentInChildren<UnityEngine.UI.Text>();
			return text != null ? text.text : go.GetComponentInChildren<TextMesh>()?.text;
		}

		/// <summary> From the start of the app to the start screen, past the first-run present. </summary>
		public AppRun ToStartScreen() {
			Do("wait 4");
			return Find("OkButton") != null ? Do("tap OkButton", "wait 0.5") : this;
		}

		/// <summary> From the start of the app to the game list (past the splash, the first-run present and the daily
		/// bonus screen). </summary>
		public AppRun ToGameList() {
			ToStartScreen().Do("tap StartButton", "wait 0.5");
			if( Scene == "DailyBonus" ) Do("tap TakeButton", "wait 0.5");
			return Do("wait 0.5");
		}

		/// <summary> Plays a hockey round from the tutorial on: a shot behind the gate every 1.5 s until the time is over. </summary>
		public AppRun PlayHockey() {
			Do("wait 0.5", "tap CloseTutorial", "wait 5");
			while( !Project.Gameplay.Finished && !Project.Gameplay.Context.Time.IsOver ) Do("tap 1190 360", "wait 1.5");
			return this;
		}

		/// <summary> The right answer to the parental gate's question on screen. </summary>
		public string GateAnswer() {
			var m = System.Text.RegularExpressions.Regex.Match(Text("Question"), @"(\d+) × (\d+)");
			return (int.Parse(m.Groups[1].Value) * int.Parse(m.Groups[2].Value)).ToString();
		}

		public AppRun PassGate() {
			Do("wait 0.5");
			return Do("tap " + GateAnswer(), "wait 1");
		}

		/// <summary> Quits and starts the app again on the same data folder. </summary>
		public AppRun Restart() {
			HostApp.Quit();
			return new AppRun(HostApp.FirstScene, Data);
		}

		public void Dispose() {
			HostApp.Quit();
			var errors = Engine.Errors.ToList();
			if( _ownData && Directory.Exists(Data) ) Directory.Delete(Data, true);
			if( errors.Count > 0 ) throw new InvalidOperationException("The run threw: " + errors[0]);
		}
	}
}
