/*
 * On Start it adds amountToSkip to the airplane rules' pending skip count; values of zero or less
 * are ignored there.
 */
using UnityEngine;

namespace CYTEBEX.ValnoRio
{
	public class mm_AppleSkip : MonoBehaviour
	{
		[SerializeField]
		private int amountToSkip = 1;
		
		private mm_AirplaneGameRules _rules;
		
		private void Start()
		{
			_rules = (mm_AirplaneGameRules)mm_AirplaneGameRules.inst;

			_rules.SkipAmount(amountToSkip);
		}
	}

}
