using UnityEngine;
using System.Collections.Generic;
public class Ladder : MonoBehaviour {

	public GameObject LadderRigged;
	public bool isLadderReady;
	public int MaxLadders = 10; // Max ladders length plus the rooted one
	public float HeightLadder = 0.45f;
	public float MaxSpeed = 0.01f;
	public float AccSpeed = 1;
	private List<Transform> allLadder;
	private Transform ladderRoot;
	public float ladderOneLength;
	public float ladderSpeed;
	private Transform thisTransform;
	private Transform Target;

	public AudioClip treuilDebut;
	public AudioClip treuilFin;
	private float targetSpeed;

	/// <summary>
	/// Plays the end sound only when a moving winch stops, and restarts the looped start sound only
	/// for a new non-zero speed, so setting the same value every step does not restart the clip.
	/// </summary>
	public float TargetSpeed{
		get{
			return targetSpeed;
		}
		set{
			if (targetSpeed!=0 && value==0){
				GetComponent<AudioSource>().clip = treuilFin;
				GetComponent<AudioSource>().loop = false;
				GetComponent<AudioSource>().Play();
			}else if (value!=0 && value!=targetSpeed){
				GetComponent<AudioSource>().clip = treuilDebut;
				GetComponent<AudioSource>().loop = true;
				GetComponent<AudioSource>().Play();
			}
			targetSpeed = value;
		}
	}

	// Use this for initialization
	void Start () {
		thisTransform = transform;
		Target = GameObject.Find("PlayerLadder").transform;
		allLadder = new List<Transform>();
		 // The first segment is spawned at the winch point and is never removed, so the list
		 // always holds at least one element.
		 GameObject ladderTmp = Instantiate(LadderRigged,Target.position,Target.rotation);
		ladderTmp.transform.parent = thisTransform;
		ladderRoot = ladderTmp.transform;
		allLadder.Add (ladderRoot);
		isLadderReady = false;
		GetComponent<AudioSource>().volume = 0.7f;
	}
	
	void FixedUpdate () {
		// fait descendre l'échelle automatiquement pour simuler le poids de l'harnais.
		Vector3 vTmp = Target.position;
		vTmp.y-=ladderOneLength;
		ladderRoot.position = vTmp;
		ladderRoot.rotation = Target.rotation;
		// The actual speed eases toward TargetSpeed, so it keeps moving for a few steps after a
		// stop request.
		ladderSpeed = Mathf.Lerp(ladderSpeed,TargetSpeed,Time.fixedDeltaTime*AccSpeed);
		if(!Mathf.Approximately(ladderSpeed,0)){ // si l'on bouge
			// Lowering stops itself at MaxLadders-1 segments; while the speed eases to zero, the
			// check below still allows segments up to MaxLadders.
			if (ladderSpeed>0 && allLadder.Count==MaxLadders-1){ // stop auto
				TargetSpeed = 0;
				isLadderReady = true;
			}
			if (ladderSpeed>0 && allLadder.Count<MaxLadders || ladderSpeed<0 && allLadder.Count>1){
				ladderRoot.GetComponent<Rigidbody>().MovePosition(ladderRoot.position - Vector3.up*ladderSpeed);
				ladderOneLength+=ladderSpeed;
				// Example: with HeightLadder 0.45 and MaxSpeed 0.01, a new top segment is added
				// about every 45 fixed steps at full speed. The old top gets hinged to it and
				// switches from kinematic to physics.
				if (ladderOneLength>HeightLadder){ // on descend plus bas on ajoute
					ladderOneLength = 0;
					GameObject ladderTmp = Instantiate(LadderRigged,Target.position,Target.rotation); // ajout au dessus....
					ladderTmp.transform.parent = thisTransform;
					HingeJoint oldLadderHinge = allLadder[allLadder.Count-1].GetComponent<HingeJoint>();
					oldLadderHinge.connectedBody = ladderTmp.GetComponent<Rigidbody>();
					oldLadderHinge.GetComponent<Rigidbody>().isKinematic=false;
					ladderRoot = ladderTmp.transform;
					allLadder.Add (ladderRoot);
				}else if (ladderOneLength<0){ // on va remonter le plus haut c'est fini
					ladderOneLength = HeightLadder;
					HingeJoint oldLadderHinge = allLadder[allLadder.Count - 2].GetComponent<HingeJoint>();
					allLadder.RemoveAt (allLadder.Count-1);
					Destroy(ladderRoot.gameObject);
					oldLadderHinge.GetComponent<Rigidbody>().isKinematic =true;
					ladderRoot = oldLadderHinge.transform;
				}
			}else if (ladderSpeed<0){ // on commence l'enrouleur
				ladderOneLength += ladderSpeed;
				if (ladderOneLength<0){
					TargetSpeed = 0;
					ladderSpeed = 0;
					ladderOneLength = 0;
				};
				ladderRoot.GetComponent<Rigidbody>().MovePosition(ladderRoot.position - Vector3.up*ladderSpeed);
			}else{
				// on a rien a faire plus on est tout en haut
				TargetSpeed = 0;
				ladderSpeed = 0;

			}
		}

	}

	/// <summary>
	/// If the ladder is already at full length, it reports ready at once without moving.
	/// </summary>
	public void ExtandRope(){
		isLadderReady = false;
		if (allLadder.Count<MaxLadders-1){
			TargetSpeed = MaxSpeed;
		}else{
			isLadderReady = true;
		}
	}

	/// <summary>
	/// With only the root left, there is nothing to wind, so it reports ready at once.
	/// </summary>
	public void RetractRope(){
		isLadderReady = false;
		if (allLadder.Count>1){
			TargetSpeed = -MaxSpeed;
		}else{
			isLadderReady = true;
		}
	}

	void StopRope(){
		isLadderReady = false;
		TargetSpeed = 0;
	}
}
