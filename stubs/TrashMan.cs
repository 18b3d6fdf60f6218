// A small replacement of the TrashMan object-pool library, not TrashMan: it pools for real, keeping each
// despawned instance for the next spawn of its prefab.
using System.Collections.Generic;
using UnityEngine;

public static class TrashMan {
	static Dictionary<GameObject, GameObject> prefabOf = new Dictionary<GameObject, GameObject> ();
	static Dictionary<GameObject, Stack<GameObject>> despawned = new Dictionary<GameObject, Stack<GameObject>> ();

	public static GameObject spawn (GameObject prefab, Vector3 position, Quaternion rotation) {
		if (!despawned.TryGetValue (prefab, out Stack<GameObject> free) || free.Count == 0) {
			GameObject made = Object.Instantiate (prefab, position, rotation);
			prefabOf[made] = prefab;
			return made;
		}
		GameObject instance = free.Pop ();
		instance.transform.position = position;
		instance.transform.rotation = rotation;
		instance.SetActive (true);
		return instance;
	}

	public static void despawn (GameObject instance) {
		instance.SetActive (false);
		GameObject prefab = prefabOf[instance];
		if (!despawned.ContainsKey (prefab)) despawned[prefab] = new Stack<GameObject> ();
		despawned[prefab].Push (instance);
	}

	public static void despawnAfterDelay (GameObject instance, float delay) => Frame.Later (delay, () => despawn (instance));
}
