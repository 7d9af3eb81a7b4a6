/*
 * Runs a checkpoint race for an AI car: from firstCheck it asks each AIChecks for a goal, drives
 * toward it with AIMoveToPoint, and moves to nextId once within that checkpoint's minDistanceOK.
 * Finishing, a lethal trigger or stalling stops the mover, and for mission types 25, 40 and 41 the
 * matching mission component is told through finishOK or isOUT. Start needs firstCheck assigned
 * and a Mission object for those mission types.
 */
using UnityEngine;
public class AIMain : MonoBehaviour {
    public int modeCourse = 1;
    Vector3 vGoal;
    public AIChecks firstCheck;
    AIChecks currentCheck;
    public AIMoveToPoint myAIMove;
    public bool isFinnish;
    public bool isGoal;
    public int nbTour = -1;
    public float waitBegin = 0;
    float countBegin = 0f;
    public bool inOUT = false;
    NoescapeMain myNoEscape;
    NoEscapeRocket myEscapeRocket;
    NoEscapeMagnet myEscapeMagnet;
    public bool canExplose = false;
    public Transform balloonExplode;
    Transform myPlayer;
    public float waitBeginDist = 0;
    public float AnglePlayer = 0f;
    float countArreter;
    bool onceKinematic = false;

    public bool DontHit = false;
    public float Speed;

    public bool WaitPlayerStart = true;

    void Awake()
    {
        myAIMove = (AIMoveToPoint)(GetComponent(typeof(AIMoveToPoint)));
        inOUT = false;
        onceKinematic = false;
        myPlayer = GameObject.Find("Player").transform;
    }
    void Start()
    {
        if (Config.currentMISSION.Type == 25)
        {
            myNoEscape = (NoescapeMain)(GameObject.Find("Mission").GetComponent(typeof(NoescapeMain)));
        }else if(Config.currentMISSION.Type == 40)
        {
            myEscapeRocket = (NoEscapeRocket)(GameObject.Find("Mission").GetComponent(typeof(NoEscapeRocket)));
        }else if(Config.currentMISSION.Type == 41)
        {
            myEscapeMagnet = (NoEscapeMagnet)(GameObject.Find("Mission").GetComponent(typeof(NoEscapeMagnet)));
        }
        currentCheck = firstCheck;
        vGoal = currentCheck.getGoal(modeCourse,transform.position);
        isFinnish = false;
        isGoal = false;
        countArreter = 0f;

    }

    void Update()
    {
        if (isFinnish)
            return;
        // With WaitPlayerStart off the car also runs outside the listed steps.
        if (Config.Step != 1 && Config.Step != 2 && Config.Step != 6 && Config.Step != 9 && WaitPlayerStart)
            return;

        // A kinematic rigidbody is released once, on the first active frame.
        if (!onceKinematic && GetComponent<Rigidbody>().isKinematic)
        {
            onceKinematic = true;
            GetComponent<Rigidbody>().isKinematic = false;
        }
        // The start delay counts only during step 1; once passed, countBegin is snapped to
        // waitBegin and the check stays false.
        if (waitBegin != 0 && countBegin != waitBegin && Config.Step == 1)
        {
            countBegin += Time.deltaTime;
            if (countBegin <= waitBegin)
                return;

            countBegin = waitBegin;
            
        }

        if (waitBeginDist > 0)
        {
		    AnglePlayer = Vector2.Angle(new Vector2(myPlayer.forward.x, myPlayer.forward.z), new Vector2(transform.position.x- myPlayer.transform.position.x, transform.position.z-myPlayer.transform.position.z));
        }

        // go steers toward the goal and returns the distance used for checkpoint passing.
        float distGlobal = myAIMove.go(vGoal);
        Speed = Vector3.Dot(GetComponent<Rigidbody>().velocity,transform.forward);
        // Forward speed below 1 for more than 4 seconds in a row destroys the car. Moving again
        // resets the counter.
        if (Speed < 1f)
        {
            countArreter += Time.deltaTime;
            if (countArreter > 4f)
                CarDestroy();
        }
        else countArreter = 0f;

        // Passing a checkpoint fetches the next goal, using the car's current position as lastGoal
        // for mode 1.
        if (distGlobal < currentCheck.minDistanceOK)
        {

            if (currentCheck.nextId != null)
            {
                currentCheck = currentCheck.nextId;

                vGoal = currentCheck.getGoal(modeCourse, transform.position);

            }
            else
            {
                // Past the last checkpoint the first non-null mission component is notified and
                // the mover stopped.
                isFinnish = true;
                if (myNoEscape != null)
                    myNoEscape.finishOK();
                else if (myEscapeRocket != null)
                    myEscapeRocket.finishOK();
                else if (myEscapeMagnet != null)
                    myEscapeMagnet.finishOK();

                myAIMove.Stop();
            }

        }
    }
    public void ForceFinnish()
    {
        isFinnish = true;
        myAIMove.Stop();
    }

	public void passGoal()
	{
		// The check uses the count before incrementing: with the default -1 and opt1 of 3, the
		// fourth call sets isGoal.
		if (nbTour >= Config.currentMISSION.opt1-1)
            isGoal = true;
        nbTour++;
	}
    void OnTriggerEnter(Collider check)
    {
        if (Config.Step != 1 && Config.Step != 5)
            return;
        if (isFinnish == true)
            return;
        // Layer 4, or layer 11 when canExplose is set, destroys the car, but only during steps 1
        // or 5 and before finishing.
        if (check.gameObject.layer == 4 || (check.gameObject.layer == 11 && canExplose))
        {
            CarDestroy();
        }


    }

    /// <summary>
    /// Marks the car finished and out, reports isOUT to the active mission component, spawns
    /// balloonExplode 2 units above the car if assigned, and stops the mover.
    /// </summary>
    public void CarDestroy()
    {
        isFinnish = true;
        inOUT = true;
        if (myNoEscape != null)
        {
            myNoEscape.isOUT(true);
        }
        else if (myEscapeRocket != null)
        {
            myEscapeRocket.isOUT(true);
        }
        else if (myEscapeMagnet != null)
        {
            myEscapeMagnet.isOUT(true);
        }

        if (balloonExplode)
        {
            Instantiate(balloonExplode, this.transform.position + Vector3.up * 2, this.transform.rotation);
        }

        myAIMove.Stop();
    }

    public void PlayerHitAI()
    {
        isFinnish = true;
        myAIMove.Stop();
    }
}
