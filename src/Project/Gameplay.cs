/*
 * Runs the round state machine in static fields shared with a single Gameplay component. Callers
 * Init a context, then Run, Pause, Resume or Finish, which only record a requested state. Update
 * applies that request through UpdateState. While playing, it advances the context by the frame
 * time and calls GameUpdate on each registered element. Start, pause, resume and finish notify
 * Notification<GameEvent> listeners.
 */
using UnityEngine;
using Project.Events;
using System.Collections.Generic;
using System.Linq;
using System;

namespace Project
{
	public sealed class Gameplay : MonoBehaviour
	{
		private enum GameplayState
		{
			None,
			Initialized,
			Playing,
			Paused,
			Finished
		}
		
		private static GameplayState _state = GameplayState.None;
		private static Gameplay _instance=null;
		private static IGameplayContext _context=null;
		private static List<IGameplayElement> _elements = new List<IGameplayElement>();
		private static GameplayState _requestedState=GameplayState.None;

		public static IGameplayContext Context {
			get {return _context;}
		}
		
		/// <summary>
		/// Needs Init first, since it reads the context's game and difficulty; it gives null for
		/// modes outside Easy, Normal and Hard.
		/// </summary>
		public static DifficultyParameters GetDifficultyParameters()
		{			
			return _context.Game.difficulty.GetParameters(_context.Difficulty);
		}
		
		/// <summary>
		/// Objects that are not IGameplayElement are ignored, and an element already listed is not
		/// added twice.
		/// </summary>
		public static void AddElement(object element)
		{
			if(element==null)
			{
				return;
			}
			if(element is IGameplayElement)
			{
				var gameElement=(IGameplayElement)element;
				if(!_elements.Contains(gameElement))
				{
					_elements.Add(gameElement);
				}
			}
		}
		
		public static void RemoveElement(object element)
		{
			if(element==null)
			{
				return;
			}
			if(element is IGameplayElement)
			{
				_elements.Remove((IGameplayElement)element);
			}
		}
		
		
		void Awake()
		{
			// Only the first instance stays; a later one destroys just this component, not its
			// GameObject.
			if(_instance!=null && _instance!=this) 
			{
				Destroy(this);
				return;
			}
			_instance=this;
		}
		
		void Start()
		{
			UpdateState();
		}
		
		// Update is called once per frame
		void Update () {
			if(_context==null)
			{
				return;
			}
			// When not playing, the context still gets Update(0) each frame, so no round time
			// passes.
			if(InState(GameplayState.Playing))
			{
				_context.Update(Time.deltaTime);
				// Elements must not add or remove elements during GameUpdate, as that changes the
				// list under this foreach.
				foreach (var item in _elements) {
					item.GameUpdate(_context);
				}
			} else
			{
				_context.Update(0);
			}
			
			UpdateState();
		}
		
		/// <summary>
		/// A request waits for the next UpdateState; a later request replaces it, and one that
		/// matches no move stays pending.
		/// </summary>
		private static void RequestState(GameplayState newState)
		{
			_requestedState=newState;
		}
		
		/// <summary>
		/// Does nothing without a context; otherwise it also clears the pending request.
		/// </summary>
		private static void ChangeState(GameplayState newState)
		{
			if(_context==null)
			{
				return;
			}
			_state=newState;
			_requestedState=GameplayState.None;
			Debug.Log("GameState: "+newState.ToString());
		}
		
		private static bool InState(GameplayState aState)
		{
			return _context!=null && _state == aState;
		}
		
		private void UpdateState()
		{			
			// Allowed moves are Playing or Paused to Finished, Initialized to Playing, Playing to
			// Paused and Paused to Playing, at most one per call.
			if (InState(GameplayState.Playing) || InState(GameplayState.Paused)) {
				if (_requestedState == GameplayState.Finished) {
					doFinish ();
					return;
				}
			}
			if (InState(GameplayState.Initialized) && _requestedState == GameplayState.Playing) { 
				doStart ();
				return;
			}
			if (InState(GameplayState.Playing) && _requestedState == GameplayState.Paused) { 
				doPause ();
				return;
			}
			if (InState(GameplayState.Paused) && _requestedState == GameplayState.Playing) { 
				doResume ();
				return;
			}
		}
		
		private void doPause ()
		{
			ChangeState (GameplayState.Paused);
			Notification<GameEvent>.Notify (new GameEvent (_context.Game, GameEvent.PAUSED));
		}
		
		private void doResume ()
		{
			ChangeState (GameplayState.Playing);
			Notification<GameEvent>.Notify (new GameEvent (_context.Game, GameEvent.RESUME));
		}

		/// <summary>
		/// Elements start and STARTED listeners run before the state becomes Playing, so IsPlaying
		/// is still false inside them.
		/// </summary>
		private void doStart()
		{
			foreach (var element in _elements) {
				element.GameStart(_context);
			}
			Notification<GameEvent>.Notify(new GameEvent(_context.Game,GameEvent.STARTED));
			ChangeState(GameplayState.Playing);
		}
		
		private void doFinish()
		{
			// The state becomes Finished first, so Finished is already true inside GameFinish and
			// for FINISHED listeners; the round's result is saved into progress before them.
			ChangeState(GameplayState.Finished);
			_context.FixResults();
			foreach (var element in _elements) {
				element.GameFinish(_context);
			}
			Notification<GameEvent>.Notify(new GameEvent(_context.Game,GameEvent.FINISHED));
		}
		
		// Создает компонент Gameplay, если его нет, и запрашивает запуск игры
		public static void Run()
		{
			if(_instance==null)
			{	
				var go=new GameObject("#Gameplay");
				_instance=go.AddComponent<Gameplay>();
			}
			Resume();
		}
		
		void OnDestroy()
		{
			if(_instance==this)
			{
				_instance=null;
			}
		}
		
		public static bool IsPlaying
		{
			get {
				return InState(GameplayState.Playing);
			}
		}
		
		public static bool Paused
		{
			get {
				return InState(GameplayState.Paused);
			}
		}
		
		/// <summary>
		/// Resets the context and sets Initialized; a later Run or Resume starts the round on the
		/// next update.
		/// </summary>
		public static void Init(IGameplayContext context)
		{
			_context=context;
			_context.Reset ();
			ChangeState(GameplayState.Initialized);

		}
		
		/// <summary>
		/// With a context already set, goes back to Initialized from any state and requests
		/// Playing, so the next update runs doStart again.
		/// </summary>
		public static void Restart()
		{
			_context.Reset();
			ChangeState(GameplayState.Initialized);
			Resume();
		}
		
		public static void Pause()
		{
			RequestState(GameplayState.Paused);
		}
		
		public static void Resume()
		{
			RequestState(GameplayState.Playing);
		}

		
		public static void Finish()
		{
			RequestState(GameplayState.Finished);

		}
		
		public static bool Finished
		{
			get{ return InState(GameplayState.Finished);}
		}
	}
}
