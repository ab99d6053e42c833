using UnityEngine;

namespace CYTEBEX.ValnoRio
{
    /// <summary>
    /// An animal that walks across the scene to the other side and goes; a tap on it takes its
    /// picture.
    /// </summary>
    public class mm_photoAnimal : mm_basicTapObject
    {
        public float speed = 150f;
        private float _direction;

        void Start()
        {
            _direction = transform.position.x < 0 ? 1 : -1;
        }

        void Update()
        {
            if (!Project.Gameplay.IsPlaying)
                return;

            transform.position += Vector3.right * _direction * speed * Project.Gameplay.Context.Time.DeltaTime;
            if (Mathf.Abs(transform.position.x) > 800)
                Destroy(gameObject);
        }

        public override void tapAction()
        {
            if (Project.Gameplay.Paused)
                return;

            base.tapAction();
            ((mm_PhotohuntGameRules)mm_basicGameRules.inst).TakePicture(this);
        }
    }
}
