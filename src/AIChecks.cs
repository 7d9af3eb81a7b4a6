/*
 * Picks the next goal position from the child transforms of a checkpoint object, linked to the
 * following checkpoint through nextId. GetComponentsInChildren includes this object's own
 * transform at index 0, so with children the choice is made among indices 1 and up; with none the
 * checkpoint's own position is returned.
 */
using UnityEngine;
public class AIChecks : MonoBehaviour
{
    public AIChecks nextId;
    private Transform[] allPos;
    public float minDistanceOK = 20f;
    public Vector3 getGoal(int mode,Vector3 lastGoal)
    {
        if (allPos.Length > 1)
        {

            // Mode 2 picks mode 0 or 1 at random, since the integer Range excludes its upper
            // bound.
            if (mode == 2)
                mode = UnityEngine.Random.Range(0, 2);

            // The last checkpoint always uses a random child.
            if (nextId == null)
                mode = 0;
            if (mode == 0)
            {
                int randomtarget = UnityEngine.Random.Range(1, allPos.Length);
                return allPos[randomtarget].position;
            }


            else
            {
                // Mode 1 picks the child nearest lastGoal on the ground plane; ties keep the lower
                // index.
                float distBase = Vector2.Distance(new Vector2(allPos[1].position.x, allPos[1].position.z), new Vector2(lastGoal.x, lastGoal.z));
                int idChoisi = 1;
                for (int i = 2; i < allPos.Length; i++)
                {
                    float newDist = Vector2.Distance(new Vector2(allPos[i].position.x, allPos[i].position.z), new Vector2(lastGoal.x, lastGoal.z));
                    if (newDist < distBase)
                    {
                        distBase = newDist;
                        idChoisi = i;
                    }
                }
                return allPos[idChoisi].position;

            }
        }else if(allPos.Length == 1)
        {
            return allPos[0].position;
        }

        return Vector3.zero;
    }


    
    void Awake()
    {
        // Cached once; children added or removed later are not seen.
        allPos = GetComponentsInChildren<Transform>();

    }
}
