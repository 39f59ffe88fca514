/*
 * Pulses an Image's alpha between about 0.6 and 1 for as long as a linked replenish UI object
 * stays active. Each time the component is enabled it starts a coroutine that moves alpha by value
 * every speed seconds and reverses direction at either bound.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class AlphaThrob : MonoBehaviour {

    public float speed;
    public float value;
    public Image img;
    public GameObject replenishUI;
	// Use this for initialization
	void Start () {

    }
    void OnEnable ()
    {
        if(img == null)
        {
            img = GetComponent<Image>();
        }
        StartCoroutine(startThrob());
    }

    IEnumerator startThrob()
    {
        bool goingDown = true;
        // The condition is checked before each step, so if replenishUI is already inactive on
        // enable, the coroutine ends at once without touching alpha.
        while(replenishUI.activeSelf)
        {
            if (goingDown)
            {
                // RGB is forced to white on every step, so any tint set elsewhere on img is
                // overwritten while the throb runs.
                img.color = new Color(1,1,1, img.color.a - value);
                if(img.color.a <= 0.6f)
                {
                    goingDown = false;
                }
            }
            else
            {
                img.color = new Color(1,1,1, img.color.a + value);
                if (img.color.a >= 1f)
                {
                    goingDown = true;
                }
            }

            yield return new WaitForSeconds(speed);
        }
    }
}
