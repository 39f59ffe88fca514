using UnityEngine;

public class DestroyAfterTimer : MonoBehaviour
{
    private float creationTime;
    public float lifeTime = 1f;

    // Use this for initialization
    void Start () {
        // Timed against level load time, so the countdown restarts if the scene reloads.
        creationTime = Time.timeSinceLevelLoad;
    }
    
    // Update is called once per frame
    void Update () {
        if (Time.timeSinceLevelLoad >= creationTime + lifeTime)
            Destroy(gameObject);
    }
}
