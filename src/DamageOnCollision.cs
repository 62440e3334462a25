/*
 * A collider that follows the bus (the parent's first child) on each physics step. It turns
 * non-road collisions into lost health on BusMovement and copies the result to DamageMetre. It
 * also flips the tunnel flag on tunnel triggers and plays an impact sound.
 */
using UnityEngine;


public class DamageOnCollision : MonoBehaviour {
	GameObject Bus;
	BusMovement bus_Script;
	
	public Vector3 velocity;
	public float impactForce;
	public float relativeLinearVelocity;
	
	
	float prevVelocity;
	
	ContactPoint contactPoint;
	
	OneShotAudioPlay OneShotPlay_Script;
	
	// Use this for initialization
	void Start () {
		Bus = transform.parent.GetChild(0).gameObject;
		bus_Script = Bus.gameObject.GetComponent<BusMovement>();
		
		// Ignoring collisions with the bus itself keeps the two overlapping colliders from hitting
		// each other.
		Physics.IgnoreCollision(Bus.collider, gameObject.collider);
		prevVelocity = Bus.rigidbody.velocity.magnitude;	
		
		OneShotPlay_Script = transform.parent.GetChild(2).GetComponent<OneShotAudioPlay>();
	}
	
	void FixedUpdate()
	{		
		rigidbody.position = Bus.rigidbody.position;
		rigidbody.rotation = Bus.rigidbody.rotation;
		
		//------store current velocity---------
		velocity = Bus.rigidbody.velocity;
	}
	
	void OnTriggerEnter(Collider collider)
	{
		if(collider.gameObject.tag == "Tunnel")
		{
			// Each tunnel trigger passed toggles the flag between inside and outside.
			WeatherManager.inTunnel = !WeatherManager.inTunnel;
		}

	}

	void OnCollisionEnter(Collision collision)
	{
		if(collision.gameObject.tag != "Road")
		{
			// Inside a physics callback deltaTime is the fixed step, so at 0.02 s the loss is 0.05
			// * 0.02 * 50 = 0.05 of amount_OfDamage_OnCollision.
			bus_Script.totalDamage_Allowed = bus_Script.totalDamage_Allowed - (bus_Script.amount_OfDamage_OnCollision*0.05f * Time.deltaTime * 50);
			
			Debug.Log ("totalDamage_Allowed: "+bus_Script.totalDamage_Allowed);
		}
		
		if(collision.gameObject.tag == "Water")
		{
			bus_Script.totalDamage_Allowed = 0.0f;
		}

		OneShotPlay_Script.ImpactSound(impactForce*2f); 

		DamageMetre.currentDamage = bus_Script.totalDamage_Allowed;
	}
}
