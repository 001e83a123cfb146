/*
 * When the inherited timer fires, despawns the listed transforms, or this object if the list is
 * empty, through Pool, which falls back to and caches a SpawnPool on the parent; with neither,
 * nothing happens.
 */
using UnityEngine;
using PathologicalGames;

public class DelayedDeSpawn : DelayedAction {
	public Transform[] ObjectsToDeSpawn;
	public SpawnPool Pool;

	public override void Execute (){
		if (Pool == null) {
			Transform Par = transform.parent; if(Par == null) return;
			Pool = Par.GetComponent<SpawnPool>(); if(Pool == null) return;
		}

		if(ObjectsToDeSpawn.Length <= 0){
			Pool.Despawn( transform );
		} else {
			foreach (Transform O in ObjectsToDeSpawn)
				Pool.Despawn ( O );
		}
	}
}
