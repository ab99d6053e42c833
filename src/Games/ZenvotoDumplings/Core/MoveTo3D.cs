/*
 * Linearly moves the transform from where it stood at MoveToStart to the target, in local or world
 * space, using scaled or unscaled frame time. Update does nothing until MoveToStart is called.
 * Listeners get an interruption and then a start when a move replaces a running one, and a stop
 * once progress reaches 1.
 */
using UnityEngine;

namespace Games.ZenvotoDumplings.Core
{
    /// <summary>
    /// Moves its object to a target over the given seconds, a step each frame. A new move started
    /// before the running one arrives interrupts it.
    /// </summary>
    public class MoveTo3D : MonoBehaviour
    {
        public delegate void MoveTo3DEvents(MoveTo3D script);
        public event MoveTo3DEvents OnMovingInterruption;
        public event MoveTo3DEvents OnMovingStart;
        public event MoveTo3DEvents OnMovingStop;

        private bool isMoving;
        private bool isLocal;
        private bool ignoreTimeScale;
        private Vector3 startPosition;
        private Vector3 targetPosition;
        private float duration;
        private float passedTime;

        public void MoveToStart(Vector3 target, float duration, bool isLocal, bool ignoreTimeScale)
        {
            if (isMoving && OnMovingInterruption != null)
                OnMovingInterruption(this);

            this.isLocal = isLocal;
            this.ignoreTimeScale = ignoreTimeScale;
            this.duration = duration;
            // The start is read from the current position, so an interrupted move goes on from
            // wherever it stopped instead of jumping.
            startPosition = isLocal ? transform.localPosition : transform.position;
            targetPosition = target;
            passedTime = 0;
            isMoving = true;

            if (OnMovingStart != null)
                OnMovingStart(this);
        }

        void Update()
        {
            if (!isMoving)
                return;

            passedTime += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
            // A zero or negative duration finishes in the first frame; duration 2 with 0.5 seconds
            // passed gives progress 0.25.
            float progress = duration > 0 ? Mathf.Clamp01(passedTime / duration) : 1f;
            Vector3 position = Vector3.Lerp(startPosition, targetPosition, progress);
            if (isLocal)
                transform.localPosition = position;
            else
                transform.position = position;

            if (progress >= 1f)
            {
                // Cleared before OnMovingStop, so a listener can start a new move without it being
                // undone and without raising an interruption.
                isMoving = false;
                if (OnMovingStop != null)
                    OnMovingStop(this);
            }
        }
    }
}
