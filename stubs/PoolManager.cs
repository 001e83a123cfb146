// Stand-in for PoolManager (PathologicalGames): a small working replacement for the one pool
// call that the scripts make.
using UnityEngine;

namespace PathologicalGames {
	public class SpawnPool : MonoBehaviour {
		// The instance is put away inactive under the pool, for reuse.
		public void Despawn (Transform instance) {
			instance.gameObject.SetActive(false);
			instance.parent = transform;
		}
	}
}
