/*
 * Runs a magnet that picks up objects. A qualifying CanMagnet touching it is welded on with a
 * FixedJoint, gets its flying mass and loses any car AI. DettachObj releases all of them at once.
 * Outside Config.Step 2 and 6, the first joint is pinned 0.2 units above PlayerLadder each physics
 * step. Mission type 37 reports each attach to WreckMain, and the GUI's second button texture
 * shows whether anything is held.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections.Generic;

public class Aimant : MonoBehaviour {
	private ManageGUI myGui;
	
	
	public bool isMagnet;
	public List<CanMagnet> AttachedObj;
	public Transform firstJoin ;
	private Transform Target;
	private WreckMain myWreckMission;
	
	
	void Awake() {
		// If GuiControl or PlayerLadder is missing, this throws.
		this.myGui = (ManageGUI) GameObject.Find ("GuiControl").GetComponent (typeof (ManageGUI));
		
		this.AttachedObj =  new List<CanMagnet> ();
		this.Target =  GameObject.Find("PlayerLadder").transform ; 
	}
	
	
	
	
	void Start () {
		this.myGui.RefreshSecondBTTexture ( false);
		if (Config.currentMISSION.Type == 37){
			this.myWreckMission = GameObject.Find("Mission").GetComponent<WreckMain>();
		}
	}
	
	
	void OnCollisionEnter(Collision check)
	{
		if (check.gameObject.layer == 11 && check.gameObject.CompareTag("Aimant")){
			CanMagnet tmpCan =  (CanMagnet) check.gameObject.GetComponent(typeof(CanMagnet));
			this.AttachObject (tmpCan);
		}
	}
	
	private void AttachObject(CanMagnet tmpCan){
		// Skips objects that are already attached, in the trash, or in cooldown. Release sets
		// countBeforeConnect to 1, so a dropped object cannot stick again until that count is back
		// at 0.
		if (tmpCan != null && !tmpCan.isConnect && !tmpCan.isInTrash && tmpCan.countBeforeConnect == 0) {
			this.isMagnet = true;
			GetComponent<AudioSource> ().Play ();
			
			tmpCan.isConnect = true;
			tmpCan.isConnectedOnce = true;
			tmpCan.GetComponent <Rigidbody>().mass =  tmpCan.massFly;
			// A car with AI has its AI script removed and CarDestroy called before it is welded.
			if (tmpCan.myAi != null) {
					tmpCan.RemoveCarAIScript();
					tmpCan.myAi.CarDestroy();
			}

			this.myGui.RefreshSecondBTTexture ( this.isMagnet);

			FixedJoint tmpJ = tmpCan.gameObject.AddComponent<FixedJoint>();
			tmpJ.connectedBody = this.GetComponent<Rigidbody>();

			if (Config.currentMISSION.Type == 37){
				this.myWreckMission.AttachCar();
			}
			
			this.AttachedObj.Add (tmpCan);
		}
		
	}
	
	public void DettachObj(){
		
		// The cleanup below runs even when nothing is held.
		if (this.isMagnet) {
			GetComponent<AudioSource> ().Play ();
			foreach (CanMagnet tmpCan in this.AttachedObj) {
				tmpCan.isConnect = false;
				tmpCan.countBeforeConnect =1;
				tmpCan.GetComponent <Rigidbody>().mass = tmpCan.massGround;
                Destroy(tmpCan.gameObject.GetComponent<FixedJoint>());
            }
        }
        this.isMagnet = false;
		this.myGui.RefreshSecondBTTexture ( false);
		this.AttachedObj.Clear ();		
	}
	
	void FixedUpdate () {
		if (Config.Step == 2 || Config.Step == 6) {
			// In steps 2 and 6, the first joint is made non-kinematic if needed, and position
			// tracking stops.
			if(this.firstJoin.GetComponent <Rigidbody>().isKinematic){
									this.firstJoin.GetComponent <Rigidbody>().isKinematic = false;
			}
			return;
		}
		
		this.firstJoin.position = this.Target.position + Vector3.up * 0.2f;
		this.firstJoin.rotation = this.Target.rotation;
	}
}
