/*
 * Shows the logs in the bear's hands. Once a gameplay context exists, each frame hand log i is
 * active when bearLogs % 6 exceeds i, so after 8 good logs the first two show.
 */
using UnityEngine;

namespace CYTEBEX.ValnoRio
{
	public class mm_LogsBear : MonoBehaviour
	{
        public GameObject[] handsLogs;
        mm_LogsGameRules game;


        void Start()
        {
            game = (mm_LogsGameRules)mm_LogsGameRules.inst;        
        }

        void Update()
        {
            if (Project.Gameplay.Context != null)
            {
                for (int i = 0; i < 6; i++)
                {
                    handsLogs[i].SetActive(game.bearLogs % 6 > i);             
                }
            }            
        }		

	}
}
