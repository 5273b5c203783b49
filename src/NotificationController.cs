/*
 * Shows a message by writing it to a Text and activating the notification object. The getter
 * searches the scene with FindObjectOfType on every access, overwriting what Awake stored.
 */
using UnityEngine;
using UnityEngine.UI;

public class NotificationController : MonoBehaviour {
	public static NotificationController _instance;
	public static NotificationController singletonInstance{
		get{
			_instance=FindObjectOfType<NotificationController>();
			return _instance;
		}
	}
	#region fields
	public Text textNotification;
	public GameObject gameObjectNotification;
	#endregion
	void Awake(){
		if(_instance==null)
			_instance=this;
	}
	public void SetNotification(string s){
		textNotification.text=s;
		gameObjectNotification.SetActive(true);
	}

}
