/*
 * Provides game-feel effects: a directional light that fades back and forth between two colors, a
 * horizontal shake of a transform, a gradual change of the game's left and right pace values, and
 * switching between a 2D and a 3D camera. The effects run as coroutines or from Update and read or
 * write static GameSettings values shared with the rest of the game. isShaking makes sure only one
 * shake runs at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class JuiceEffects : MonoBehaviour
{
    public static JuiceEffects _instance;

    public Transform cam;
    public bool isShaking;
    public Transform cam2D;
    public Transform cam3D;

    public Light directionalLight;

    public Color colorA;
    public Color colorB;
    /// <summary>
    /// Fade progress from colorA to colorB, from 0 to 1.
    /// </summary>
    public float mover = 0;



    void Update()
    {
    	if(GameSettings.hasLightFlashes)
    	{
        CrazyLight();
        }
    }

    /// <summary>
    /// At two units per second each fade takes half a second; at 1 the two colors are swapped and
    /// progress resets, so the next fade starts from the color just reached.
    /// </summary>
    public void CrazyLight() 
    {
        mover += Time.deltaTime * 2.0f;
        directionalLight.color = Color.Lerp(colorA, colorB, mover);
        if (mover >= 1) 
        {
            Color tempColor = colorA;
            colorA = colorB;
            colorB = tempColor;
            mover = 0;
        }
    }

    public void Use3DCam()
    {
        cam2D.gameObject.SetActive(false);
        cam3D.gameObject.SetActive(true);
        cam = cam3D;
        MenuScript.singletonInstance.ToggleOption();
    }
    public void Use2DCam()
    {
        cam2D.gameObject.SetActive(true);
        cam3D.gameObject.SetActive(false);
        cam = cam2D;
        MenuScript.singletonInstance.ToggleOption();
    }
    /// <summary>
    /// The flag is set after StartCoroutine and cleared only when Shake finishes, so calls made
    /// during a shake are ignored.
    /// </summary>
    public void ShakeObject(Transform myObject)
    {
        if(!isShaking)
            StartCoroutine(Shake(myObject));

        isShaking = true;
    }
    
	public void LerpGameSpeed(float finalSpeed, bool isRight)
	{
		StartCoroutine(LerpSpeed(finalSpeed, isRight));
	}

	/// <summary>
	/// Moves the pace modifiers from their values at the start toward finalSpeed in steps of 0.05,
	/// about twenty waits in all, with the last step clamped to exactly 1.
	/// </summary>
	IEnumerator LerpSpeed(float finalSpeed, bool isRight)
	{

		bool loop = true;
		float lerpMover = 0;

		// The start values are captured once so every step interpolates from the same origin
		// instead of compounding.
		float currentSpeedLeft = GameSettings.inGameSpeedModLeft;
		float currentSpeedRight = GameSettings.inGameSpeedMod;
		while(loop)
		{
			yield return new WaitForSeconds(0.005f);
	     	lerpMover+= 0.05f;
	        if(lerpMover>=1f)
	        {
	        	lerpMover = 1f;

	        	// The left pace changes unless this is a right-side change while double pace is
	        	// on; so without double pace a right-side call moves both paces, and a left-side
	        	// call moves only the left.
	        	if(isRight == false || GameSettings.hasDoublePace == false)
		        	GameSettings.inGameSpeedModLeft = Mathf.Lerp(currentSpeedLeft,finalSpeed,lerpMover);
		        
			    if(isRight == true)
		      	 	GameSettings.inGameSpeedMod = Mathf.Lerp(currentSpeedRight,finalSpeed,lerpMover);
	          	
	          	loop = false;
	        }
	        else
	        {
	        	if(isRight == false || GameSettings.hasDoublePace == false)
		        	GameSettings.inGameSpeedModLeft = Mathf.Lerp(currentSpeedLeft,finalSpeed,lerpMover);
		        
			    if(isRight == true)
		      	 	GameSettings.inGameSpeedMod = Mathf.Lerp(currentSpeedRight,finalSpeed,lerpMover);
        	}
	    }
	}

    /// <summary>
    /// Runs three passes, each moving the object right by 0.05, back to center, left by 0.05 and
    /// back to center, touching only x.
    /// </summary>
    IEnumerator Shake(Transform myObject) 
    {

        int i = 0;
        while (i < 3)
        {
            // The center is re-read at the start of each pass.
            Vector3 centerPos = myObject.position; //0

            Vector3 farRightPos = myObject.position + new Vector3(0.05f,0,0); //1
            Vector3 farLeftPos = myObject.position - new Vector3(0.05f, 0, 0);//2

            Vector3 lerpFrom = centerPos;//0
            Vector3 lerpToPos = farRightPos;//1

            int count = 0;

            bool loop = true;
            float lerpShake = 0;
            while (loop)
            {
            yield return new WaitForSeconds(0.005f);
                // Steps of 0.4 go 0.4, 0.8, 1.2, so each leg takes three waits and its third one
                // lands on the leg's end point.
                lerpShake += 0.4f;

                // Copying the current y into both ends leaves any vertical movement made elsewhere
                // untouched during the shake.
                lerpToPos.y = myObject.position.y;
                lerpFrom.y = myObject.position.y;

                if (lerpShake >= 1.0f)
                {
                    count++;

                    if (count == 1)
                    {
                        lerpFrom = lerpToPos;
                        lerpToPos = centerPos;
                        lerpShake = 0;

                    }
                    if (count == 2)
                    {
                        lerpFrom = lerpToPos;
                        lerpToPos = farLeftPos;
                        lerpShake = 0;

                    }
                    if (count == 3)
                    {
                        lerpFrom = lerpToPos;
                        lerpToPos = centerPos;
                        lerpShake = 0;

                    }
                    // After the fourth leg nothing else is interpolated and the loop ends.
                    if (count == 4)
                    {
                        lerpShake = 0;
                        loop = false;
                    }
                    lerpShake = 0;

                    if (loop)
                        myObject.transform.position = Vector3.Lerp(lerpFrom, lerpToPos, lerpShake);
                }

                

                if (loop)
                    myObject.transform.position = Vector3.Lerp(lerpFrom, lerpToPos, lerpShake);
            }
			// Snaps x back to this pass's center while keeping the current y and z.
			myObject.transform.position = new Vector3(centerPos.x,myObject.transform.position.y,myObject.transform.position.z);
            
            i++;
        }
        isShaking = false;
    }

    /// <summary>
    /// Only an instance found through this lookup is marked DontDestroyOnLoad; one stored by Awake
    /// is not.
    /// </summary>
    public static JuiceEffects singletonInstance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<JuiceEffects>();
                if (_instance != null)
                {
                    DontDestroyOnLoad(_instance.gameObject);
                }
            }
            return _instance;
        }
    }

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }
}
