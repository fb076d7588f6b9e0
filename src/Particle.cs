using UnityEngine;

public class Particle : MonoBehaviour {

		private ParticleSystem particleSystem; 

		// Use this for initialization
		void Start () {
				particleSystem = gameObject.GetComponent<ParticleSystem>();
		}
		
		// Update is called once per frame
		void Update () {
				// Destroys the whole GameObject once the system and its children have no live
				// particles.
				if(particleSystem.IsAlive() == false){
						Destroy (gameObject);
				}
		}
}
