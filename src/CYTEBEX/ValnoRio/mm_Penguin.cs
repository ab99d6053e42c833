/*
 * Moves the player character up and down in response to touch. Holding a touch builds throttle
 * upward and releasing it bleeds throttle downward; the altitude adds up that throttle between
 * fixed limits while x and z stay where they started. A tilt angle follows the mouse button and is
 * eased back toward level at the limits. While gameplay is paused nothing moves and the Animator
 * speed is 0; during play it is set back to 1. Touch events come from the TouchScript
 * TouchManager: handlers are subscribed in Start and removed in OnDestroy.
 */
using UnityEngine;

namespace CYTEBEX.ValnoRio
{
    public class mm_Penguin : MonoBehaviour
    {
        [HeaderAttribute("Высота")]
        [SerializeField]
        private float maxAltitude;
        
        [SerializeField]
        private float minAltitude;

        [HeaderAttribute("Наклон")]
        [SerializeField]
        private float maxAbsPitch = 15;
        
        [HeaderAttribute("Движок")]
        [SerializeField]
        private float maxThrottle;
        
        /// <summary>
        /// Throttle change per second while a touch is held or released; maxThrottle caps its
        /// absolute value.
        /// </summary>
        [SerializeField]
        private float throttleAccel;

        private float _altitude;
        private float _pitch;
        private bool _flyUp;

        private float _throttle;
        private Vector3 _pos;
        private Animator _animator;
        private Transform _thisTransform;
        void Awake()
        {
            _thisTransform = transform;
        }

        // Use this for initialization
        void Start ()
        {
            _animator = GetComponent<Animator>();
            TouchScript.TouchManager.Instance.TouchesBegan += HandleTouchesBegan;
            TouchScript.TouchManager.Instance.TouchesEnded += HandleTouchesEnded;
			// A cancelled touch is handled like an ended one, so the character stops rising.
			TouchScript.TouchManager.Instance.TouchesCancelled += HandleTouchesEnded;
            // The start position's x and z are kept for the whole run; only y changes afterwards.
            _pos = _thisTransform.position;
            _pitch = 0;
            _altitude = _thisTransform.position.y;
        }

        void OnDestroy()
        {
            // When the manager is already gone, unsubscribing is skipped.
            if (TouchScript.TouchManager.Instance != null)
            {
               TouchScript.TouchManager.Instance.TouchesBegan -= HandleTouchesBegan;
               TouchScript.TouchManager.Instance.TouchesEnded -= HandleTouchesEnded;
       			TouchScript.TouchManager.Instance.TouchesCancelled -= HandleTouchesEnded;
            }
        }
        void HandleTouchesEnded (object sender, TouchScript.TouchEventArgs e)
        {
            _flyUp = false;
        }

        void HandleTouchesBegan (object sender, TouchScript.TouchEventArgs e)
        {
            _flyUp = true;

            // A touch also resets the idle timer.
            IdleCounter.Instance.OnTap();
        }

        // Update is called once per frame
        void Update()
        {
            if (!Project.Gameplay.Paused)
            {
                if (_flyUp)
                {
                    _throttle += throttleAccel * Time.deltaTime;
                    AirPlaneSounds.Instance.PlayUpSound();
                }
                else
                {
                    _throttle -= throttleAccel * Time.deltaTime;
                    AirPlaneSounds.Instance.PlayDownSound();   
                }

                _throttle = Mathf.Clamp(_throttle, -maxThrottle, maxThrottle);
                // The factor 60 scales throttle to units per frame at 60 fps, e.g. throttle 2 at
                // deltaTime 0.0167 adds about 2 units.
                _altitude += _throttle * Time.deltaTime * 60;
                // Reaching either bound clamps the altitude and zeroes the throttle, so the next
                // change starts from rest.
                if (_altitude >= maxAltitude || _altitude <= minAltitude)
                {
                    _altitude = Mathf.Clamp(_altitude, minAltitude, maxAltitude);
                    _throttle = 0;
                }
                
                // Tilt is computed before the new position is written, so RotatePlane reads the
                // height from the previous frame.
                RotatePlane();

                _thisTransform.position = new Vector3(_pos.x, _altitude, _pos.z);
                _thisTransform.rotation = Quaternion.Euler(0, 0, _pitch);
                
                
                if (_animator != null)
                {
                    if (_animator.speed != 1.0f)
                    {
                        _animator.speed = 1.0f;
                    }
                }
            }
            else
            {
                   if (_animator != null)
                   {
                        if (_animator.speed != 0f)
                            _animator.speed = 0f;
                   
                   }
            }
        }

        void RotatePlane()
        {

             float pitchSpeed = 60;
             // Tilt follows input only strictly between the bounds. At a bound, the blocks below
             // ease it toward zero at 60 degrees per second.
             if (_thisTransform.position.y > minAltitude)
             if (_thisTransform.position.y < maxAltitude)
             {
                 // Tilt is driven by mouse button 0 here, not by the touch flag.
                 if (Input.GetMouseButton(0)) _pitch += pitchSpeed * Time.deltaTime; 
                 else _pitch -=pitchSpeed * Time.deltaTime;
                _pitch = Mathf.Clamp(_pitch, -maxAbsPitch, maxAbsPitch);
             }
             

             if (this.transform.position.y <= minAltitude &&_pitch<0)
             {
                 
                     _pitch+= pitchSpeed * Time.deltaTime;
                
                 
             }

             if (this.transform.position.y >= maxAltitude &&_pitch>0)
             {
                 
                     _pitch-= pitchSpeed * Time.deltaTime;
                
                 
             }

        }

        /// <summary>
        /// Sets the upward throttle to its maximum at once.
        /// </summary>
        public void ForceThrottle()
        {
            _throttle = maxThrottle;
        }
        
    }
}
