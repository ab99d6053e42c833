// What the screens show beside their main job: the avatar's moods, and the scene helpers as the screens use them.
using System.Linq;
using CYTEBEX.ValnoRio;
using Project;
using Project.Services;
using UnityEngine;
using Xunit;

namespace Tests {

	public class ScreenPartsTests {

		[Fact]
		public void TheMenuAvatarPlaysItsMoodWithItsVoiceOnATapIdlesAndIsSadWhenAPurchaseIsCancelled() {
			using( var run = new AppRun() ) {
				// The avatar starts with no animation, so the first check shows that nothing plays
				// until it is tapped.
				run.ToStartScreen().Wait(2.5f);
				var skeleton = run.Find("Skeleton").GetComponent<SkeletonAnimation>();
				Assert.Null(skeleton.AnimationName);
				// The number of one-shot sounds played so far is kept, so that the check after the
				// tap only looks at sounds played by the tap itself.
				int sounds = AudioSource.OneShots.Count;
				run.Do("tap Avatar", "wait 0.1");
				// A tap plays one of the two mood animations, chosen from a set, and the next
				// check looks among the new one-shots for one of four voice clips.
				Assert.Contains(skeleton.AnimationName, new[] { "zenvoto_lol", "zenvoto_stryke" });
				Assert.Contains(AudioSource.OneShots.Skip(sounds), s => new[] { "hooray", "giggle", "great", "yes" }.Contains(s.Key.name));
				// Three seconds after the tap the mood has ended and the skeleton has no animation
				// again; after 18 more seconds of no input it has moved on to one of the two idle
				// animations.
				run.Wait(3);
				Assert.Null(skeleton.AnimationName);
				run.Wait(18);
				Assert.Contains(skeleton.AnimationName, new[] { "zenvoto_idle", "animation" });
				run.Wait(3);

				// The gate has to be passed before the shop opens. Cancelling a purchase there
				// turns the shop's avatar sad.
				run.Do("tap ShopButton").PassGate();
				Assert.Equal("Shop", run.Scene);
				run.Do("tap 10 candies", "wait 0.1");
				// The skeleton is looked up again because the shop is a different scene, and the
				// one found on the start screen belongs to the scene that was left.
				Assert.Equal("zenvoto_sad", run.Find("Skeleton").GetComponent<SkeletonAnimation>().AnimationName);
			}
		}

		[Fact]
		public void TheMascotReactsOneAtATimeWithACooldown() {
			using( var run = new AppRun("Bees") ) {
				run.Wait(0.2f);
				var mascot = ZenvotoNewAnimator.Instance;
				var skeleton = run.Find("Zenvoto").GetComponent<SkeletonAnimation>();
				// Sad is asked for straight after funny, and the funny animation stays, so only
				// one reaction plays at a time.
				mascot.PlayFunnyAnim();
				mascot.PlaySadAnim();
				Assert.Equal("zenvoto_lol", skeleton.AnimationName);
				Assert.Contains(mascot.GetComponent<AudioSource>().clip.name, new[] { "hooray", "giggle" });
				// 1.3 seconds later the funny reaction has ended in an idle animation. Sad is
				// still refused, so a cooldown is still running. It has ended by 4.4 seconds after
				// the funny one, when sad finally plays.
				run.Wait(1.3f);
				Assert.Equal("Zenvoto_idle4", skeleton.AnimationName);
				mascot.PlaySadAnim();
				Assert.Equal("Zenvoto_idle4", skeleton.AnimationName);
				run.Wait(3.1f);
				mascot.PlaySadAnim();
				Assert.Equal("zenvoto_sad", skeleton.AnimationName);
			}
		}

		[Fact]
		public void TheScreensHelpersCountDownShowPanelsHideTheTimeOutScaleTheCentredGameAndBumpTheHUD() {
			using( var run = new AppRun() ) {
				run.Wait(0.3f);
				// The countdown shows "1" at 0.3 seconds and is removed by 1.5 seconds.
				Assert.Equal("1", run.Text("Countdown"));
				run.Wait(1.2f);
				Assert.Null(run.Find("Countdown"));
				run.Do("wait 2.5", "tap OkButton", "wait 0.5");
				// The sign-in button sits under a root named "Social UI", and the "MoreScenes"
				// object is absent from this screen.
				Assert.Equal("Social UI", run.Find("FacebookButton").transform.root.name);
				Assert.Null(run.Find("MoreScenes"));

				var label = run.Find("InfoButton").GetComponentInChildren<UILabel>();
				// The info button label's depth is kept so the test can show that opening the info
				// panel raises it by one and closing the panel puts it back.
				int depth = label.depth;
				run.Do("tap InfoButton", "wait 0.1");
				Assert.Equal("v1.00.0", run.Text("Version"));
				Assert.NotNull(run.Find("Mask(Clone)"));
				Assert.Equal(depth + 1, label.depth);
				run.Do("tap CloseInfo", "wait 0.1");
				Assert.Null(run.Find("Version"));
				Assert.Null(run.Find("Mask(Clone)"));
				Assert.Equal(depth, label.depth);
				// A second opening has a mask again, so closing the panel removed that mask
				// instance rather than leaving one to reuse.
				run.Do("tap InfoButton", "wait 0.1");
				Assert.NotNull(run.Find("Mask(Clone)"));
				run.Do("tap CloseInfo", "wait 0.1");

				var language = run.Find("LanguageButton").GetComponent<SelectableElement>();
				Assert.True(language.transform.Find("Unselected").gameObject.activeSelf);
				// After it is selected, the element shows its "Selected" child and hides
				// "Unselected" within 0.05 seconds.
				SelectableElement.SelectObject(language.gameObject, true);
				run.Wait(0.05f);
				Assert.True(language.transform.Find("Selected").gameObject.activeSelf);
				Assert.False(language.transform.Find("Unselected").gameObject.activeSelf);

				run.Do("tap StartButton", "wait 0.5", "tap TakeButton", "wait 3");
				var pictures = Object.FindObjectsOfType<AutoScaleCentered>();
				// Of the auto-scaled pictures, the one nearest x = 0 is scaled to 1.3 and the one
				// farthest from it stays at 1, within two decimal places.
				Assert.Equal(1.3f, pictures.OrderBy(p => Mathf.Abs(p.transform.position.x)).First().transform.localScale.x, 2);
				Assert.Equal(1f, pictures.OrderBy(p => Mathf.Abs(p.transform.position.x)).Last().transform.localScale.x, 2);
				var candies = run.Find("CandyHUD").transform;
				// Gaining one candy bumps the HUD to scale 1.3 by 0.2 seconds, and it is back at 1
				// by 0.5 seconds.
				StoreService.GiveItem("candy", 1);
				run.Wait(0.2f);
				Assert.Equal(1.3f, candies.localScale.x, 2);
				run.Wait(0.3f);
				Assert.Equal(1f, candies.localScale.x, 2);

				run.Do("tap Hockey", "wait 1", "tap CloseTutorial", "wait 4");
				// The limit is cut by 59 so the round ends soon, and the loop waits until the
				// timer reports it is over. The time-out banner then appears and is gone within 2
				// seconds.
				Gameplay.Context.Time.AddLimit(-59);
				while( !Gameplay.Context.Time.IsOver ) run.Wait(0.1f);
				run.Wait(0.1f);
				Assert.NotNull(run.Find("TimeOut"));
				run.Wait(2);
				Assert.Null(run.Find("TimeOut"));
			}
			using( var run = new AppRun("MiniGames") ) {
				int level = QualitySettings.GetQualityLevel();
				// "Increase" and "Decrease" each move the quality level by exactly one, so the
				// level ends where it started.
				run.Do("wait 0.1", "tap Increase Quality Level");
				Assert.Equal(level + 1, QualitySettings.GetQualityLevel());
				run.Do("tap Decrease Quality Level");
				Assert.Equal(level, QualitySettings.GetQualityLevel());
				run.Do("tap ButterfliesButton", "wait 0.5");
				var flower = run.Find("Flower1");
				// The flower's "Good" sprite is drawn 10 sorting orders above the flower's own
				// renderer.
				Assert.Equal(flower.GetComponent<SpriteRenderer>().sortingOrder + 10, flower.transform.Find("Good").GetComponent<SpriteRenderer>().sortingOrder);
				Assert.NotNull(run.Find("QualityTuning"));
			}
		}
	}
}
