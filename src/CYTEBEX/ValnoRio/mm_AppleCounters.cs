/*
 * Static counters shared by the airplane rules and every apple; they keep their values across
 * rounds until initialize calls Reset.
 */
namespace CYTEBEX.ValnoRio
{
	public class mm_AppleCounters
	{
        public static int apple = 0;
        public static int appleCounterClock = 0;
        public static int appleCounterGold  = 0;

        public static void Reset()
        {
            mm_AppleCounters.apple = 0;
            mm_AppleCounters.appleCounterClock = 0;
            mm_AppleCounters.appleCounterGold = 0;
        }
	}

}
