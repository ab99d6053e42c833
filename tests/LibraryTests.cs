// The parts of the library no screen calls yet: events, counters and conditions, the state machine of objects, URL
// and hash helpers, command history, web requests with a cookie session (against a loopback server the test
// starts), the texture cache, splines, transforms and textures, and the physics shadow of Spine bones.
using System.Collections.Generic;
using System.Linq;
using HttpListener = System.Net.HttpListener;
using HttpListenerContext = System.Net.HttpListenerContext;
using HttpListenerException = System.Net.HttpListenerException;
using System.Text;
using JalbeBex;
using Project;
using Project.Conditions;
using Project.Events;
using UnityEngine;
using Xunit;

namespace Tests {

	/// <summary>
	/// Tests here build library objects by hand; those that need GameObjects, coroutines or frames
	/// open an AppRun on the Loading scene, advance it with Wait and dispose it through using, so
	/// each test gets its own run.
	/// </summary>
	public class LibraryTests {

		/// <summary>
		/// One registrator fans each registered event out to the global trigger and to the triggers
		/// added for its id. An event's amount defaults to 1, as the global tap count going from 4
		/// to 5 after a single tap shows.
		/// </summary>
		[Fact]
		public void EventsRegisteredByNameCountInTheirWindowResetAndCallBackAndConditionsReadTheCounters() {
			var registrator = new EventRegistrator();
			// RegisterEvent below takes the name, so these ids are the keys that the triggers and
			// counters are read by.
			int tap = registrator.GetEventId("tap"), miss = registrator.GetEventId("miss");
			// Read both by event name (GetCounter) and by event id (the indexer).
			var all = new Counters();
			var inTime = new SimpleCounter();
			var sequence = new CounterManager().GetCounter("sequence");
			var calls = new List<int>();
			registrator.AddGlobalTrigger(new CountAllEventsTrigger(all));
			registrator.AddTrigger(tap, new CountEventInTimeTrigger(inTime, 2));
			registrator.AddTrigger(tap, new CountEventSequenceTrigger(sequence, 3));
			// Both triggers sit on the miss id, so one miss resets the sequence and records its id
			// once.
			registrator.AddTrigger(miss, new ResetOnEventTrigger((IResettable)sequence));
			registrator.AddTrigger(miss, new ExecuteMethodOnEventTrigger((id, time, amount) => calls.Add(id)));
			// By the checks below, the condition holds with an amount of 3 inside a 2-second
			// window and fails with 1 or 2.
			var burst = new TimeRangeEventCondition(2, 3);
			registrator.AddTrigger(tap, burst);

			// At 0.5 both taps lie in the 2-second window: 1 + 2 = 3.
			registrator.RegisterEvent("tap", 0f);
			registrator.RegisterEvent("tap", 0.5f, 2);
			Assert.Equal(3, inTime.Value);
			Assert.True(((ICondition)burst).CheckCondition());
			// At 3 the earlier taps are 3 and 2.5 seconds old, outside the window, so only this
			// tap's 1 remains.
			registrator.RegisterEvent("tap", 3f);
			Assert.Equal(1, inTime.Value);
			Assert.False(((ICondition)burst).CheckCondition());
			// The sequence has summed all three taps, 1 + 2 + 1 = 4, with nothing resetting it
			// yet.
			Assert.Equal(4, sequence.Value);
			Assert.True(new SimpleCounterCondition(sequence, 4).CheckCondition());
			// The range check passes at its lower bound, with 4 taps in the global count.
			Assert.True(new RangeCounterCondition(all.GetCounter("tap"), 4, 5).CheckCondition());

			registrator.RegisterEvent("miss", 4f);
			Assert.Equal(0, sequence.Value);
			Assert.Equal(new[] { miss }, calls);
			Assert.Equal(1, all[miss]);
			// RemoveTriggers drops only the per-id triggers of tap: the next tap leaves the
			// in-time counter at 1, while the global count still goes from 4 to 5.
			registrator.RemoveTriggers(tap);
			registrator.RegisterEvent("tap", 5f);
			Assert.Equal(1, inTime.Value);
			Assert.Equal(5, all[tap]);
			Assert.False(ConstantCondition.FALSE.CheckCondition());

			// an older event still inside the window counts, and a reset after the records went round starts from zero
			var steps = new EventRegistrator();
			var window = new SimpleCounter();
			var inWindow = new CountEventInTimeTrigger(window, 2);
			var three = new TimeRangeEventCondition(2, 3);
			steps.AddTrigger(steps.GetEventId("step"), inWindow);
			steps.AddTrigger(steps.GetEventId("step"), three);
			// At 2.5 the tap at 0 is out of the 2-second window and the one at 1.5 is in: 1 + 2 =
			// 3.
			steps.RegisterEvent("step", 0f);
			steps.RegisterEvent("step", 1.5f);
			steps.RegisterEvent("step", 2.5f, 2);
			Assert.Equal(3, window.Value);
			Assert.True(((ICondition)three).CheckCondition());
			// These 130 taps run from 3.00 to 4.29 seconds, all within 2 seconds of the tap at 5.
			for( int i = 0; i < 130; i++ ) steps.RegisterEvent("step", 3f + i * 0.01f);
			inWindow.Reset();
			three.Reset();
			// After the resets only this tap's amount of 2 counts, one short of the condition's 3.
			steps.RegisterEvent("step", 5f, 2);
			Assert.Equal(2, window.Value);
			Assert.False(((ICondition)three).CheckCondition());
			// 2 + 1 = 3 within half a second brings the condition back.
			steps.RegisterEvent("step", 5.5f);
			Assert.True(((ICondition)three).CheckCondition());
		}

		/// <summary>
		/// A command with no effect; the history check only compares instances.
		/// </summary>
		class Step : Project.Commands.ICommand { public void Execute() { } }

		/// <summary>
		/// Each push deactivates the object of the state it leaves, and each pop reactivates the
		/// object of the state it returns to.
		/// </summary>
		[Fact]
		public void StatesHistoryUrlParametersAndHashes() {
			using( var run = new AppRun("Loading") ) {
				GameObject a = new GameObject("A"), b = new GameObject("B"), c = new GameObject("C");
				var sm = new GameObjectSM(a, new[] { a, b, c });
				sm.Run();
				Assert.True(a.activeSelf && !b.activeSelf && !c.activeSelf);
				sm.PushState(b);
				sm.PushState(c);
				Assert.True(sm.InState(c) && !b.activeSelf);
				sm.PopState();
				Assert.True(sm.InState(b) && b.activeSelf && !c.activeSelf);
				// After Reset, a single PopState lands on the first state a, with b inactive.
				sm.Reset();
				sm.PopState();
				Assert.True(sm.InState(a) && a.activeSelf && !b.activeSelf);
			}
			// A capacity of 2 keeps the two newest commands: after three pushes the pops give
			// third, then second, then null, because first was dropped.
			var history = new Project.Commands.CommandHistory(2);
			Project.Commands.ICommand first = new Step(), second = new Step(), third = new Step();
			history.Push(first);
			history.Push(second);
			history.Push(third);
			Assert.Same(third, history.Pop());
			Assert.Same(second, history.Pop());
			Assert.Null(history.Pop());

			var query = NewtworkUtils.ExtractUrlParams("http://example.org/a?name=Zen&age=7");
			Assert.Equal("Zen", query["name"]);
			Assert.Equal("7", query["age"]);
			// A repeated key keeps its last value but its first position, and a key without '='
			// gets an empty value. The empty piece after the trailing '&' adds nothing, which
			// leaves two entries.
			query = NewtworkUtils.ExtractUrlParams("http://example.org/a?name=Zen&flag&name=Jo&");
			Assert.Equal(new[] { "name=Jo", "flag=" }, query.Select(p => p.Key + "=" + p.Value));
			// With no query, the fragment after '#' is read as a key with an empty value.
			Assert.Equal("", NewtworkUtils.ExtractUrlParams("http://example.org/a#top")["top"]);
			// The hash is expected as 32 lowercase hex digits.
			Assert.Equal("900150983cd24fb0d6963f7d28e17f72", NewtworkUtils.GetMD5Hash("abc"));
		}

		[Fact]
		public void AFormPostKeepsTheServersCookieForTheNextRequestAndATextureByUrlIsFetchedOnce() {
			var listener = new HttpListener();
			int port = 0;
			// Tries ports 50100 to 50199 with a fresh listener each time and keeps the first that
			// starts. If none starts, port ends at 50200 and the server loop below never runs.
			for( port = 50100; port < 50200; port++ ) {
				try { listener = new HttpListener(); listener.Prefixes.Add("http://127.0.0.1:" + port + "/"); listener.Start(); break; } catch( HttpListenerException ) { }
			}
			// Counts requests for /picture, so the check below can show that the texture cache
			// fetches only once.
			int pictures = 0;
			// The server answers one request at a time from a background task. Stop in the finally
			// block makes GetContext throw, and the catch ends the task.
			var server = System.Threading.Tasks.Task.Run(() => {
				while( listener.IsListening ) {
					HttpListenerContext context;
					try { context = listener.GetContext(); } catch { return; }
					string body;
					// /login echoes the posted form body and sets the sid cookie, /picture returns
					// a fixed body, and any other path echoes the Cookie header.
					if( context.Request.Url.AbsolutePath == "/login" ) {
						body = "hello " + new System.IO.StreamReader(context.Request.InputStream).ReadToEnd();
						context.Response.AddHeader("Set-Cookie", "sid=s42; Path=/");
					} else if( context.Request.Url.AbsolutePath == "/picture" ) {
						pictures++;
						body = "png";
					} else {
						// Without a Cookie header the indexer gives null, so the body is just
						// "cookie ".
						body = "cookie " + context.Request.Headers["Cookie"];
					}
					var bytes = Encoding.UTF8.GetBytes(body);
					context.Response.OutputStream.Write(bytes, 0, bytes.Length);
					context.Response.Close();
				}
			});
			try {
				using( var run = new AppRun("Loading") ) {
					var url = "http://127.0.0.1:" + port + "/";
					var session = new WebSession();
					var form = new WWWForm();
					form.AddField("name", "zen");
					string login = null, whoami = null, anonymous = null;
					// A WWWForm holding only fields is posted URL-encoded, so the server echoes
					// "name=zen".
					WebRequest.To(url + "login").WithForm(form).InSession(session).ExecuteAsync(r => login = r.text);
					run.Wait(0.2f);
					// Only the request in the session carries the sid cookie from the login; the
					// second request goes out without one.
					WebRequest.To(url + "whoami").InSession(session).ExecuteAsync(r => whoami = r.text);
					WebRequest.To(url + "whoami").ExecuteAsync(r => anonymous = r.text);
					run.Wait(0.2f);
					Assert.Equal("hello name=zen", login);
					Assert.Equal("cookie sid=s42", whoami);
					Assert.Equal("cookie ", anonymous);

					var textures = new List<Texture2D>();
					// The first call fetches from the server. The second, made after the Wait,
					// calls back before the count is read, with the same texture object and no
					// second server hit.
					WebTextureCache.Global.GetTexture(url + "picture", textures.Add);
					run.Wait(0.2f);
					WebTextureCache.Global.GetTexture(url + "picture", textures.Add);
					Assert.Equal(2, textures.Count);
					Assert.Same(textures[0], textures[1]);
					Assert.Equal(1, pictures);

					var steps = new List<int>();
					// After both steps have run, the check expects no object named "Steps" to
					// remain.
					MGAsyncExecutor.ProcessRequest(Steps(steps), "Steps");
					run.Wait(0.1f);
					Assert.Equal(new[] { 1, 2 }, steps);
					Assert.Null(run.Find("Steps"));
				}
			} finally {
				// Stopping the listener ends the server task; clearing the shared global cache
				// keeps this texture out of later tests.
				listener.Stop();
				WebTextureCache.Global.Clear();
			}
		}

		/// <summary>
		/// The yield splits the steps over two frames, so step 2 shows only after the run advances.
		/// </summary>
		static System.Collections.IEnumerator Steps( List<int> steps ) {
			steps.Add(1);
			yield return null;
			steps.Add(2);
		}

		[Fact]
		public void SplinesTransformsAndTexturesDoTheirPart() {
			using( var run = new AppRun("Loading") ) {
				// The spline and decorator are set up inside this block; the children are read
				// after it closes, by which time the decorator has placed its items.
				using( UnityEngine.Internal.Engine.Loading() ) {
					var line = new GameObject("Line");
					var spline = line.AddComponent<BezierSpline>();
					spline.points = new[] { new Vector3(0, 0), new Vector3(1, 0), new Vector3(2, 0), new Vector3(3, 0) };
					var decorator = line.AddComponent<SplineDecorator>();
					decorator.spline = spline;
					// Two copies of the single item along a straight spline from x 0 to x 3 land
					// at both ends, 0 and 3.
					decorator.frequency = 2;
					decorator.items = new[] { new GameObject("Item").transform };
				}
				var placed = run.Find("Line").transform.Cast<Transform>().Select(t => t.position.x).ToArray();
				Assert.Equal(new[] { 0f, 3f }, placed);
				// The child count is read only after a short Wait, not straight after the call.
				run.Find("Line").transform.DestroyChildren();
				run.Wait(0.05f);
				Assert.Equal(0, run.Find("Line").transform.childCount);

				var parent = new GameObject("Parent").transform;
				// With null it creates "Made" under parent, and given that object it hands the
				// same one back. The component check likewise returns one AudioSource both times.
				var made = MGRuntimeUtils.CheckGameObject(null, "Made", parent);
				Assert.Same(made, MGRuntimeUtils.CheckGameObject(made, "Made", parent));
				Assert.Same(MGRuntimeUtils.CheckComponent<AudioSource>(made), MGRuntimeUtils.CheckComponent<AudioSource>(made));
				// The copy takes the given name and local position and keeps its source's
				// AudioSource.
				var copy = MGRuntimeUtils.Instantiate(made, "Copy", parent, new Vector3(1, 2, 0), Quaternion.identity);
				Assert.Equal("Copy", copy.name);
				Assert.Equal(new Vector3(1, 2, 0), copy.transform.localPosition);
				Assert.NotNull(copy.GetComponent<AudioSource>());
				Assert.Equal("Bundled", MGRuntimeUtils.InstantiateFromBundle(null, "Bundled", parent).name);

				var texture = new Texture2D(6, 6);
				texture.SetPixels(Enumerable.Repeat(Color.red, 36).ToArray());
				texture.DrawOutline(Color.blue);
				Assert.Equal(Color.blue, texture.GetPixel(0, 0));
				Assert.Equal(Color.blue, texture.GetPixel(2, 4));
				Assert.Equal(Color.red, texture.GetPixel(3, 2));
				// Copy leaves the original at 6×6 for the scaling below, where a factor of 2 gives
				// a height of 12.
				var small = texture.Copy().ResizeTexture(3, 3);
				Assert.Equal(3, small.width);
				Assert.Equal(Color.blue, small.GetPixel(0, 0));
				// In both filter modes, the corner and an edge pixel of the 12×12 result must stay
				// blue and its middle must stay red.
				foreach( var mode in new[] { Texture2DExtensions.ImageFilterMode.Nearest, Texture2DExtensions.ImageFilterMode.Biliner } ) {
					var big = texture.ScaleTexture(mode, 2);
					Assert.Equal(12, big.height);
					Assert.Equal(Color.blue, big.GetPixel(11, 11));
					Assert.Equal(Color.blue, big.GetPixel(11, 5));
					Assert.Equal(Color.red, big.GetPixel(6, 6));
				}
			}
		}

		[Fact]
		public void AKinematicShadowDrivesTheBonesOfItsSourceFromItsSimulatedCopy() {
			using( var run = new AppRun("Loading") ) {
				Transform arm;
				using( UnityEngine.Internal.Engine.Loading() ) {
					var rig = new GameObject("Rig");
					rig.transform.SetParent(new GameObject("Skeleton").transform, false);
					rig.AddComponent<Rigidbody>();
					rig.AddComponent<SkeletonUtilityBone>().boneName = "root";
					var armObject = new GameObject("Arm");
					armObject.transform.SetParent(rig.transform, false);
					armObject.AddComponent<SkeletonUtilityBone>().boneName = "arm";
					armObject.AddComponent<Rigidbody>().useGravity = true;
					armObject.AddComponent<BoxCollider>();
					arm = armObject.transform;
					// The shadow is added last, after both bones and the arm's body and collider
					// exist.
					rig.AddComponent<SkeletonUtilityKinematicShadow>().hideShadow = false;
				}
				// After half a second the arm has lost its Rigidbody and BoxCollider yet has still
				// fallen, so its motion comes from the simulated copy. A bone count of 2 shows the
				// copy leaves no extra active bones.
				run.Wait(0.5f);
				Assert.Null(arm.GetComponent<Rigidbody>());
				Assert.Null(arm.GetComponent<BoxCollider>());
				Assert.True(arm.localPosition.y < -0.5f);
				Assert.Equal(2, Object.FindObjectsOfType<SkeletonUtilityBone>().Length);
			}
		}
	}
}
