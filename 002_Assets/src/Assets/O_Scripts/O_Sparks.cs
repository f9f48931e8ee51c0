/*
 * Destroys itself 0.6 s after Start, detaching its children first so they stay in the scene.
 */
using UnityEngine;

public class O_Sparks : MonoBehaviour {

    public float    timeCreated;
    public float    timeLife;

    private void Update() {
     timeLife = Time.time - timeCreated;

     if(timeLife > 0.6) {
      transform.DetachChildren();
      Object.Destroy(gameObject);
     }
    }

    private void Start() {
     timeCreated = Time.time; 
    }

}
