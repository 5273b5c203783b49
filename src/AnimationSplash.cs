using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One-shot splash: children fly out, fade from the copied colour to transparent, then the object
/// hides itself.
/// </summary>
public class AnimationSplash : MonoBehaviour {
    public SpriteRenderer spriteColorToCopy;
    public List<SpriteRenderer> sprites;
    public float mover;

    public Color startColor;
    public Color endColor;

    public Vector3 startPos;//my start position

    private float power = 2f;

    void Awake() {
        startPos = transform.localPosition;
        // Parked 100 units right until first enabled; Update restores startPos when the fade ends.
        transform.localPosition += new Vector3(100f, 0f, 0f);//to not see it in my inital position
    }

    void OnEnable() {
        mover = 0;
        sprites.Clear(); // refresh so it does not keep on spawning instance but rather rest them;
        foreach (Transform t in transform) {
            sprites.Add(t.GetComponent<SpriteRenderer>());

            t.localPosition = Vector3.zero;
            t.localEulerAngles += new Vector3(0f, 0f, Random.Range(-30, 30));

            t.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            // Horizontal speed lies in -2..2 and vertical in 0..-4, so pieces only fall or stay
            // level.
            t.GetComponent<Rigidbody2D>().velocity = new Vector2(Random.Range(-power, power), Random.Range(0f, -power * 2));


            t.gameObject.SetActive(true);
            t.GetComponent<SpriteRenderer>().color = new Color(spriteColorToCopy.color.r, spriteColorToCopy.color.g, spriteColorToCopy.color.b,1f);
            // Every child gets the same colour, so the shared start and end colours written last
            // apply to all.
            startColor = t.GetComponent<SpriteRenderer>().color;
            endColor = new Color(startColor.r, startColor.g, startColor.b, 0);


        }
    }

    // Update is called once per frame
    void Update() {
        // Rate 3 per second gives a full fade in about 0.33 s, after which the object disables
        // itself.
        mover += Time.deltaTime*3f;

        foreach (SpriteRenderer sprite in sprites) {
            sprite.color = Color.Lerp(startColor, endColor, mover);
        }

        if (mover >= 1f) {
            transform.localPosition = startPos;//put me back again
            gameObject.SetActive(false);
        }
    }
}
