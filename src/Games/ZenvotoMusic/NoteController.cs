/*
 * Moves a spawned note from its spawn point toward its lane target and rescales it as it travels.
 * GameManager calls SetTarget once after spawning, which activates the note. Until then, and
 * whenever the game state isn't GAME, Update does nothing, so notes freeze during a pause. Each
 * active frame the note first rescales by comparing its world y with the last frame's, then steps
 * toward the target at a speed that rises by 1200 per second.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Games.ZenvotoMusic
{
    public class NoteController : MonoBehaviour
    {
        public delegate void Action();
        public event Action OnMoveDown, OnMoveUp;

        public ObjType type;

        private bool ifActivate;

        private Transform thisTransform;

        public GameObject activate_glow;

        /// <summary>
        /// Static count of started notes, shared by every note and never reset here.
        /// </summary>
        public static int startedCount;

        private float yClone;

        private Vector3 target;

        private float start;

        public float scaleSpeed = 0.018f;

        public float maxScaleValue = 8f;

        /// <summary>
        /// Starting speed in local units per second; Scale adds 1200 * deltaTime to it every active
        /// frame.
        /// </summary>
        private float moveSpeed = 1000;

        private void Start()
        {
            startedCount++;
            thisTransform = transform;
            yClone = thisTransform.position.y;

            OnMoveDown += MoveDownListener;
            OnMoveUp += MoveUpListener;
        }

        private void Update()
        {
           
            if (!ifActivate || !ObjectRefernces.gameManager.GetStateGame().Equals(StateGame.GAME))
                return;
            
            Scale( transform.position.y );
              thisTransform.localPosition = Vector3.MoveTowards(thisTransform.localPosition, target, moveSpeed * Time.deltaTime);
        }

        private void SetIfActivate(bool activate)
        {
            ifActivate = activate;
        }


        public void SetTarget(Vector3 target)
        {
            this.target = target;
            SetIfActivate(true);
        }

        public void SetMoveSpeed(float speed)
        {
            moveSpeed = speed;
        }

        /// <summary>
        /// Moving down grows the scale and moving up shrinks it; growth stops once scale x reaches
        /// maxScaleValue.
        /// </summary>
        private void Scale(float y)
        {
            moveSpeed += (1200 * Time.deltaTime);
            if (yClone > y)
            {
                if (thisTransform.localScale.x >= maxScaleValue)
                    return;
                if (OnMoveDown != null)
                    OnMoveDown();
            }
            else if (yClone < y)
            {
                if (OnMoveDown != null)
                    OnMoveUp();
            }

            if (yClone != y)
                yClone = y;
            else
                return;
        }

        void MoveDownListener()
        {
            // Compound growth: with scaleSpeed 0.018 and scale 2, the scale rises by about 0.036
            // per second, while an alarm set to 1.15 rises by about 2.3 per second.
            thisTransform.localScale += thisTransform.localScale * scaleSpeed * Time.deltaTime;
        }

        void MoveUpListener()
        {
            thisTransform.localScale -= thisTransform.localScale * scaleSpeed * Time.deltaTime;
        }

        public ObjType GetObjType()
        {
            return type;
        }

        public void SetScaleSpeed(float s)
        {
            scaleSpeed = s;
        }

        public void ActivateGlow()
        {
            if (activate_glow != null)
                activate_glow.SetActive(true);
        }
    }
}
