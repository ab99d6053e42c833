// What one process keeps between runs: the project's static state, put back as a new app start finds it.
using System.Collections;
using System.Reflection;
using Project;
using Project.Managers;

namespace Tests {

	/// <summary>
	/// Each field is found by name through reflection, so a renamed or removed field makes GetField
	/// give null and the call on it throw, which fails every run at its start.
	/// </summary>
	static class Statics {
		const BindingFlags Flags = BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;

		static void Set( System.Type type, string field, object value ) {
			type.GetField(field, Flags).SetValue(null, value);
		}
		/// <summary>
		/// Empties the list held in the field in place, keeping the same list object, so the field
		/// must hold an IList.
		/// </summary>
		static void Clear( System.Type type, string field ) {
			((IList)type.GetField(field, Flags).GetValue(null)).Clear();
		}

		public static void Reset() {
			Set(typeof(SceneLoader), "_loading", 0);
			Set(typeof(Project.Dialogs.Dialog), "_modeCounter", 0);
			Clear(typeof(Project.Control), "_controls");
			// Enum.ToObject makes the value 0 of each field's own enum type, so both state fields
			// can be reset without naming that type here.
			foreach( var f in new[] { "_state", "_requestedState" } ) {
				var field = typeof(Gameplay).GetField(f, Flags);
				field.SetValue(null, System.Enum.ToObject(field.FieldType, 0));
			}
			Set(typeof(Gameplay), "_context", null);
			Set(typeof(Gameplay), "_instance", null);
			Clear(typeof(Gameplay), "_elements");
			DailyBonus.Current.lastTakenDate = default(System.DateTime);
			DailyBonus.Current.continualTakeTimes = 0;
			((ISyncData)TimerManager.Global).SetSyncData(new Object2JsonSerializer(), "{}");
			HappenedEvents.Global.Reset();
			Leaderboard.Current.Clear();
			Leaderboard.Current.Refresh();
			Project.Social.SocialData.Current = null;
		}
	}
}
