using UnityEngine;

/// <summary>
/// Simple timer component that destroys objects after a delay.
/// </summary>

public class DelayedDestroy : DelayedAction {
	public GameObject[] ObjectsToDestroy;
	
	public override void Execute (){
		// An empty list destroys this object. Otherwise only the listed objects are destroyed.
		if(ObjectsToDestroy.Length <= 0){
			Destroy( gameObject );
		}
		else{
			foreach(GameObject O in ObjectsToDestroy)
				Destroy( O );
		}
	}
}
