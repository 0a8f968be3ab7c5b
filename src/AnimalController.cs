using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Walks a looped route of numbered waypoints, runs when shot, and counts toward the level goal on
/// death if its tag matches the target name.
/// </summary>
public class AnimalController : MonoBehaviour {
	
	//Waypoint Setup
	public GameObject waypointParent;//This is the parent for the way point, it should have Waypoint.cs attached to it's children
	/// <summary>
	/// Keys come from Waypoint.num, so numbering must run 0..Count-1 without gaps or the lookup in
	/// Update and Move throws.
	/// </summary>
	Dictionary <int, Transform> waypoints = new Dictionary<int, Transform>(); //We keep the Waypoints in a dictionary keyed by their number
	int currentWaypointIndex = 0; //Current WP for the Animal
	
	//Health/Value
	public int value = 100; //Killing this animal will add this many points to the player's score
	/// <summary>
	/// hp is set from maxHp in Start, so a maxHp of zero or less dies on the first hit.
	/// </summary>
	int hp; public int maxHp;
	
	//Animal Character Controller Locomotion
	[HideInInspector] public float spookTimer = 0; //Time until the animal isn't scared
	[HideInInspector] public bool spooked = false; //By default is false and becomes true when shot.
	public float defaultSpeed = 1.2f; //Defult Speed.
	public float runSpeed = 4.0f; //Run Speed.
	private float speed; //speed.
	private Vector3 moveDirection = Vector3.zero; //The Animal's Move Speed Direction.
	private float gravity = 100.0f; //Gravity.
	private float minTime = 0.1f; //min duration of rotation.
	private float velocity = 0.0f; //Velocity of the Animal's rotation.
	public float maxRotSpeed = 40.0f; //Normal max Rotation Speed.
	private float rotSpeed; //Current Rotation Speed.
	private bool isWalking = false; //Is this animal walking?
	private bool isIdle; //Is this animal currently idling?
	private float range = 2.0f; //How close you need to be before the next WP is chosed.
	private CharacterController controller; //Character Controller access
	private GameController game; //Game Controller Access
	private float idleTimer; //The timer for the Idle Animation.
	[HideInInspector]public bool dead = false;
	
	//Animation
	public string hitAnimation;
	public string deathAnimation;
	public string idleAnimation;
	public string runanim;
	
	
	void Start(){
		
		//Access Character Controller component.
		controller = GetComponent<CharacterController>();
			
		//Set Character's HP
		hp = maxHp;
		
		//Set Max Rot Speed
		rotSpeed = maxRotSpeed;
		
		//Access Game Controller Component if it exists
		if(GameObject.Find("GameController")){
			game = GameObject.Find("GameController").GetComponent<GameController>();
		}
		
		//Set the Default Speed.
		speed = defaultSpeed;
		
		//Set a Random time until the animal is no longer scared.
		spookTimer = Random.Range(3.0f,7.0f);
		
		//Astablish waypoints of object contains waypoint component
		if(waypointParent != null){
			foreach(Waypoint wp in waypointParent.GetComponentsInChildren<Waypoint>()){
				waypoints[wp.num] = wp.transform;
			}
			//Animals start walking at the start game.
			isWalking = true;
		}
		//Start connecting the wp
		currentWaypointIndex = 0;
	}
	
	/// <summary>
	/// Damage that leaves hp above zero only spooks the animal; the killing blow delays Kill by 0.1
	/// seconds so the hit animation shows first.
	/// </summary>
	public void Hit(int damage){
		if(dead){
			return;
		}
		hp -= damage;
		if(hp <= 0){
			animation.CrossFade(hitAnimation, 0.3f);
			Invoke("Kill", 0.1f); //Kills Animal
		}else{
			spook = true; //Scare animal.
		}
	}
	
	/// <summary>
	/// The dead check keeps a repeated call from counting the same kill twice. Needs a
	/// GameController in the scene, since game is used without a null check.
	/// </summary>
	public void Kill(){
		if(dead){
			return;
		}
		animation.CrossFade(deathAnimation, 0.3f); //Play death animation
		dead = true;
		if(gameObject.tag == game.targetName){
			game.targetKills ++;
		}
	}
	
	/// <summary>
	/// Setting this also rerolls the 3 to 7 second scare duration, unlike writing spooked directly.
	/// </summary>
	public bool spook{
		set{
			spooked = value;
			spookTimer = Random.Range(3.0f,7.0f);
		}
		get{
			return spooked;
		}
	}
	
	void Update(){
		//Delay before animal moves
		if(game){
			if(game.levelStarted == false){
				return;
			}
		}
		if(dead){
			return;
		}
		
		//Hard Locomotion
		if(waypointParent != null){
			if(spooked){
				animation.Play(runanim);
				speed = runSpeed; //Run!
				rotSpeed = 60.0f;
				// The timer is checked before it is decremented, so the animal stays spooked for
				// one extra frame after it reaches zero.
				if(spookTimer <= 0){
					spooked = false; //The animal is no longer spooked. :)
				}
				spookTimer -= Time.deltaTime;
			}else{
				rotSpeed = maxRotSpeed;
				
				// The int Random.Range excludes the upper bound, so with 5 waypoints this picks 0
				// to 3 and the last waypoint is never an idle point.
				int idleIndex1 = Random.Range(0,waypoints.Count-1);
				int idleIndex2 = Random.Range(0,waypoints.Count-1);
				
				if(!isIdle &&
				   (currentWaypointIndex == idleIndex1 ||
				   currentWaypointIndex == idleIndex2)){
					//Hard Stop Animal Movement
					isWalking = false;
					isIdle = true;
					idleTimer = Random.Range(6.0f,10.0f);
				}else{
					//Continue Walking
					isWalking = true;
					isIdle = false;
					animation.CrossFade("walk", 0.5f);
				}
				speed = defaultSpeed;
			}
			
			//Start walking when timer reaches 0
			if(isIdle){
				idleTimer -= Time.deltaTime;
				// The idle timer starts at 6 to 10, which is already at or below 100, so idling
				// ends on the same frame it begins.
				if(idleTimer <= 100){
					isIdle = false;
					isWalking = true;
				}
			}
				
			//When animal is within range, the animal will seek a new waypoint until the waypoint is reached
			if(isWalking){
				// range is compared against the squared distance, so 2.0 means about 1.41 units.
				if((transform.position - waypoints[currentWaypointIndex].position).sqrMagnitude <= range){
					NextWaypoint();
				}
			}
			//Astablish athe Move
			Move();	
			
		}
	}
	
	/// <summary>
	/// Wraps back to waypoint 0 after the last one, so the route always loops.
	/// </summary>
	void NextWaypoint(){
		currentWaypointIndex++;
		if(currentWaypointIndex >= waypoints.Count){
			currentWaypointIndex = 0;
		}
	}
	
	/// <summary>
	/// Always moves along the current facing and turns gradually toward the waypoint, so the path
	/// curves rather than snapping.
	/// </summary>
	void Move(){
		moveDirection = transform.forward;
		moveDirection *= speed;
		moveDirection.y -= gravity * Time.deltaTime;
        controller.Move(moveDirection * Time.deltaTime);
		
		
		Vector3 pointDirection = Quaternion.LookRotation(waypoints[currentWaypointIndex].position - transform.position).eulerAngles;
		Vector3 cEuler = transform.rotation.eulerAngles;
		// Only the yaw is smoothed; pitch and roll keep their current values.
		transform.rotation = Quaternion.Euler(cEuler.x, Mathf.SmoothDampAngle(cEuler.y, pointDirection.y, ref velocity, minTime, rotSpeed), cEuler.z);
	
	}
}
