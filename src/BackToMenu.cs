/*
 * Menu navigation hooks: empty virtual methods that do nothing unless overridden.
 */
using UnityEngine;

[System.Serializable]
public class BackToMenu : MonoBehaviour {

	public virtual void Back(){

	}

     public virtual void ToStandard(){
    
	}

    public virtual void ToRacer()
    {

    }

	public virtual void Main(){

	}
}
