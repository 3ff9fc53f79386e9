/*
 * Moves a sprite along a quadratic Bezier curve from StartingPosition to DestObj's current
 * position, with randP2 as control point. timer grows by speed per second; the sprite is shown
 * once timer is positive, and at 1 DestObj is activated and this object destroyed.
 */
using UnityEngine;
using DG.Tweening;

public class FichaAnim : MonoBehaviour {

    public Vector3 Destination;
    public Vector3 StartingPosition;
    public GameObject DestObj;
    public float timer;
    public Vector3 randP2 = new Vector3(-10, -10, -10);
    public float speed = 1;

    //  (1-t)[(1-t)p0 + tp1] + t[(1-t)p1 + tp2]
	// Use this for initialization
	void Start () {

        // (-10,-10,-10) means unset, so a random control point with y of 1 is picked.
        if (randP2 == new Vector3(-10, -10, -10))
        {
            randP2 = new Vector3(Random.Range(-1f, 1f), 1, -Random.Range(-1f, 1f));
        }
    }
	
	// Update is called once per frame
	void Update () {
        timer += (Time.deltaTime * speed);

        if (DestObj == null)
        {

            Destroy(this.gameObject);

        }
        else
        {
            if (timer > 0)
            {
                if (!GetComponent<SpriteRenderer>().enabled)
                {
                    GetComponent<SpriteRenderer>().enabled = true;

                }

                // At timer 0.5 this gives 0.25 start + 0.5 randP2 + 0.25 destination.
                transform.position = (1 - timer) * ((1 - timer) * StartingPosition + timer * randP2) + timer * ((1 - timer) * randP2 + DestObj.transform.position * timer);
            }
            if (timer >= 1)
            {
                DestObj.SetActive(true);
                Destroy(this.gameObject);
            }

        }
    }
}
