/*
 * Opens a door when the player or sidekick keeps touching it, or when a projectile of an enabled
 * kind hits it. Start turns the inspector settings into a key number and two "any flag set"
 * summaries. Update advances a timer that OnCollisionStay needs before it acts. OpenDoor spawns an
 * effect and then either removes the door's collider and plays the open animation or destroys the
 * door. Locked doors show a message prefab instead, limited by a two-second cooldown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DoorTouchToOpen : MonoBehaviour
{
	[SerializeField]
	protected GameObject doorOpenFXPrefab;

	[SerializeField]
	protected bool playAnimationOnOpen = false;

	[SerializeField]
	private bool doorRequiresKey = false;
	/// <summary>
	/// Only ever set to true, by DoesPlayerHaveTheRightKey; once true it stays true for the life of
	/// this door.
	/// </summary>
	private bool playerHasTheRightKey = false;
	public enum Keys{BlueKey,GreenKey,RedKey,YellowKey,Key05,Key06,Key07,Key08,Key09,Key10,Key11,Key12,Key13,Key14,Key15,Key16,Key17,Key18,Key19,Key20,Key21,Key22,Key23,Key24,Key25,Key26,Key27,Key28,Key29,Key30,Key31,Key32};
	public Keys keyTypeRequiredToOpen;
	/// <summary>
	/// Holds the enum position plus one, so BlueKey is 1 and Key32 is 32; it stays 0 only if the
	/// enum value matches none of the branches.
	/// </summary>
	private int keyTypeRequiredIs;

	[SerializeField]
	protected int startingHP = 2;

	public int damageInterval = 2;
	/// <summary>
	/// Starts at 0, so a touch in the first damageInterval seconds does nothing; OpenDoor resets
	/// it.
	/// </summary>
	private float secondsSinceLastDamage = 0f;

	/// <summary>
	/// Set in Start from the openWith flags; CheckIfDoorCanBeOpened does nothing unless it or
	/// canDoorBeOpenedByEnemyProjectile is true.
	/// </summary>
	private bool canDoorBeOpenedByProjectile = false;
	public bool openWithBullet;
	public bool openWithRocket;
	public bool openWithGrenade;
	public bool openWithFlame;
	public bool openWithKnife;

	private bool canDoorBeOpenedByEnemyProjectile = false;
	public bool openWithEnemyBullet;
	public bool openWithEnemyRocket;
	public bool openWithEnemyGrenade;
	public bool openWithEnemyFlame;
	public bool openWithEnemyKnife;

	[SerializeField]
	protected bool showLockedDoorMessage = false;
	[SerializeField]
	protected GameObject lockedDoorMessagePrefab;

	[SerializeField]
	protected Sprite helpMessageSprite;

	private float timeBetweenMessages = 2f;
	private bool canMessageBeShown = true;

	protected Animator animator;

	void Start()
	{
		animator = GetComponent<Animator>();

		// Example: RedKey gives 3, and DoesPlayerHaveTheRightKey then reads inventory slot 2.
		if(keyTypeRequiredToOpen==Keys.BlueKey)	keyTypeRequiredIs = 1;
		else if(keyTypeRequiredToOpen==Keys.GreenKey)	keyTypeRequiredIs = 2;
		else if(keyTypeRequiredToOpen==Keys.RedKey)	keyTypeRequiredIs = 3;
		else if(keyTypeRequiredToOpen==Keys.YellowKey)	keyTypeRequiredIs = 4;
		else if(keyTypeRequiredToOpen==Keys.Key05)	keyTypeRequiredIs = 5;
		else if(keyTypeRequiredToOpen==Keys.Key06)	keyTypeRequiredIs = 6;
		else if(keyTypeRequiredToOpen==Keys.Key07)	keyTypeRequiredIs = 7;
		else if(keyTypeRequiredToOpen==Keys.Key08)	keyTypeRequiredIs = 8;
		else if(keyTypeRequiredToOpen==Keys.Key09)	keyTypeRequiredIs = 9;
		else if(keyTypeRequiredToOpen==Keys.Key10)	keyTypeRequiredIs = 10;
		else if(keyTypeRequiredToOpen==Keys.Key11)	keyTypeRequiredIs = 11;
		else if(keyTypeRequiredToOpen==Keys.Key12)	keyTypeRequiredIs = 12;
		else if(keyTypeRequiredToOpen==Keys.Key13)	keyTypeRequiredIs = 13;
		else if(keyTypeRequiredToOpen==Keys.Key14)	keyTypeRequiredIs = 14;
		else if(keyTypeRequiredToOpen==Keys.Key15)	keyTypeRequiredIs = 15;
		else if(keyTypeRequiredToOpen==Keys.Key16)	keyTypeRequiredIs = 16;
		else if(keyTypeRequiredToOpen==Keys.Key17)	keyTypeRequiredIs = 17;
		else if(keyTypeRequiredToOpen==Keys.Key18)	keyTypeRequiredIs = 18;
		else if(keyTypeRequiredToOpen==Keys.Key19)	keyTypeRequiredIs = 19;
		else if(keyTypeRequiredToOpen==Keys.Key20)	keyTypeRequiredIs = 20;
		else if(keyTypeRequiredToOpen==Keys.Key21)	keyTypeRequiredIs = 21;
		else if(keyTypeRequiredToOpen==Keys.Key22)	keyTypeRequiredIs = 22;
		else if(keyTypeRequiredToOpen==Keys.Key23)	keyTypeRequiredIs = 23;
		else if(keyTypeRequiredToOpen==Keys.Key24)	keyTypeRequiredIs = 24;
		else if(keyTypeRequiredToOpen==Keys.Key25)	keyTypeRequiredIs = 25;
		else if(keyTypeRequiredToOpen==Keys.Key26)	keyTypeRequiredIs = 26;
		else if(keyTypeRequiredToOpen==Keys.Key27)	keyTypeRequiredIs = 27;
		else if(keyTypeRequiredToOpen==Keys.Key28)	keyTypeRequiredIs = 28;
		else if(keyTypeRequiredToOpen==Keys.Key29)	keyTypeRequiredIs = 29;
		else if(keyTypeRequiredToOpen==Keys.Key30)	keyTypeRequiredIs = 30;
		else if(keyTypeRequiredToOpen==Keys.Key31)	keyTypeRequiredIs = 31;
		else if(keyTypeRequiredToOpen==Keys.Key32)	keyTypeRequiredIs = 32;

		// Any single flag is enough; which projectile actually opens the door is checked again in
		// CheckIfDoorCanBeOpened.
		if(openWithBullet||openWithRocket||openWithGrenade||openWithFlame||openWithKnife)	canDoorBeOpenedByProjectile = true;
		if(openWithEnemyBullet||openWithEnemyRocket||openWithEnemyGrenade||openWithEnemyFlame||openWithEnemyKnife)	canDoorBeOpenedByEnemyProjectile = true;
	}

	void Update()
	{
		secondsSinceLastDamage += Time.deltaTime;
	}

	private IEnumerator DoorIsOpening()
	{
		animator.SetBool("IsOpening", true);

		// Sets IsOpening first and Open half a second later, so the animator controller receives
		// the two parameters in that order.
		yield return new WaitForSeconds(0.5f);

		animator.SetBool("Open", true);
	}

	private void DoesPlayerHaveTheRightKey()
	{
		// Loops over the inventory only to reach slot keyTypeRequiredIs - 1. If the key number is
		// larger than the array length, no slot matches and the flag stays false.
		for (int i = 1; i <= KeyInventory.myListOfKeyValues.Length; i++)
		{
			if (keyTypeRequiredIs==i) 
			{
				if(KeyInventory.myListOfKeyValues[i-1]==true)
				{
					playerHasTheRightKey = true;
				}
			}
		}
	}
		
	private void OpenDoor()
	{
		GameObject openFX = Instantiate(doorOpenFXPrefab, transform.position - Vector3.forward, Quaternion.identity);
		Destroy(openFX.gameObject, 1f);

		if (playAnimationOnOpen) 
		{
			// Removing the collider stops further collision callbacks while the door stays in the
			// scene to animate. Without an Animator the door just loses its collider.
			Destroy(GetComponent<Collider>());

			if (animator != null) 
			{
				StartCoroutine (DoorIsOpening());
			}
		}
		else
		{
			Destroy (this.gameObject);
		}
		secondsSinceLastDamage = 0f;
	}
		
	/// <summary>
	/// Only doors that need no key react to projectiles. A WhoShotBullet of 3 checks the
	/// openWithEnemy flags, and any other value checks the player flags. BulletType 1 to 5 pairs
	/// with bullet, rocket, grenade, flame and knife in that order; any other value does nothing.
	/// </summary>
	public void CheckIfDoorCanBeOpened(int BulletType, int WhoShotBullet)
	{
		if ((canDoorBeOpenedByProjectile || canDoorBeOpenedByEnemyProjectile) && !doorRequiresKey)
		{
			if (WhoShotBullet == 3) 
			{
				if (openWithEnemyBullet && BulletType == 1)
				{
						OpenDoor ();			
				}
				else if (openWithEnemyRocket && BulletType == 2)
				{
					OpenDoor();
				}
				else if (openWithEnemyGrenade && BulletType == 3)
				{
					OpenDoor();
				}
				else if (openWithEnemyFlame && BulletType == 4)
				{
					OpenDoor();
				}
				else if (openWithEnemyKnife && BulletType == 5)
				{
					OpenDoor();
				}
			}
			else
			{
				if (openWithBullet && BulletType == 1)
				{
						OpenDoor ();			
				}
				else if (openWithRocket && BulletType == 2)
				{
					OpenDoor();
				}
				else if (openWithGrenade && BulletType == 3)
				{
					OpenDoor();
				}
				else if (openWithFlame && BulletType == 4)
				{
					OpenDoor();
				}
				else if (openWithKnife && BulletType == 5)
				{
					OpenDoor();
				}
			}
		}
	}

	private void ShowMessage()
	{
		if(showLockedDoorMessage)
		{
			if (canMessageBeShown == true) 
			{
				// The coroutine clears canMessageBeShown before its first yield, so a second call
				// within timeBetweenMessages is skipped.
				StartCoroutine(messageManager());
				GameObject lockedDoorMessage = Instantiate(lockedDoorMessagePrefab, transform.position, Quaternion.identity);

				SpriteRenderer[] allSpriteRenderers = lockedDoorMessage.GetComponentsInChildren<SpriteRenderer>();
				foreach (SpriteRenderer sprite in allSpriteRenderers) 
				{
					// Only child renderers named exactly "Image" receive the help sprite.
					if(sprite.name=="Image")
					{
						sprite.sprite = helpMessageSprite;
					}
				}


				Destroy(lockedDoorMessage.gameObject, 1f);
			}
		}
	}

	private IEnumerator messageManager()
	{
		canMessageBeShown = false;

		yield return new WaitForSeconds(timeBetweenMessages);
		canMessageBeShown = true;	
	}

	void OnCollisionEnter(Collision collisionInfo)
	{
	}

	void OnCollisionStay(Collision collisionInfo)
	{
		// The key check runs for every contact, including objects that are neither player nor
		// sidekick.
		DoesPlayerHaveTheRightKey();
		// With the default interval of 2, contact must last just over two seconds after the last
		// opening. The locked branch does not reset the timer, so its messages are limited only by
		// the message cooldown.
		if(secondsSinceLastDamage>damageInterval)
		{
			if(collisionInfo.gameObject.CompareTag("Player") || collisionInfo.gameObject.CompareTag("Sidekick"))
			{
				if(doorRequiresKey && playerHasTheRightKey)
				{
					OpenDoor();
				}
				else if(!doorRequiresKey)
				{
					OpenDoor();
				}
				else
				{	
					Debug.Log("The door is locked!");
					ShowMessage();
				}				
			}
		}
	}

	void OnCollisionExit(Collision collisionInfo)
	{
	}
}
