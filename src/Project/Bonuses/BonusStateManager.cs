/*
 * Keeps one BonusState per bonus id and serializes the whole dictionary for sync.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Project.Bonuses
{
    public class BonusStateManager : IBonusStateManager, ISyncData
    {
        private Dictionary<string, BonusState> _states;

        public BonusStateManager()
        {
            _states = new Dictionary<string, BonusState>();
        }
        #region ISyncData implementation

        void ISyncData.SetSyncData(IObjectSerializer serializer, string data)
        {
            // Clearing first makes loaded data replace the states instead of merging with them.
            // State objects fetched before this call are no longer the ones that get saved.
            _states.Clear();
            serializer.PopulateObject(_states, data);
        }

        string ISyncData.GetSyncData(IObjectSerializer serializer)
        {
            return serializer.SerializeObject(_states);
        }
        #endregion

        public BonusState GetState(string bonusId)
        {
            BonusState state;
            // An unknown id gets a fresh default state that is stored, so later calls return and
            // sync the same instance.
            if (!_states.TryGetValue(bonusId, out state))
            {
                state = new BonusState();
                _states[bonusId] = state;
            }
            return state;
        }

        public void Reset()
        {
            _states.Clear();
        }
    }
}
