/*
 * Reports projectile contacts to the boss and block scripts through static flags. The clone name
 * picks the receiver: end goes to EndBoss, svin to SvinBoss, mb1 or mb2 to miniBosses, and any
 * other name to blocks. The projectile is stored in cloneSn, or in cloneSn2 for mini-boss shots,
 * where the receiver reads it. Player contacts also record nameShoot.
 */
using UnityEngine;

public class shootObj : MonoBehaviour
{
    public static GameObject cloneSn;
    public static GameObject cloneSn2;
    public static string nameShoot;

    void Start()
    {
       
    }

    void Update()
    {
        
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if(col.tag == "Player" && name == "end(Clone)")
        {
            skills.sounds.transform.GetChild(6).GetComponent<AudioSource>().Play();
            cloneSn = this.gameObject;
            EndBoss.isHitPlayer = true;
            nameShoot = cloneSn.name;
        }
        else if (col.tag == "Player" && name == "svin(Clone)")
        {
            skills.sounds.transform.GetChild(7).GetComponent<AudioSource>().Play();
            cloneSn = this.gameObject;
            SvinBoss.isHitPlayer = true;
            nameShoot = cloneSn.name;
        }
        else if (col.tag == "Player" && (name == "mb1(Clone)" || name == "mb2(Clone)"))
        {
            skills.sounds.transform.GetChild(7).GetComponent<AudioSource>().Play();
            cloneSn2 = this.gameObject;
            Debug.Log(cloneSn2.name);
            miniBosses.isHitPlayer = true;
            nameShoot = cloneSn2.name;
        }
        else if (col.tag == "Player" && name != "mb1(Clone)" && name != "mb2(Clone)")
        {
            skills.sounds.transform.GetChild(7).GetComponent<AudioSource>().Play();
            cloneSn = this.gameObject;
            Debug.Log(cloneSn.name);

            blocks.isHitPlayer = true;
            nameShoot = cloneSn.name;
        }

        if (col.tag == "Swipe" && name == "end(Clone)")
        {
            skills.sounds.transform.GetChild(6).GetComponent<AudioSource>().Play();
            cloneSn = this.gameObject;
            EndBoss.isHit = true;
        }
        if (col.tag == "Swipe" && name == "svin(Clone)")
        {
            skills.sounds.transform.GetChild(7).GetComponent<AudioSource>().Play();
            cloneSn = this.gameObject;
            SvinBoss.isHit = true;
        }
        if (col.tag == "Swipe")
        {
            if (name == "mb1(Clone)" || name == "mb2(Clone)")
            {
                skills.sounds.transform.GetChild(7).GetComponent<AudioSource>().Play();
                cloneSn2 = this.gameObject;
                miniBosses.isHit = true;
            }
        }
        // This test also matches end and svin clones, so a swipe on those also sets blocks.isHit
        // and plays a second sound alongside the boss-specific branch.
        if (col.tag == "Swipe" && name != "mb1(Clone)" && name != "mb2(Clone)")
        {
            skills.sounds.transform.GetChild(7).GetComponent<AudioSource>().Play();
            cloneSn = this.gameObject;
            blocks.isHit = true;
        }
    }
}
