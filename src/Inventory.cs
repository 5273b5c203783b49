/*
 * Tracks the player's coins and owned items and applies the equipped item's look to both player
 * characters. Awake waits for the item generator's list to exist, then builds the owned list and
 * re-equips the saved item, while OnEnable restores the coin total from PlayerPrefs. Equipping
 * turns the item's texture into sprites sized like the current right-hand sprite, rebuilds trigger
 * colliders, moves the particle emitters and saves the choice.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;



public class Inventory : MonoBehaviour {
    public static Inventory _instance;
    public static Inventory singletonInstance {
        get {
            if (_instance == null) {
                _instance = FindObjectOfType<Inventory>();
            }
            return _instance;
        }

    }




    public float money;
    public List<ItemInfo> myInventoryItems;
    public int selectedItemIndex;
    public string selectedItemName;



    void Awake() {
        StartCoroutine(LoadInventoryItemsCoroutine());
    }

    void OnEnable() {
        LoadMoney();
    }

    IEnumerator LoadInventoryItemsCoroutine() {
        // Polls each frame until the generator's item list is assigned, so loading never indexes a
        // null list.
        yield return new WaitUntil(() => ItemGenerator.singletonInstance.items != null);
        LoadInventoryItems();
    }

    public void LoadInventoryItems() {
        myInventoryItems.Clear();

        // Forcing item 0 to quantity 1 means it always passes the ownership filter below.
        ItemGenerator.singletonInstance.items[0].myQuantity = 1;//manually give the player the default item

        for (int i = 0; i < ItemGenerator.singletonInstance.items.Count; i++) {
            if (ItemGenerator.singletonInstance.items[i].myQuantity >= 1) {
                myInventoryItems.Add(ItemGenerator.singletonInstance.items[i]);
            }
        }


        if (PlayerPrefs.HasKey("ie")) {


            // A saved index past the end is clamped to the last item; with 8 items, a saved 12
            // becomes 7 before equipping.
            if (PlayerPrefs.GetInt("ie") >= ItemGenerator.singletonInstance.items.Count) {
                PlayerPrefs.SetInt("ie", (ItemGenerator.singletonInstance.items.Count - 1));
            }

            EquipItem(PlayerPrefs.GetInt("ie"));
        }

    }

    public void AddItem(ItemInfo item) {
       // Only raises the count and saves it; myInventoryItems is rebuilt only when
       // LoadInventoryItems runs again.
       item.myQuantity++;
       ItemGenerator.singletonInstance.UpdateItem(item);// update the quanity to the file
    }

    public void EquipItem(int itemToEquip) {

        for (int i = 0; i < myInventoryItems.Count; i++) {
            // The equipped flag matches by myId, while the lines below index items by position, so
            // each item's myId is expected to equal its index.
            if (myInventoryItems[i].myId != itemToEquip) {
                myInventoryItems[i].isEquiped = false;
            }
            else {
                myInventoryItems[i].isEquiped = true;
            }
        }
        selectedItemName = ItemGenerator.singletonInstance.items[itemToEquip].myName;

        //equip the item 
        PlayerController.singletonInstance.playerRight.GetComponent<PlayerInfo>().mySprite.sprite = GetSpriteFromTexture(ItemGenerator.singletonInstance.items[itemToEquip].myTexture2D);
        PlayerController.singletonInstance.playerLeft.GetComponent<PlayerInfo>().mySprite.sprite = GetSpriteFromTexture(ItemGenerator.singletonInstance.items[itemToEquip].myTexture2D);
        

        // Recreating the collider lets Unity fit a new polygon to the new sprite; a sprite that
        // had no collider gets none.
        AddColToPlayer(PlayerController.singletonInstance.playerRight.GetComponent<PlayerInfo>().mySprite.gameObject);
        AddColToPlayer(PlayerController.singletonInstance.playerLeft.GetComponent<PlayerInfo>().mySprite.gameObject);

        //make the sorting layer order 
        PlayerController.singletonInstance.playerRight.GetComponent<PlayerInfo>().mySprite.sortingOrder = 4;
        PlayerController.singletonInstance.playerLeft.GetComponent<PlayerInfo>().mySprite.sortingOrder = 4;

		PlayerPrefs.SetInt("ie", itemToEquip);//save the item as the last item equip upon strting the game

        // Items 0 and 1 raise both particle emitters to 0.17 local units; every other item uses
        // 0.04.
        if (itemToEquip == 0||itemToEquip==1) {
            PlayerController.singletonInstance. leftParticle.transform.localPosition = new Vector3(0f, 0.17f, 0f);
            PlayerController.singletonInstance.rightParticle.transform.localPosition = new Vector3(0f, 0.17f, 0f);
        }
        else {
            PlayerController.singletonInstance.leftParticle.transform.localPosition = new Vector3(0f, 0.04f, 0f);
            PlayerController.singletonInstance.rightParticle.transform.localPosition = new Vector3(0f, 0.04f, 0f);
        }


        print("successfully equipped");
    }

    public void AddColToPlayer(GameObject go) {
        if (go.GetComponent<PolygonCollider2D>()) {
            Destroy(go.GetComponent<PolygonCollider2D>());
            PolygonCollider2D newCollider = go.AddComponent<PolygonCollider2D>();
            newCollider.isTrigger = true;
        }
    }


    public Sprite GetSpriteFromTexture(Texture2D texture2D) {
        // Reuses the rect and pixels-per-unit of the right player's current sprite, so the texture
        // must cover that rect, and the new sprite keeps the same on-screen size with a centred
        // pivot.
        Rect sRect = PlayerController.singletonInstance.playerRight.GetComponent<PlayerInfo>().mySprite.sprite.rect;
        Vector2 pivot = new Vector2(0.5f, 0.5f );
        float sPx = PlayerController.singletonInstance.playerRight.GetComponent<PlayerInfo>().mySprite.sprite.pixelsPerUnit; 
        return Sprite.Create(texture2D, sRect, pivot, sPx);
    }

    public void AddMoney(float i)
    {
        // Each change is written straight to PlayerPrefs.
        money += i;
        PlayerPrefs.SetFloat(Property.prefMoney, money);
    }


    /// <summary>
    /// Money starts at the coins that AddMoney saved under "cv".
    /// </summary>
    public void LoadMoney()
    {
        money = PlayerPrefs.GetFloat(Property.prefMoney);
      
    }
}
