/*
 * Menu button that plays the shared tap sound and fires the tap animation trigger when tapped;
 * buttonType marks it as either the start button or the exit button.
 */
using UnityEngine;

namespace CYTEBEX.ValnoRio
{
    public class mm_StartButton : mm_basicTapObject
    {
        public enum eMenuButton
        {
            startGame,
            exitGame
        }
        public eMenuButton buttonType;
    
        // Use this for initialization
        void Start ()
        {
        
        }
        
        public override void tapAction()
        {
            base.tapAction();
            triggerAnim("tap");
        }
    
        // Update is called once per frame
        void Update ()
        {
        
        }
    }
}
