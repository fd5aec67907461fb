/*
 * When this trigger meets a Groud-tagged object, it plays a sound, shows a short-lived effect
 * chosen by that object's clone name and destroys the object.
 */
using UnityEngine;

public class skill6Test : MonoBehaviour {

    /// <summary>
    /// Effects for the b, c, bb and e clones, in that order; each copy is explicitly activated and
    /// removed after 2 s.
    /// </summary>
    public GameObject sad;
    public GameObject sad2;
    public GameObject sad3;
    public GameObject sad4;

    void OnTriggerEnter2D (Collider2D col)
    {
        if (col.tag == "Groud")
        {
            Debug.Log(blocks.isHit);
            if (col.gameObject.name == "b(Clone)")
            {
                skills.sounds.transform.GetChild(7).GetComponent<AudioSource>().Play();
                // The effect appears at this object's position but takes the struck object's
                // rotation.
                GameObject clone = Instantiate(sad, new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z), col.gameObject.transform.rotation);
                clone.SetActive(true);
                Destroy(clone,2);
            }
            if (col.gameObject.name == "c(Clone)")
            {
                skills.sounds.transform.GetChild(7).GetComponent<AudioSource>().Play();
                GameObject clone = Instantiate(sad2, new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z), col.gameObject.transform.rotation);
                clone.SetActive(true);
                Destroy(clone, 2);
            }
            if (col.gameObject.name == "bb(Clone)")
            {
                skills.sounds.transform.GetChild(7).GetComponent<AudioSource>().Play();
                GameObject clone = Instantiate(sad3, new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z), col.gameObject.transform.rotation);
                clone.SetActive(true);
                Destroy(clone, 2);
            }
            if (col.gameObject.name == "e(Clone)")
            {
                skills.sounds.transform.GetChild(7).GetComponent<AudioSource>().Play();
                GameObject clone = Instantiate(sad4, new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z), col.gameObject.transform.rotation);
                clone.SetActive(true);
                Destroy(clone, 2);
            }

            // This runs for every Groud object, so a clone whose name matches none of the four is
            // destroyed with no effect or sound.
            Destroy(col.gameObject);
        }
    }
}
