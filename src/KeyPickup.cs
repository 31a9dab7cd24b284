/*
 * Makes a key collectible. Start converts the inspector-chosen Keys value into a 1-based key
 * number, and a collision with an object tagged Player or Sidekick spawns a pickup effect, hands
 * that number to KeyInventory.checkIfPlayerHasKeys and destroys the key. KeyInventory indexes its
 * icon list with the number minus one, so the scene's key list must be at least as long as the
 * highest key used.
 */
using UnityEngine;

public class KeyPickup : MonoBehaviour {

	//lists what key it is
	public enum Keys
	{
		/// <summary>
		/// Start maps members by name rather than by value, but Unity stores an enum field as its
		/// integer, so reordering or inserting members changes which key existing scenes hold.
		/// </summary>
		BlueKey,
		GreenKey,
		RedKey,
		YellowKey,
		Key05,
		Key06,
		Key07,
		Key08,
		Key09,
		Key10,
		Key11,
		Key12,
		Key13,
		Key14,
		Key15,
		Key16,
		Key17,
		Key18,
		Key19,
		Key20,
		Key21,
		Key22,
		Key23,
		Key24,
		Key25,
		Key26,
		Key27,
		Key28,
		Key29,
		Key30,
		Key31,
		Key32,
	}

	//call the enum
	public Keys keyType;
	/// <summary>
	/// Stays 0 until Start runs, or when keyType is not a listed member; a 0 falls through to key 1
	/// on pickup.
	/// </summary>
	private int keyTypeIs;

	[SerializeField]
	protected GameObject sfxPrefab;				// Prefab of the SFX that is instantiated and played when the key is collected.

	void Start () {

		// Every member maps to its declaration position plus one: BlueKey gives 1, YellowKey 4,
		// Key05 5 and Key32 32.
		switch (keyType)
		{
		
		case Keys.BlueKey:
			keyTypeIs = 1;
			break;
		
		case Keys.GreenKey:
			keyTypeIs = 2;
			break;
		
		case Keys.RedKey:
			keyTypeIs = 3;
			break;
		
		case Keys.YellowKey:
			keyTypeIs = 4;
			break;

		case Keys.Key05:
			keyTypeIs = 5;
			break;
			
		case Keys.Key06:
			keyTypeIs = 6;
			break;
			
		case Keys.Key07:
			keyTypeIs = 7;
			break;

		case Keys.Key08:
			keyTypeIs = 8;
			break;
			
		case Keys.Key09:
			keyTypeIs = 9;
			break;

		case Keys.Key10:
			keyTypeIs = 10;
			break;
			
		case Keys.Key11:
			keyTypeIs = 11;
			break;

		case Keys.Key12:
			keyTypeIs = 12;
			break;

		case Keys.Key13:
			keyTypeIs = 13;
			break;
			
		case Keys.Key14:
			keyTypeIs = 14;
			break;

		case Keys.Key15:
			keyTypeIs = 15;
			break;
			
		case Keys.Key16:
			keyTypeIs = 16;
			break;
			
		case Keys.Key17:
			keyTypeIs = 17;
			break;

		case Keys.Key18:
			keyTypeIs = 18;
			break;

		case Keys.Key19:
			keyTypeIs = 19;
			break;
			
		case Keys.Key20:
			keyTypeIs = 20;
			break;
			
		case Keys.Key21:
			keyTypeIs = 21;
			break;

		case Keys.Key22:
			keyTypeIs = 22;
			break;

		case Keys.Key23:
			keyTypeIs = 23;
			break;
			
		case Keys.Key24:
			keyTypeIs = 24;
			break;

		case Keys.Key25:
			keyTypeIs = 25;
			break;

		case Keys.Key26:
			keyTypeIs = 26;
			break;
			
		case Keys.Key27:
			keyTypeIs = 27;
			break;

		case Keys.Key28:
			keyTypeIs = 28;
			break;
			
		case Keys.Key29:
			keyTypeIs = 29;
			break;
			
		case Keys.Key30:
			keyTypeIs = 30;
			break;

		case Keys.Key31:
			keyTypeIs = 31;
			break;
			
		case Keys.Key32:
			keyTypeIs = 32;
			break;

		// Reached only by an integer cast into Keys that matches no member, leaving keyTypeIs at
		// 0.
		default:
			break;
		}
	}

	void OnCollisionEnter(Collision collisionInfo)
	{
		// Any other tag, such as Enemy, leaves the key in place.
		if (collisionInfo.gameObject.CompareTag("Player") || collisionInfo.gameObject.CompareTag("Sidekick"))
		{
			print("Pickup Key");

			// Create the key pickup "poof" effect prefab.
			GameObject sfx = Instantiate(sfxPrefab, transform.position - Vector3.forward, Quaternion.identity);
			// The effect instance is removed one second later, whether or not it has finished
			// playing.
			Destroy(sfx.gameObject, 1);

      // Each branch passes exactly the number it tests, checked from 32 down to 2.
      if (keyTypeIs==32){
        KeyInventory.checkIfPlayerHasKeys(32);
      }
      else
      if (keyTypeIs==31){
        KeyInventory.checkIfPlayerHasKeys(31);
      }
      else
      if (keyTypeIs==30){
        KeyInventory.checkIfPlayerHasKeys(30);
      }
      else
      if (keyTypeIs==29){
        KeyInventory.checkIfPlayerHasKeys(29);
      }
      else
      if (keyTypeIs==28){
        KeyInventory.checkIfPlayerHasKeys(28);
      }
      else
      if (keyTypeIs==27){
        KeyInventory.checkIfPlayerHasKeys(27);
      }
      else
      if (keyTypeIs==26){
        KeyInventory.checkIfPlayerHasKeys(26);
      }
      else
      if (keyTypeIs==25){
        KeyInventory.checkIfPlayerHasKeys(25);
      }
      else
      if (keyTypeIs==24){
        KeyInventory.checkIfPlayerHasKeys(24);
      }
      else
      if (keyTypeIs==23){
        KeyInventory.checkIfPlayerHasKeys(23);
      }
      else
      if (keyTypeIs==22){
        KeyInventory.checkIfPlayerHasKeys(22);
      }
      else
      if (keyTypeIs==21){
        KeyInventory.checkIfPlayerHasKeys(21);
      }
      else
      if (keyTypeIs==20){
        KeyInventory.checkIfPlayerHasKeys(20);
      }
      else
      if (keyTypeIs==19){
        KeyInventory.checkIfPlayerHasKeys(19);
      }
      else
      if (keyTypeIs==18){
        KeyInventory.checkIfPlayerHasKeys(18);
      }
      else
      if (keyTypeIs==17){
        KeyInventory.checkIfPlayerHasKeys(17);
      }
      else
      if (keyTypeIs==16){
        KeyInventory.checkIfPlayerHasKeys(16);
      }
      else
      if (keyTypeIs==15){
        KeyInventory.checkIfPlayerHasKeys(15);
      }
      else
      if (keyTypeIs==14){
        KeyInventory.checkIfPlayerHasKeys(14);
      }
      else
      if (keyTypeIs==13){
        KeyInventory.checkIfPlayerHasKeys(13);
      }
      else
      if (keyTypeIs==12){
        KeyInventory.checkIfPlayerHasKeys(12);
      }
      else
      if (keyTypeIs==11){
        KeyInventory.checkIfPlayerHasKeys(11);
      }
      else
      if (keyTypeIs==10){
        KeyInventory.checkIfPlayerHasKeys(10);
      }
      else
      if (keyTypeIs==9){
        KeyInventory.checkIfPlayerHasKeys(9);
      }
      else
      if (keyTypeIs==8){
        KeyInventory.checkIfPlayerHasKeys(8);
      }
      else
      if (keyTypeIs==7){
        KeyInventory.checkIfPlayerHasKeys(7);
      }
      else
      if (keyTypeIs==6){
        KeyInventory.checkIfPlayerHasKeys(6);
      }
      else
      if (keyTypeIs==5){
        KeyInventory.checkIfPlayerHasKeys(5);
      }
      else
      if (keyTypeIs==4){
        KeyInventory.checkIfPlayerHasKeys(4);
      }
      else
      if (keyTypeIs==3){
        KeyInventory.checkIfPlayerHasKeys(3);
      }
      else
      if (keyTypeIs==2){
        KeyInventory.checkIfPlayerHasKeys(2);
      }
      else
			{
				// Catches 1 and also any value outside 2 to 32, so an unmapped key registers as
				// key 1 rather than being skipped.
				KeyInventory.checkIfPlayerHasKeys(1);
			}
			// Runs after registration even if the key was already held, since KeyInventory ignores
			// repeats without error.
			Destroy(gameObject);
		}
	}
}
