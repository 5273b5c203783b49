/*
 * Holds the Image reference for a store button, assigned in the Inspector.
 */
using UnityEngine;
using UnityEngine.UI;


public class ButtonStoreInfo : MonoBehaviour {

    public Image image;
}
