using UnityEngine;

namespace CYTEBEX.ValnoRio
{
    /// <summary>
    /// Shows the saved best score once at start, under the key from the game rules.
    /// </summary>
    public class mm_BestScore : MonoBehaviour
    {
        public string prefix;
        private TextMesh tm;
        // Use this for initialization
        void Start ()
        {
            // Without game rules in the scene the text stays as authored.
            if (!mm_basicGameRules.inst)
                return;
            tm = GetComponent<TextMesh>();
            tm.text = prefix + PlayerPrefs.GetInt(mm_basicGameRules.inst.prefsScoreString, 0);
        }
    
        // Update is called once per frame
        void Update ()
        {
        
        }
    }
}
