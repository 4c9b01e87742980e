/*
 * Puts out fires hit by this particle system: each collision gives its events, and Extinguish is
 * called on any collider that has ExtinguishableFire.
 */
using UnityEngine;
using System.Collections.Generic;

public class ParticleCollision : MonoBehaviour {

	private ParticleSystem m_ParticleSystem;

	private List<ParticleCollisionEvent> m_CollisionEvents = new List<ParticleCollisionEvent> ();

	void Start() {
		m_ParticleSystem = GetComponent<ParticleSystem> ();
	}

	void OnParticleCollision(GameObject other){
		// The same list is refilled each time; only as many entries as the returned count are
		// read.
		int count = m_ParticleSystem.GetCollisionEvents (other, m_CollisionEvents);
		for (int i = 0; i < count; i++) {
			Component colliderComponent = m_CollisionEvents[i].colliderComponent;
			ExtinguishableFire ef = colliderComponent.GetComponent<ExtinguishableFire>();
			if (ef != null) {
				ef.Extinguish();
			}
		}
	}
}
