/*
 * Resizes the hit box's height to the parent's y scale plus 0.8, detaching first so the parent's
 * scale cannot distort it.
 */
using UnityEngine;

public class EnemyHitBox : MonoBehaviour
{

    public Transform parent;

    void OnEnable()
    {
        //the scale changing messes with the positioning
        this.transform.SetParent(null);

        this.transform.localScale = new Vector3(this.transform.localScale.x,parent.localScale.y + 0.8f,this.transform.localScale.z);
        
        this.transform.SetParent(parent);

    }
}
