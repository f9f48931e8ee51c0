/*
 * Keeps a sparkle effect for 3 s after Start, then destroys it. ApplyDamage, whatever its value,
 * stops both child emitters from emitting.
 */
using UnityEngine;

public class O_Sparkle : MonoBehaviour {

    public float    timeCreated;
    public float    timeLife;

    public ParticleEmitter   sparkle1;
    public ParticleEmitter   sparkle2;

     public GameObject   s1;
     public GameObject   s2;

    private void Update() {
     timeLife = Time.time - timeCreated;

     if(timeLife > 3) {Object.Destroy(gameObject);}
    }

    private void ApplyDamage(float damage) {
     sparkle1.particleEmitter.emit = false;
     sparkle2.particleEmitter.emit = false;
    }

    private void Start() {
     timeCreated = Time.time;
     // Children must be named Sparkle1 and Sparkle2, or Find returns null and this line throws.
     s1        = gameObject.transform.Find("Sparkle1").gameObject;
     s2        = gameObject.transform.Find("Sparkle2").gameObject;
     sparkle1     = (ParticleEmitter)s1.GetComponent("ParticleEmitter");
     sparkle2     = (ParticleEmitter)s2.GetComponent("ParticleEmitter");
    }

}
