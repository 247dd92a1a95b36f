/*
 * Hosts one enemy. It builds three state objects that share this component, starts in the patrol
 * state, and forwards LateUpdate and trigger events to whichever state is current. Root motion
 * from the Animator sets the NavMeshAgent speed. The enemy removes itself when it leaves the
 * NavMesh, or through DestroyEm when it is not being rendered.
 */
using UnityEngine;
 
public class StatePatternEnemy : MonoBehaviour
{
	
	public AudioClip[] screamclip;
    public Transform[] wayPoints;
    public Transform eyes;
    [HideInInspector] public Transform chaseTarget;
    [HideInInspector] public IEnemyState currentState;
    [HideInInspector] public ChaseState chaseState;
    [HideInInspector] public AlertState alertState;
    [HideInInspector] public PatrolState patrolState;
    [HideInInspector] public UnityEngine.AI.NavMeshAgent navMeshAgent;
	Animator manimator;

    public float searchingTurnSpeed = 120f;
    public float searchingDuration = 4f;
    public float sightRange = 20f;
    public Vector3 offset = new Vector3(0f, 0.5f, 0f);
    public Vector3 wayPosition;


	void Awake(){
		manimator =GetComponent <Animator>();
		
		chaseState = new ChaseState (this);
		alertState = new AlertState (this);
		patrolState = new PatrolState (this);
	
		// Randomizing animation speed also randomizes movement speed, because OnAnimatorMove
		// derives the agent speed from root motion.
		GetComponent <Animator>().speed=Random.Range(0.5f,1.25f);// use this to change animations
		navMeshAgent=GetComponent <UnityEngine.AI.NavMeshAgent>();
		
	// First removal attempt comes after 10 seconds. DestroyEm reschedules itself for as long as
	// the enemy stays visible.
	Invoke("DestroyEm",10);

	}

    void Start() {
        // Needs at least one waypoint. PatrolState uses this position when only one exists.
        wayPosition = wayPoints[0].position;
        currentState = patrolState;
		
		// Integer Random.Range excludes its maximum, so a single scream is scheduled 5 to 9
		// seconds after Start.
		Invoke("screamSomtimes",Random.Range(5,10));
    }
	
void OnAnimatorMove ()
    {
		// Skipped when time is paused to avoid dividing by zero. Example: a 0.05 unit step over
		// 0.02 seconds gives speed 2.5.
		if(Time.deltaTime>0.0f){
				navMeshAgent.speed = (manimator.deltaPosition / Time.deltaTime).magnitude;
		}

    }

    void LateUpdate() {
        if(navMeshAgent.isOnNavMesh) {
            currentState.UpdateState();
        }
        else {
            Destroy(this.gameObject);
        }
    }

    void OnTriggerEnter(Collider other) {
        currentState.OnTriggerEnter(other);
    }
	
	void screamSomtimes(){
	
		GetComponent <AudioSource> ().clip=screamclip[Random.Range(0,screamclip.Length)];
		GetComponent <AudioSource>().PlayDelayed(Random.Range(0,5.1f));
	}
	
	public void DestroyEm(){
	
	// isVisible stays true while any camera renders the mesh, so an enemy in view is kept and
	// checked again every 15 seconds.
	if(GetComponentInChildren <SkinnedMeshRenderer> ().isVisible==false){
	
		Destroy(this.gameObject);
	}
	else{
	
		Invoke("DestroyEm",15);
	}
	}

}
