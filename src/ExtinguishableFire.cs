using UnityEngine;

public class ExtinguishableFire : MonoBehaviour {

	public ParticleSystem fireParticleSystem;

	// Called by ParticleCollision when its particles reach this fire's collider.
	public void Extinguish() {
		fireParticleSystem.Stop();
	}
}
