using UnityEngine;
using System.Collections;

public class AIEnemy : MonoBehaviour
{
	public float Distance;
	public Transform Target;
	Animator anim;
	private float lookAtDistance = 10.0f;
	private float attackRange = 5.0f;
	public float moveSpeed = 0.5f;
	float Damping = 6.0f;
	public int Health = 30;
	public bool dead;
	public ParticleEmitter Effects;
	
	// Use this for initialization
	void Start()
	{
		anim = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	//When monster 'sees' the player
	void Update()
	{
		Distance = Vector3.Distance(Target.position, transform.position);
		
		if (Distance < lookAtDistance)
		{
			Quaternion rotation = Quaternion.LookRotation(Target.position - transform.position);
			transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * Damping);
		}
		
		if (Distance > lookAtDistance)
		{
			anim.SetBool("FoundPlayer", false);
			anim.SetBool("AttackPlayer", false);
		}
		else
		{
			Quaternion rotation = Quaternion.LookRotation(Target.position - transform.position);
			transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * Damping);
		}
		
		// Walks only between 4.95 and attackRange + 3.9, 8.9 with the defaults, so it halts just
		// outside reach.
		if (Distance < attackRange + 3.9 && Distance > 4.95f) //stops at boundary
		{
			anim.SetBool("FoundPlayer", true);
			transform.Translate(Vector3.forward * moveSpeed * Time.deltaTime);
		}
		else
		{
			anim.SetBool("FoundPlayer", false);
			anim.SetBool("AttackPlayer", true);
		}
		
		
		//When monster reaches player. Number manipulated to control distance reached
		if (Distance <= 4.95f)
		{
			anim.SetBool("AttackPlayer", true);
		}
		else
		{
			anim.SetBool("AttackPlayer", false);
		}
		
		//Allows monster to die
		if (Health <= 0)
		{
			dead = true;
		}
		else
		{
			dead = false;
		}
		
		if (dead)
		{
			death();
		}
	}
	
	//Implementation of minimum hit
	void OnTriggerEnter(Collider theCollision)
	{
		if (theCollision.gameObject.name == "Sword")
		{
			// Only a collider named exactly "Sword" counts; at 2 per hit, 30 health lasts 15 hits.
			Health = Health - 2;
			Debug.Log("HP: " + Health);
		}
	}
	
	//Kills monster and destroys gameObject
	void death()
	{
		// With both ranges at zero, turning and walking can no longer trigger, since 0 + 3.9 is
		// below 4.95.
		lookAtDistance = 0.0f;
		attackRange = 0.0f;
		anim.SetBool("AttackPlayer", false);
		anim.SetBool("FoundPlayer", false);
		anim.SetTrigger("Died");
		StartCoroutine(ClearAsset());
		// Update stops here, so this runs once; ClearAsset goes on.
		enabled = false;
	}

	IEnumerator ClearAsset()
	{
		print(Time.time);
		// Gives the death animation 3 seconds before the effect spawns and the object is removed.
		yield return new WaitForSeconds(3);
		Instantiate(Effects, gameObject.transform.position, gameObject.transform.rotation);
		Destroy(gameObject);
	}
}
