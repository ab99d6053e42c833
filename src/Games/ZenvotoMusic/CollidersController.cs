/*
 * Marks a hit zone for the music game's notes. A note that enters the trigger is recorded with its
 * type, made to glow and scheduled for destruction after delayBeforeDestroying seconds. Other code
 * polls whether a note is in the zone. Once the destroyed note's object reads as null, Update
 * clears the flag.
 */
using UnityEngine;

namespace Games.ZenvotoMusic
{
    public class CollidersController : MonoBehaviour
    {
        public float delayBeforeDestroying;

        private bool inZone = false;
        private ObjType objType;

        private GameObject objInZone;

        void Update()
        {
            if(objInZone == null && inZone)
            {
                inZone = false;
            }
        }

        public bool GetInZone()
        {
            return inZone;
        }

        public ObjType GetObjType()
        {
            return objType;
        }

        public GameObject GetObject()
        {
            return objInZone;
        }

        private void OnTriggerEnter(Collider col)
        {
            NoteController noteController = col.GetComponent<NoteController>();
            // Only the latest note to enter is kept; an earlier one still inside is replaced.
            objType = noteController.GetObjType();
            objInZone = col.gameObject;
            inZone = true;
            noteController.ActivateGlow();
            if (col.gameObject == null)
            {
                inZone = false;
            }
            // With the delay, the note stays for that many seconds, and GetObject returns it until
            // it is destroyed.
            Destroy(col.gameObject, delayBeforeDestroying);
        }

        private void OnTriggerExit(Collider col)
        {
           
        }
    }
}
