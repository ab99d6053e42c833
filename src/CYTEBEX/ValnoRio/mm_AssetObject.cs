/*
 * Asset holding tuning numbers that can be edited in the inspector: a time limit of 30 and a bee
 * time range from 10 to 15.
 */
using UnityEngine;

namespace CYTEBEX.ValnoRio
{
    public class mm_AssetObject : ScriptableObject
    {
        public float timeMax = 30;
        public float beeTimeMin = 10;
        public float beeTimeMax = 15;
        // Use this for initialization
        void OnEnable()
        {
        
        }
    
        void Update ()
        {
        
        }
    }
}
