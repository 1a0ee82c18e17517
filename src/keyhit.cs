/*
 * Key pickup. When the player touches a key, the door is destroyed if this is the only
 * "key"-tagged object left, and the key removes itself shortly after.
 */
using UnityEngine;

public class keyhit : MonoBehaviour
{

    public GameObject door;
    public GameObject[] key;

    void Start()
    {
        door = GameObject.FindGameObjectWithTag("door");
    }
    void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "player")
        {
            Debug.Log("hit key");
            key = GameObject.FindGameObjectsWithTag("key");
            // The count includes this key, because its destruction is delayed by 0.05 seconds.
            if (key.Length == 1)
            {
                Destroy(door.gameObject);
            }
            Destroy(gameObject, 0.05f);
        }
    }
}
