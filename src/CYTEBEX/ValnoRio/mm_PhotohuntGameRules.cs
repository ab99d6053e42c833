using UnityEngine;

namespace CYTEBEX.ValnoRio
{
    /// <summary>
    /// The photo hunt: an animal crosses the scene with the viewfinder after it, and a tap on the
    /// animal takes its picture, good when the animal is inside the frame. Now and then a squirrel
    /// comes out at one of the spots with candy (every clockEvery-th with a clock) and the mascot
    /// shows its picture until the squirrel is gone.
    /// </summary>
    public class mm_PhotohuntGameRules : mm_basicGameRules
    {
        public AudioClip TimeSound;
        public AudioClip GoldSound;

        [SerializeField] private GameObject squirrel;
        [SerializeField] private GameObject[] animals;
        [SerializeField] private float squirrelDelay = 3f;
        [SerializeField] private int clockEvery = 3;
        [SerializeField] private float pictureRadius = 100f;

        private mm_squirrelSpot[] _spots;
        private mm_photoHuntSquirrel _squirrel;
        private int _squirrelCount;

        public override void Start()
        {
            base.Start();
            _spots = FindObjectsOfType<mm_squirrelSpot>();
        }

        public override void initialize()
        {
            actionTimer = squirrelDelay;
            _squirrelCount = 0;
        }

        public override void gameplay()
        {
            if (!Project.Gameplay.IsPlaying)
                return;

            if (!mm_viewFinder.inst.animal)
            {
                GameObject animal = Instantiate(animals[Random.Range(0, animals.Length)]);
                mm_viewFinder.inst.animal = animal.GetComponent<mm_photoAnimal>();
            }

            // The next squirrel waits until the last one is gone.
            if (!_squirrel)
            {
                actionTimer -= Time.deltaTime;
                if (actionTimer <= 0)
                {
                    actionTimer = squirrelDelay;
                    SpawnSquirrel();
                }
            }
        }

        private void SpawnSquirrel()
        {
            _squirrelCount++;
            _squirrel = Instantiate(squirrel).GetComponent<mm_photoHuntSquirrel>();
            _squirrel.clock = _squirrelCount % clockEvery == 0;
            _squirrel.ShowAnimal(_spots[Random.Range(0, _spots.Length)]);
            h_photoHuntZenvoto.ShowPicture();
        }

        public void TakePicture(mm_photoAnimal animal)
        {
            Vector2 offset = animal.transform.position - mm_viewFinder.inst.transform.position;
            mm_viewFinder.inst.TakePicture(offset.magnitude < pictureRadius);
        }
    }
}
