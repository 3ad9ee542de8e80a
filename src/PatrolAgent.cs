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
        // When the agent has no distance left to its destination, it is handed the next patrol
        // point.
        if(navAgent.remainingDistance == 0) {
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
