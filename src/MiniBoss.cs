/*
 * Starts a mini-boss fight when the player enters this trigger. It switches the audio and raises
 * the static testMiniBosses flag for miniBosses to consume. It then spawns one of two boss prefabs
 * parented to the camera and removes itself.
 */
using UnityEngine;

public class MiniBoss : MonoBehaviour
{
    GameObject delete;
    GameObject clone;

    int randBoss;
    public static bool testMiniBosses;

    public GameObject[] bosses = new GameObject[2]; 

    void Start()
    {
        // Integer Random.Range excludes the upper bound, so this is 0 or 1, one index for each
        // bosses slot.
        randBoss = Random.Range(0, 2);
    }

    void Update()
    {
        
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Player")
        {
            skills.sounds.transform.GetChild(0).GetComponent<AudioSource> ().Stop ();
            skills.sounds.transform.GetChild(11).GetComponent<AudioSource> ().Play ();
            testMiniBosses = true;
            Destroy(gameObject, 1.1f);

            clone = Instantiate(bosses[randBoss], new Vector3(-0.7f,Camera.main.transform.position.y, 10f), bosses[randBoss].transform.rotation);
            clone.transform.SetParent(Camera.main.transform);
            clone.SetActive(true);

            bosses[randBoss].GetComponent<Animator>().enabled = true;
            bosses[randBoss].GetComponent<Animator>().Play("miniBosses0");
            // Turning the collider off stops a second entry from spawning another boss during the
            // 1.1 s before this object is destroyed.
            this.gameObject.GetComponent<BoxCollider2D>().enabled = false;
        }
    }

    void deleteObj()
    {
        delete = GameObject.FindGameObjectWithTag("Blocks");
        delete.GetComponent<Animator>().enabled = false;
        Destroy(delete,0.1f);
    }

}
