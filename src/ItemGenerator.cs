/*
 * Builds the runtime item list from ItemInfo assets under Resources/Database/Items, restores each
 * item's saved quantity and level from PlayerPrefs, and writes them back through UpdateItem.
 * Loading runs in Awake and ends by asking StoreController to build its buttons, so the store's
 * button list depends on this list being filled first.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

public class ItemGenerator : MonoBehaviour {
	public static ItemGenerator _instance;
	public static ItemGenerator singletonInstance{
		get{
			if(_instance==null)
				_instance=FindObjectOfType<ItemGenerator>();
			return _instance;
		}
	}
	#region fields
	string strSeperator="*";
	public List<ItemInfo> items;
	#endregion
	void Awake(){
		LoadItemInfos();
	}
	void LoadItemInfos(){
		ItemInfo[] itemsInfos=Array.ConvertAll(Resources.LoadAll("Database/Items/",typeof(ItemInfo)),
			o=>(ItemInfo)o);
		for(int i=0;i<itemsInfos.Length;i++){
			// Each asset is copied field by field into a new instance, so runtime quantity and
			// level changes land on the copy.
			ItemInfo newItem=ScriptableObject.CreateInstance<ItemInfo>();
			newItem.myId=itemsInfos[i].myId;
			newItem.name=itemsInfos[i].myName;
			newItem.myName=itemsInfos[i].myName;
			newItem.myTexture2D=itemsInfos[i].myTexture2D;
			newItem.myCost=itemsInfos[i].myCost;

			items.Add(newItem);
			if(PlayerPrefs.HasKey(Property.prefItems+newItem.myId.ToString())){
				// The saved value is quantity and level joined by the separator, as UpdateItem
				// writes it: "2*1" gives quantity 2 and level 1; int.Parse and vals[1] rely on
				// that shape.
				string[] vals=PlayerPrefs.GetString(Property.prefItems+newItem.myId.ToString()).Split(strSeperator.ToCharArray());
				newItem.myQuantity=int.Parse(vals[0]);
				newItem.myLevel=int.Parse(vals[1]);
			}
		}
		// Sorting by myId makes list index follow id order, which StoreController uses as its page
		// index.
		items=items.OrderBy(go=>go.myId).ToList();
		StoreController.singletonInstance.GenerateStoreInfo();

	}
	public void UpdateItem(ItemInfo item){
		string key=string.Empty;
		string value=string.Empty;
		value+=item.myQuantity.ToString();
		value+=strSeperator;
		value+=item.myLevel.ToString();

		key=Property.prefItems+item.myId;
		PlayerPrefs.SetString(key,value);
	}
}
