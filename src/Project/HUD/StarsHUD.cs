/*
 * Shows the player's stars out of all stars in the game, as "have/total". The held count adds the
 * store balance of one star good to the stars earned in progress. Progress events refresh the text
 * quietly. An event for the star good refreshes it and plays the animator trigger and sound.
 */
using UnityEngine;
using Project.Events;
using Project.Services;

namespace Project.HUD
{
    /// <summary>
    /// HUD отображение количества звезд у игрока.
    /// </summary>
    public class StarsHUD : HUDBehaviour, IEventListener<GoodEvent>, IEventListener<PlayerEvent>
    {
        [SerializeField]
        private Good item;

        [Header("Effects")]
        [SerializeField]
        private AudioClip changedClip;

        private Animator _anim;

        void IEventListener<PlayerEvent>.HandleEvent(PlayerEvent e)
        {
            if (e.Special == PlayerEvent.PROGRESS_UPDATED ||
                   e.Special == PlayerEvent.PROGRESS_SYNCHRONIZED)
            {
                UpdateLabel();
            }
        }

        void IEventListener<GoodEvent>.HandleEvent(GoodEvent e)
        {
            // Any event for this item counts, not only balance changes.
            if (e.ItemId == item.itemId)
            {
                UpdateLabel();
                PlayEffects();
            }
        }

        private void Awake()
        {
            _anim = GetComponent<Animator>();
        }

        private void Start()
        {
            UpdateLabel();
        }

        private void OnEnable()
        {
            Notification<GoodEvent>.AddListener(this);
            Notification<PlayerEvent>.AddListener(this);

            // Refreshing on enable catches changes made while the listeners were removed.
            UpdateLabel();
        }

        private void OnDisable()
        {
            Notification<GoodEvent>.RemoveListener(this);
            Notification<PlayerEvent>.RemoveListener(this);
        }

        private void UpdateLabel()
        {
            // Example: a balance of 3 and progress of 10, with 45 stars in total, gives "13/45".
            var stars = StoreService.GetBalance(item.itemId) + App.Player.Progress.Stars;
            var text = stars + "/" + App.GameManager.GetTotalStarsCount().ToString();

            UIHelper.SetText(gameObject, text);
        }

        private void PlayEffects()
        {
            if (_anim != null)
            {
                _anim.SetTrigger(Hashes.changedTrigger);
            }

            if (changedClip != null)
            {
                AudioSource.PlayClipAtPoint(changedClip, Vector3.zero);
            }
        }
    }
}
