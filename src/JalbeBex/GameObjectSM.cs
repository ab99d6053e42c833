using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace JalbeBex
{
    /// <summary>
    /// Each state is a GameObject, and the current state is active. Switching deactivates the
    /// previous state and activates the new one.
    /// </summary>
    public class GameObjectSM
    {
        private GameObject defaultState;
        private GameObject _currentState;

        private List<GameObject> states = new List<GameObject>();

        private Stack<GameObject> _stateStack;

        /// <summary>
        /// The initial state only takes effect through Run or Reset; the constructor activates
        /// nothing.
        /// </summary>
        public GameObjectSM(GameObject initialState, IEnumerable<GameObject> states)
        {
            defaultState = initialState;
            this.states.AddRange(states);
        }

        public GameObject CurrentState
        {
            get { return _currentState; }
        }
	
        /// <summary>
        /// True if the machine is in the supplied state.
        /// </summary>
        public bool InState(GameObject state)
        {
            return _currentState == state;
        }
	
        /// <summary>
        /// Resets the machine to the default state.
        /// </summary>
        public void Reset()
        {
            if (_stateStack != null)
            {
                _stateStack.Clear();
            }
		
            ChangeState(defaultState);
        }
	
        /// <summary>
        /// Runs the state machine - changes to the default state and runs it.
        /// </summary>
        public void Run()
        {
            // Activates the default state, deactivates every listed state, and leaves any pushed
            // history untouched.
            _currentState =  defaultState;

            foreach (GameObject go in states)
            {
                if (go != _currentState)
                {
                    go.SetActive(false);
                }
            }

            if (_currentState != null)
                _currentState.SetActive(true);
        }
	
        /// <summary>
        /// Changes the current state to the new state and runs it.
        /// </summary>
        public void ChangeState(GameObject newState)
        {
            // Null is ignored, so the current state stays active.
            if (newState == null)
            {
                return;
            }

            // Changing to the current state keeps it active.
            if (_currentState != null && newState != _currentState)
                _currentState.SetActive(false);

            _currentState = newState;

            if (_currentState != null)
                _currentState.SetActive(true);
        }
	
        /// <summary>
        /// Changes the state to the new state, but remembers the previous state.
        /// </summary>
        public void PushState(GameObject newState)
        {
            if (newState == null)
            {
                return;
            }
            if (_stateStack == null)
            {
                _stateStack =  new Stack<GameObject>();
            }
            // Only a non-null current state is remembered, so a later Pop cannot return to "no
            // state".
            if (_currentState != null)
            {
                _stateStack.Push(_currentState);
            }
            ChangeState(newState);
        }
	
        /// <summary>
        /// Returns to the previous state. Multiple calls goes back through each state in turn.
        /// </summary>
        public void PopState()
        {
            if (_stateStack == null)
            {
                return;
            }
            // Popping with empty history does nothing.
            if (_stateStack.Count == 0)
            {
                return;
            }
            ChangeState(_stateStack.Pop());
        }
    }
}
