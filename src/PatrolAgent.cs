using UnityEngine;

public class PatrolAgent : MonoBehaviour {

    public Transform[] patrolPoint;
    NavMeshAgent navAgent;
    public int navSpeed;
    int destiPoint = 0;

    void Start () {
        navAgent = GetComponent<NavMeshAgent>();
        navAgent.autoBraking = true;
        GoNextDestination();
	}

    void Update() {
        // Once its path is ready and the agent is within half a unit of where it stops, it is
        // handed the next patrol point.
        if(!navAgent.pathPending && navAgent.remainingDistance < navAgent.stoppingDistance + 0.5f) {
            GoNextDestination();
        }
    }

    void GoNextDestination() {

        if(patrolPoint.Length == 0) {
            return;
        }else {   
             
            navAgent.destination = patrolPoint[destiPoint].position;
            // Wraps to 0 after the last point, so three points are visited 0, 1, 2, 0, 1, ...
            destiPoint = (destiPoint + 1) % patrolPoint.Length;
        }
        

    }
}
