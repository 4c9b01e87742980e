/*
 * Destroys its object lifeTime seconds after it starts, using a coroutine Start.
 */
using UnityEngine;
using System.Collections;

public class DecalDestroyer : MonoBehaviour {

	public float lifeTime = 5f;

	IEnumerator Start() {
		yield return new WaitForSeconds(lifeTime);
		Destroy(gameObject);
	}
}
