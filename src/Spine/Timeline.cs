using System.Collections.Generic;

namespace Spine
{
	/// <summary>
	/// Events fired between lastTime and time are added to the events list, and alpha weights the
	/// applied values.
	/// </summary>
	public interface Timeline
	{
		/// <summary>Sets this timeline's values on the skeleton.</summary>
		void Apply (Skeleton skeleton, float lastTime, float time, List<Event> events, float alpha);
	}
}
