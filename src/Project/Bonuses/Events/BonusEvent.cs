/*
 * Event sent when a bonus is granted. TakenMaximum defaults to false, and the first-run grant sets
 * it to true.
 */
using UnityEngine;
using Project.Events;

namespace Project.Bonuses.Events
{
    public class BonusEvent : ExtendedEvent
	{
		public static readonly EventSpecial TAKEN = new EventSpecial("Bonus taken");
		
        public BonusEvent(BonusInfo bonus, EventSpecial special, bool takenMaximum=false) : base(special)
		{
			Bonus = bonus;
			TakenMaximum = takenMaximum;
		}

        public BonusInfo Bonus { get; private set; }
		public bool TakenMaximum { get; private set; }
	}
}
