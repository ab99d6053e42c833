/*
 * Feeds pucks and snowballs into play through a queue of instantiated objects and a state machine
 * that Gameplay advances each frame through GameUpdate. GameStart seeds the queue, and the game
 * manager then switches the state to PRODUCES. That state appends one object, shifts the queue up
 * and waits for the head to enter this object's trigger, where OnTriggerEnter records it as
 * clonePuck and sends it to the target. When it reaches the target it is activated, and once
 * clonePuck turns null the head is dropped from the queue and LostThePuck asks for the next
 * object. Bonus stars and clocks are spawned from counters that advance on each production.
 */
using UnityEngine;
using System.Collections.Generic;
using Project;
using Project.Examples;

// Скрипт который создает и двигает шайбы 

namespace Games.ZenvotoHockey
{
	public class ConveyorController :  MonoBehaviour, IGameplayElement
	{
		private ConveyorState conveyorState;
		/// <summary>
		/// Queue of conveyor objects in order: index 0 is the head, the object sent into play, and
		/// it is removed when that object leaves play.
		/// </summary>
		private List<GameObject> pucksList = new List<GameObject>();
		/// <summary>
		/// Local spawn spot of the queue head. Start replaces this default with the configured
		/// position, and later entries are placed below it.
		/// </summary>
		private Vector3 queuePosition = new Vector3(0, -395f, -71f);

		private Transform puck;
		private Transform goldPuck;
		private Transform snowBall;
		private Transform starBonus;
		private Transform clockBonus;	 
		private Transform parent;
		private Transform target;
		private Transform instObject;
		/// <summary>
		/// The object that last entered this trigger. OnTriggerEnter sets it; ResetPuckClone, or
		/// Unity's null check once its object is destroyed, clears it, and that is what ends
		/// PUCK_IN_GAME.
		/// </summary>
		private Transform clonePuck;

		private PuckController puckController;

		/// <summary>
		/// Production counters: GameStart zeroes them, and each object produced in PRODUCES
		/// advances all three.
		/// </summary>
		private int instCountForGoldPuck;
		private int instCountForStarBonus;
		private int instCountForClockBonus;

		private int instGoldPuckWhen;
		private int instStarBonusWhen;
		private int instClockBonusWhen;

		/// <summary>
		/// Vertical local spacing between queued objects, used both when placing new ones and when
		/// shifting the queue.
		/// </summary>
		private float distanceBetweenPucks = 100;

		/// <summary>
		/// True when the last created object was a snowball, which forces the next random pick to
		/// be a puck.
		/// </summary>
		private bool snowBallCreated;

		private Settings settings;

		public delegate void ConveyorAction();

		public event ConveyorAction LostThePuck;
		
		private	AudioSource	audioSource;
		private SoundController soundController;

		/// <summary>
		/// A star and a clock are never spawned while the other is still flagged in the scene. The
		/// flags are cleared only through ResetClockInScene and ResetStarInScene.
		/// </summary>
		private	bool starInScene;
		private	bool clockInScene;

		private void	Awake()
		{
			// Registered in Awake so other components can reach this conveyor from their Start.
			ObjectRiferences.conveyorController = this;
			audioSource = GetComponent<AudioSource>(); 
		}
		
		void Start ()
		{
			// Needs ObjectRiferences.settings to be set already, since every prefab, parent,
			// target and frequency below is read from it.
			settings = ObjectRiferences.settings;
			soundController = ObjectRiferences.soundController;

			puck = settings.GetObjectGame().puck;
			goldPuck = settings.GetObjectGame().goldPuck;
			snowBall = settings.GetObjectGame().snowBall;
			starBonus = settings.GetObjectGame().starBonus;
			clockBonus = settings.GetObjectGame().clockBonus;
			parent = settings.GetConveyorSettings().parent;
			target = settings.GetConveyorSettings().target;
			queuePosition = settings.GetConveyorSettings().puckPossition;
			instGoldPuckWhen = settings.GetGameSettings().instGoldPuckWhen;
			instStarBonusWhen = settings.GetGameSettings().instStarBonusWhen;
			instClockBonusWhen = settings.GetGameSettings().instClockBonusWhen;

		}

		// Calling when starting a game
		public void GameStart (IGameplayContext context)
		{
			snowBallCreated = false;

			instCountForGoldPuck = 0;
			instCountForStarBonus = 0 ;
			instCountForClockBonus = 0;

			// The initial five objects are made only when the queue is empty, so a restart keeps
			// any objects still queued; these five do not advance the bonus counters.
			if (pucksList.Count == 0)
			{
				CreatePuckFiftyFifty(puck, snowBall, parent, pucksList, 5);
			}
		}

		// Calling each frame while  the game messsage sent
		public void GameUpdate (IGameplayContext context)
		{
			switch ( conveyorState )
			{		
			case	ConveyorState.WAIT : 
				break;
			case	ConveyorState.PRODUCES :
				// A puck already in the trigger means nothing is produced and the state goes
				// straight to waiting for that puck to leave play.
				if (clonePuck != null)
				{
					SetConveyorState( ConveyorState.PUCK_IN_GAME );
				} 
				else
				{
					// Gold replaces the random pick when its counter reaches the threshold. With a
					// threshold of 3 the counter runs 0, 1, 2, 3, so the fourth object is gold;
					// the counter then restarts at 1 and every third object after that is gold.
					if (instCountForGoldPuck == instGoldPuckWhen)
					{
						instObject = goldPuck;
					} 
					else
					{
						// With int bounds, Random.Range excludes 2, so this yields 0 or 1. After a
						// snowball, a 1 is re-rolled until it becomes 0, so two snowballs never
						// come in a row.
						int number = Random.Range(0, 2);
						if (number == 1 && snowBallCreated  )
						{	
							while(number == 1)
							{
								number =  Random.Range(0, 2);
							}
						}
						switch (number)
						{
						case	0:
							instObject = puck;
							snowBallCreated = false;
							break;
						case	1:
							instObject = snowBall;
							snowBallCreated = true;
							break;
						}
					}
					// The new object joins the tail before the counters advance. The clock is
					// checked before the star, so if both are due at once only the clock appears.
					CreatePuck(instObject, parent, pucksList, 1);
					CounterForGoldPuck();
					CounterForClockBonus();
					CounterForStarBonus();

					// Shifts the whole queue up, and the head moves toward local y 200.
					MoveTo(queuePosition , pucksList);
					SetConveyorState( ConveyorState.PUCK_TRANSITION_TO_THE_GAME);
				}
				break;
			case	ConveyorState.PUCK_TRANSITION_TO_THE_GAME:
				if (clonePuck == null)
				{
					return;
				}
				// Activation waits until the puck's world position exactly matches the target's.
				if( clonePuck.position == target.transform.position)
				{	
					clonePuck.gameObject.GetComponent<PuckController>().SetIfActivate(true);
					// Switching the collider from trigger to solid lets the puck collide in play.
					clonePuck.gameObject.GetComponent<BoxCollider>().isTrigger = false;
					SetConveyorState(ConveyorState.PUCK_IN_GAME);
					if (clonePuck.GetComponent<PuckController>().GetTypeObject().Equals(PuckController.TypeObject.GOLD_PUCK))
					{
						soundController.SoundPlay(audioSource, "GoldPuckInGame");
					}
					else
					{
						soundController.SoundPlay(audioSource, "PuckInGame");
					}
				}
				break;
			case	ConveyorState.PUCK_IN_GAME:			
				// Once the puck in play is gone, the head entry of the queue is dropped.
				if (clonePuck == null && pucksList.Count > 0)
				{	
					pucksList.RemoveAt(0);
					// With no subscriber the conveyor parks in WAIT. Otherwise the game manager's
					// listener decides whether to produce again.
					if (LostThePuck != null)
					{
						LostThePuck();
					}
					else
					{
						SetConveyorState( ConveyorState.WAIT  );
					}
				}		
				break;
			}
		}
		
		public	void ResetPuckClone()
		{	 
			clonePuck = null;
		}
		public	Transform GetPuckClone()
		{
			return clonePuck;
		}
		public void GameFinish (IGameplayContext context)
		{
		}
		
		/// <summary>
		/// Whatever enters this trigger becomes the current puck and must carry a PuckController.
		/// It is sent to the target's local position at speed 800.
		/// </summary>
		private	void	OnTriggerEnter(Collider col)
		{
			clonePuck = col.transform;
			clonePuck.gameObject.GetComponent<PuckController>().SetPuckIsCreated();
			clonePuck.gameObject.GetComponent<PuckController>().MoveTo(target.transform.localPosition , 800f,  false );
		}

		// Current state
		public	ConveyorState	GetConveyorState()
		{
			return conveyorState;
		}

		// setting state
		public	void	SetConveyorState(ConveyorState state)
		{
			conveyorState = state;
		}

	   // creating pucks
		private void CreatePuck(Transform go, Transform parentObject, List<GameObject> list,  int count = 1)
		{

			for (int i = 0; i < count; i++)
			{
				Transform p = Instantiate(go);
				if (p != null)
				{
					p.SetParent(parentObject.transform);
					p.localScale = Vector3.one;
					// The first entry sits at queuePosition and each later one a spacing below the
					// current tail: with the tail at y -395 and spacing 100, the new object goes
					// to -495.
					p.localPosition = list.Count == 0 ? queuePosition : new Vector3(queuePosition.x, pucksList[pucksList.Count-1].transform.localPosition.y - distanceBetweenPucks, queuePosition.z);
					// Queued objects stay triggers until they reach the target.
					p.gameObject.GetComponent<BoxCollider>().isTrigger = true;
					list.Add(p.gameObject);
				}
			}
		}

		/// <summary>
		/// Places objects the same way as CreatePuck, but picks each one at random between the two
		/// prefabs, using the same no-two-snowballs rule.
		/// </summary>
		private void CreatePuckFiftyFifty(Transform go,Transform go2, Transform parentObject, List<GameObject> list , int count = 1)
		{
			Transform item = null;
			for (int i = 0; i < count; i++)
			{	
				int number = Random.Range(0, 2);
				if (number == 1 && snowBallCreated  )
				{	
					while(number == 1)
					{
						number =  Random.Range(0, 2);
					}
				}
				switch (number)
				{
				case	0:
					item = Instantiate(go);
					snowBallCreated = false;
					break;
				case	1:
					item = Instantiate(go2);
					snowBallCreated = true;
					break;
				}
				if (item != null)
				{
					item.SetParent(parentObject.transform);
					item.localScale = Vector3.one;
					item.localPosition = list.Count == 0 ? queuePosition : new Vector3(queuePosition.x, pucksList[pucksList.Count-1].transform.localPosition.y - distanceBetweenPucks, queuePosition.z);
					item.gameObject.GetComponent<BoxCollider>().isTrigger = true;
					list.Add(item.gameObject);
				}
			}
		}

		/// <summary>
		/// Bonuses are not queued. They appear under the parent at local x 440, z -71 and a random
		/// y between -210 and 210.
		/// </summary>
		private void CreateBonus(Transform bonusObject,Transform parentObject)
		{
			Transform bonusClone = Instantiate( bonusObject );
			float positionX  = 440;
			float positionY  = UnityEngine.Random.Range(-210f, 210f);
			float positionZ  = -71;
			if (bonusClone != null)
			{
				bonusClone.SetParent(parentObject.transform);
				bonusClone.localScale = Vector3.one;
				bonusClone.localPosition = new Vector3(positionX,positionY,positionZ);
			}
		}

		// counters which are responsible for how often objects are created
		private void	CounterForGoldPuck()
		{
			if (instCountForGoldPuck == instGoldPuckWhen)
			{
				// The gold production itself counts as the first of the next cycle, hence 1 rather
				// than 0.
				instCountForGoldPuck  = 1;
			}
			else
			{
				instCountForGoldPuck ++;
			}
		}
		private void	CounterForStarBonus()
		{
			// The counter keeps growing while a clock blocks it, so once due, the star appears on
			// the first production after ResetClockInScene. Resetting to 1 counts the current
			// production.
			if(instCountForStarBonus >= instStarBonusWhen && !clockInScene)
			{	
				CreateBonus(starBonus , parent);
				starInScene = true;
				instCountForStarBonus = 1;
			}
			else
			{
				instCountForStarBonus ++;
			}
		}
		private void	CounterForClockBonus()
		{
			// Mirrors the star rule: a flagged star holds the clock back while its counter keeps
			// growing.
			if(instCountForClockBonus >= instClockBonusWhen && !starInScene)
			{
				CreateBonus(clockBonus , parent);
				clockInScene = true;
				instCountForClockBonus = 1;
			}
			else
			{
				instCountForClockBonus ++;
			}
		}
		/// <summary>
		/// Must be called when the spawned clock leaves, otherwise no star can spawn again;
		/// ResetStarInScene does the same for clocks.
		/// </summary>
		public	void	ResetClockInScene()
		{
			clockInScene = false;
		}
		public	void	ResetStarInScene()
		{
			starInScene = false;
		}

		//  filing back to position  at the list pucks
		private void MoveTo(Vector3 target, List<GameObject> pucks)
		{
			float positionY;
			// Index 0 moves to local y 200, and each other entry moves one spacing above its
			// current y. Both keep their x and z and move at speed 400.
			for (int i = 0 ; i < pucks.Count; i++)
			{
				if(pucks[i] != null)
				{
					if (i == 0)
					{
						positionY = 200;
					}
					else
					{
						positionY = pucks[i].transform.localPosition.y + distanceBetweenPucks;
					}
					pucks[i].GetComponent<PuckController>().MoveTo( new Vector3(pucks[i].transform.localPosition.x, positionY , pucks[i].transform.localPosition.z) , 400f , false);
				}
			}
		}

		// Register as gameplay element
		void OnEnable()
		{
			// Joins Gameplay's elements while enabled and leaves them on disable.
			Gameplay.AddElement( this );
		}

		void OnDisable()
		{
			Gameplay.RemoveElement( this );
		}
	}
}
