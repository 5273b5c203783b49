/*
 * Data asset for one store item: id, display name, owned quantity, level, stack limit, texture,
 * cost, lock state and equip flag.
 */
using UnityEngine;

public class ItemInfo : ScriptableObject {


	public int myId;
	public string myName="Unnamed";
	public int myQuantity;
	public int myLevel;
	public int myStackLimit=1;
	public Texture2D myTexture2D;
	public float myCost;
	public LockState myLockState;
	public bool isEquiped;
}
