/*
 * Runs the store's paged item carousel. GenerateStoreInfo, called after ItemGenerator loads its
 * items, clones one button per item; Update derives the current page from the scroll offset each
 * frame, snaps to it on mouse release, and refreshes name, cost, money, image and the Buy/Use
 * label from ItemGenerator and Inventory. Buy spends money and adds the item through Inventory, or
 * equips one already owned. Pages are taken as 650 units plus the grid's horizontal spacing, and
 * buttons, imageDisplay and items share indices.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class StoreController : MonoBehaviour {
	public static StoreController _instance;
	public static StoreController singletonInstance{
		get{
			if(_instance==null){
				_instance=FindObjectOfType<StoreController>();

			}
			return _instance;
		}
	}

	#region fields
	public ScrollRect scrollRectController;
	public RectTransform myScrollRect;

	public Transform myScroll;
	public Transform buttonContainer;

	public List<GameObject>buttons;
	public Text textName;
	public Text textCost;
	public Text textMoney;
	public List<Image>imageDisplay;
	public int currentCar;
	public float relativeNumber;
	public List<int>carCosts;
	public GameObject buttonPrefab;
	public Text textBuyButton;
	public GameObject costObject;
	#endregion

	void Awake(){
	}
	public void GenerateStoreInfo(){
		// The prefab is deactivated so each clone starts inactive until its image and cost slot
		// are registered; localScale is reset after reparenting.
		buttonPrefab.SetActive(false);
		for(int i=0;i<ItemGenerator.singletonInstance.items.Count;i++){
			GameObject newButtonStore=Instantiate(buttonPrefab);
			newButtonStore.transform.SetParent(buttonContainer);
			buttons.Add(newButtonStore);
			imageDisplay.Add(newButtonStore.GetComponent<ButtonStoreInfo>().image);
			// carCosts gets one slot per item; SetCarCost fills only the first four.
			carCosts.Add(0);
			SetCarCost(carCosts.Count-1);
			newButtonStore.transform.localScale=Vector3.one;
			newButtonStore.SetActive(true);
		}
	}
	public void SnapToItem(){
		scrollRectController.velocity=Vector3.zero;
		float spacing=myScrollRect.GetComponent<GridLayoutGroup>().spacing.x;
		// Page index comes from the PlayerPrefs key "ie", 0 if absent; page 2 with spacing 50
		// gives x = -1400.
		int i=PlayerPrefs.GetInt("ie");
		myScrollRect.anchoredPosition=new Vector2(-(i*(650+spacing)),0);
	}
	void Update () {
		// E.g. x = -1400 with previous page 2: 1400/650 ≈ 2.154, minus 2/26 ≈ 0.077, gives about
		// 2.08, which rounds to page 2.
		relativeNumber=-(myScrollRect.anchoredPosition.x/650);
		relativeNumber-=1f/26f*currentCar;
		currentCar=Mathf.RoundToInt(relativeNumber);
		// Outside the page range (overscroll, or before buttons exist) the frame is skipped,
		// keeping the indexing into items, imageDisplay and buttons in range.
		if(currentCar<0||currentCar>=buttons.Count)return;
		// Releasing the pointer zeroes inertia and snaps to the rounded page.
		if(Input.GetMouseButtonUp(0)){
			scrollRectController.velocity=Vector3.zero;
			float spacing=myScrollRect.GetComponent<GridLayoutGroup>().spacing.x;
			myScrollRect.anchoredPosition=new Vector2(-(currentCar*(650+spacing)),0);
		}
		textName.text=ItemGenerator.singletonInstance.items[currentCar].myName;
		textCost.text=ItemGenerator.singletonInstance.items[currentCar].myCost.ToString();
		textMoney.text=Inventory.singletonInstance.money.ToString();
		// Makes the page's sprite only while the image does not show the item texture yet.
		if(imageDisplay[currentCar].sprite==null||imageDisplay[currentCar].sprite.texture!=ItemGenerator.singletonInstance.items[currentCar].myTexture2D)
			imageDisplay[currentCar].sprite=Sprite.Create(ItemGenerator.singletonInstance.items[currentCar].myTexture2D,
				new Rect(0,0,ItemGenerator.singletonInstance.items[currentCar].myTexture2D.width,
					ItemGenerator.singletonInstance.items[currentCar].myTexture2D.height),Vector2.zero);

		// Owned items hide the cost and offer Use; others show the cost and Buy.
		if(ItemGenerator.singletonInstance.items[currentCar].myQuantity>=1){
			textCost.enabled=false;
			costObject.SetActive(false);
			textCost.text="Purchased";
			textBuyButton.text="Use";
		}
		else{
			costObject.SetActive(true);
			textCost.enabled=true;
			textBuyButton.text="Buy";
		}
	}
	/// <summary>
	/// i is a page offset; forward moves from the last page and back moves from the first are
	/// ignored.
	/// </summary>
	public void PrevOrNext(int i){
		if(i>0&&currentCar==buttons.Count-1)return;
		if(i<0&&currentCar==0)return;
		scrollRectController.velocity=Vector3.zero;
		float spacing=myScrollRect.GetComponent<GridLayoutGroup>().spacing.x;
		myScrollRect.anchoredPosition=new Vector2(-((currentCar+i)*(650+spacing)),0);
	}

	public void Buy(){
		// If affordable and already at the stack limit it only equips; below the limit it pays,
		// adds the item, reloads inventory and equips. If unaffordable, an owned item is still
		// equipped; otherwise a "Not Enough" notification shows.
		if(Inventory.singletonInstance.money>=ItemGenerator.singletonInstance.items[currentCar].myCost){
			if(ItemGenerator.singletonInstance.items[currentCar].myStackLimit<=
				ItemGenerator.singletonInstance.items[currentCar].myQuantity){
				Inventory.singletonInstance.EquipItem(currentCar);
			}
			if(ItemGenerator.singletonInstance.items[currentCar].myStackLimit>
				ItemGenerator.singletonInstance.items[currentCar].myQuantity){
				ItemPurchasedSuccessfully(ItemGenerator.singletonInstance.items[currentCar]);
				Inventory.singletonInstance.LoadInventoryItems();
				Inventory.singletonInstance.EquipItem(currentCar);
			}
		}
		else if(ItemGenerator.singletonInstance.items[currentCar].myQuantity>=1)
			Inventory.singletonInstance.EquipItem(currentCar);
		else{
			NotificationController.singletonInstance.SetNotification("Not Enough");
		}
	}

	public void ItemPurchasedSuccessfully(ItemInfo item){
		// The cost is deducted by adding its negative.
		Inventory.singletonInstance.AddMoney(-item.myCost);
		Inventory.singletonInstance.AddItem(item);
	}
	/// <summary>
	/// Fixed prices for indices 0–3; other slots keep the 0 set in GenerateStoreInfo.
	/// </summary>
	public void SetCarCost(int i){
		switch(i){
		case 0:carCosts[i]=100;break;
		case 1:carCosts[i]=500;break;
		case 2:carCosts[i]=1500;break;
		case 3:carCosts[i]=5000;break;
			
		}
	}
}
