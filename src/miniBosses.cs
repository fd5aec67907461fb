/*
 * Runs a mini-boss. It fires projectiles at the player on a timer and counts swipe hits against a
 * 50-hit pool shown as a shrinking bar. shootObj reports projectile contacts through the static
 * isHit and isHitPlayer flags and shootObj.cloneSn2. Update consumes those flags once per frame,
 * spawns effects at the reported projectile and, for player hits, steps down playerAll.hp. On
 * defeat it pays money and score, hides itself and schedules finish, which restores the b1/b2 UI
 * unless SvinBoss is still active.
 */
using UnityEngine;
using UnityEngine.UI;
using DragonBones;

public class miniBosses : MonoBehaviour {

    UnityArmatureComponent playerHP;
    GameObject player;
    GameObject aim;
    GameObject moneyAnim;

    Rigidbody2D projectile;
    Rigidbody2D bullet1;

    public static bool isHit;

    public static bool isBoss;
    public static bool isHitPlayer = false;

    int udarR;

    float bulletImpulse = 5.5f;
    int testUdar;

    public GameObject udar2;
    public GameObject udar3;
    public GameObject udar4;

    public GameObject udarR2;
    public GameObject udarR1;

    public GameObject udar;

    public GameObject Hpbar;
    public GameObject Hpbarbg;

    public GameObject b1;
    public GameObject b2;

    public GameObject[] boom = new GameObject[3]; 

    /// <summary>
    /// Hits taken so far; it drives both the health bar width and the defeat check at 50.
    /// </summary>
    float UDAR;

    void Start()
    {
        isBoss = true;
        // Children 16 and 17 must be the aiming transform and a projectile template with a
        // Rigidbody2D, because Shoot uses both.
        aim = gameObject.transform.GetChild(16).gameObject;
        projectile = gameObject.transform.GetChild(17).gameObject.GetComponent<Rigidbody2D>();
        player = GameObject.FindGameObjectWithTag("Player");
        // The first shot comes after 2.5 s, then one every 2.5 s while this component runs.
        InvokeRepeating("Shoot", 2.5f, 2.5f);
        Hpbar.SetActive(true);
       // b1 is locked and b2 shown for the duration of the fight; finish reverses this.
       b1.GetComponent<Button>().interactable = false;
        b2.SetActive(true);

        moneyAnim = GameObject.Find("anim_cr100");
    }

    void Shoot()
    {
        // Each projectile starts one unit along aim's forward axis with a random z rotation.
        // bullet1 holds only the latest one, which Update destroys on a hit.
        bullet1 = Instantiate(projectile, aim.transform.position + aim.transform.forward, Quaternion.Euler(aim.transform.rotation.x, aim.transform.rotation.y, Random.Range(0f, 360f)));
        bullet1.AddForce(aim.transform.forward * bulletImpulse, ForceMode2D.Impulse);
        Debug.Log("MINI");
        Destroy(bullet1.gameObject, 2);
    }

    void Update()
    {
        // The width goes from 10 down to 0 as hits add up; for example, UDAR = 20 gives (50 - 20)
        // / 50 * 10 = 6.
        Hpbar.GetComponent<SpriteRenderer>().size = new Vector2((50 - UDAR) / 50 * 10, Hpbar.GetComponent<SpriteRenderer>().size.y);
        Hpbar.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + 1.3f, gameObject.transform.position.z);
        aim.transform.LookAt(player.GetComponent<UnityEngine.Transform>());
        // Handshake with MiniBoss: the flag it sets on trigger entry is cleared here, so anim is
        // scheduled once, one second later.
        if (MiniBoss.testMiniBosses == true)
        {
            Invoke("anim", 1);
            MiniBoss.testMiniBosses = false;
        }

        // While skills.three is on, this boss animates at 40% speed.
        if (skills.three == true)
        {
            gameObject.GetComponent<Animator>().speed = 0.4f;
        }
        else if (skills.three == false)
        {
            gameObject.GetComponent<Animator>().speed = 1f;
        }
        

        // shootObj sets isHit when a swipe meets an mb1 or mb2 projectile. The effects spawn at
        // that projectile, which is then destroyed along with bullet1.
        if (isHit == true)
        {
            // The copies of children 18 and 19 keep their own z but take the projectile's x, y and
            // rotation; the two children of the child-18 copy are also moved onto the projectile.
            GameObject clone = Instantiate(gameObject.transform.GetChild(18).gameObject, new Vector3(shootObj.cloneSn2.transform.position.x, shootObj.cloneSn2.transform.position.y, gameObject.transform.GetChild(18).gameObject.transform.position.z), shootObj.cloneSn2.transform.rotation);
            clone.transform.GetChild(0).gameObject.transform.position = shootObj.cloneSn2.transform.position;
            clone.transform.GetChild(1).gameObject.transform.position = shootObj.cloneSn2.transform.position;

            GameObject clone2 = Instantiate(gameObject.transform.GetChild(19).gameObject, new Vector3(shootObj.cloneSn2.transform.position.x, shootObj.cloneSn2.transform.position.y, gameObject.transform.GetChild(19).gameObject.transform.position.z), shootObj.cloneSn2.transform.rotation);
            if (clone)
            {
                Destroy(clone, 3.3f);
                Destroy(clone2, 0.4f);
            }

            // Clearing the flag makes each reported hit produce its effects only once.
            isHit = false;
            Destroy(bullet1.gameObject);
            Destroy(shootObj.cloneSn2);
        }

        if (isHitPlayer == true)
        {
            GameObject clone = Instantiate(gameObject.transform.GetChild(18).gameObject, new Vector3(shootObj.cloneSn2.transform.position.x, shootObj.cloneSn2.transform.position.y, gameObject.transform.GetChild(18).gameObject.transform.position.z), shootObj.cloneSn2.transform.rotation);
            clone.transform.GetChild(0).gameObject.transform.position = shootObj.cloneSn2.transform.position;
            clone.transform.GetChild(1).gameObject.transform.position = shootObj.cloneSn2.transform.position;

            GameObject clone2 = Instantiate(gameObject.transform.GetChild(19).gameObject, new Vector3(shootObj.cloneSn2.transform.position.x, shootObj.cloneSn2.transform.position.y, gameObject.transform.GetChild(19).gameObject.transform.position.z), shootObj.cloneSn2.transform.rotation);
            if (clone)
            {
                Destroy(clone, 3.3f);
                Destroy(clone2, 0.4f);
            }

            // When skills.five is set, the hit costs no health.
            if (skills.five == false)
            {
                playerHP = player.transform.GetChild(5).gameObject.GetComponent<UnityArmatureComponent>();
                // hp 3 plays 1hp, hp 2 plays 2hp, and hp 1 plays 3hp and schedules death a second
                // later. The decrement below then leaves 2, 1 or 0.
                if (playerAll.hp == 3)
                {
                    playerHP.animation.Play("1hp", 1);
                }
                else if (playerAll.hp == 2)
                {
                    playerHP.animation.Play("2hp", 1);
                }
                else if (playerAll.hp == 1)
                {
                    playerHP.animation.Play("3hp", 1);
                    Invoke("death", 1);
                }
                playerAll.hp--;
            }

            isHitPlayer = false;
            Destroy(bullet1.gameObject);
            Destroy(shootObj.cloneSn2);
        }
    }

    void moneyGive()
    {
        // Adds 100 to the stored money total; a missing key reads as 0.
        PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") + 100);
        GameObject clone = Instantiate( moneyAnim, new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z), gameObject.transform.rotation);
        clone.GetComponent<UnityArmatureComponent>().animation.Play("animtion0", 1);
        Destroy(clone,0.5f);
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Swipe")
        {
            // The swipe sound is skipped while it is already playing or when the sound preference
            // is nonzero; its pitch varies between 0.8 and 1.4.
            if (!blocks.swipe.isPlaying && PlayerPrefs.GetInt("sound") == 0)
            {
                blocks.swipe.pitch = Random.Range(0.8f, 1.4f);
                blocks.swipe.Play();
            }

            UDAR++;
            if (skills.one == true)
            {
                GameObject clone = Instantiate(udarR1, col.transform.position, Random.rotation);
                Destroy(clone , 1.1f);
                // With skills.one each swipe counts twice, so 25 swipes reach 50 instead of 50
                // swipes.
                UDAR++;
            }
            else if (skills.one == false)
            {
                GameObject clone = Instantiate(udar, col.transform.position, Random.rotation);
                Destroy(clone, 1.1f);
            }
            
            // Defeat: plays a sound, adds 20 score, spawns one of the three boom prefabs, resets
            // and hides the bar, pays out, deactivates this object and schedules finish.
            if (UDAR >= 50f)
            {
                skills.sounds.transform.GetChild(6).GetComponent<AudioSource>().Play();
                PlayerPrefs.SetInt("score",PlayerPrefs.GetInt("score")+20);
                GameObject clone = Instantiate(boom[Random.Range(0, 3)], gameObject.transform.position, gameObject.transform.rotation);
                clone.SetActive(true);
                Destroy(clone, 0.5f);
                Hpbar.GetComponent<SpriteRenderer>().size = new Vector2(10, Hpbar.GetComponent<SpriteRenderer>().size.y);
                Hpbar.SetActive(false);
                moneyGive();
                gameObject.SetActive(false); 
                Invoke("finish", 1);
            }

            testUdar++;
            // Without skills.one, every third swipe shows one of udar2, udar3 or udar4 for 0.3 s,
            // since Range(1, 4) yields 1 to 3. With skills.one, every swipe shows udarR2 and the
            // counter is not reset.
            if(testUdar >= 3 && skills.one == false)
            {
                testUdar = 0;
                udarR = Random.Range(1, 4);
                if (udarR == 1)
                {
                    GameObject clone = Instantiate(udar2, col.transform.position, Quaternion.Euler(col.transform.rotation.x, col.transform.rotation.y, Random.Range(0f, 360f)));
                    Destroy(clone, 0.3f);
                }
                if (udarR == 2)
                {
                    GameObject clone = Instantiate(udar3, col.transform.position, Quaternion.Euler(col.transform.rotation.x, col.transform.rotation.y, Random.Range(0f, 360f)));
                    Destroy(clone, 0.3f);
                }
                if (udarR == 3)
                {
                    GameObject clone = Instantiate(udar4, col.transform.position, Quaternion.Euler(col.transform.rotation.x, col.transform.rotation.y, Random.Range(0f, 360f)));
                    Destroy(clone, 0.3f);
                }
            }
            else if (skills.one == true)
            {
                GameObject clone = Instantiate(udarR2, col.transform.position, Quaternion.Euler(col.transform.rotation.x, col.transform.rotation.y, Random.Range(0f, 360f)));
                Destroy(clone, 0.3f);
            }
        }
    }

    /// <summary>
    /// Raises testLevel1.test one second after the player's last hit point is lost.
    /// </summary>
    void death()
    {
        testLevel1.test = true;
    }

    void anim()
    {
        gameObject.transform.GetChild(0).gameObject.GetComponent<Animator>().Play("miniBosses");
    }

    void finish()
    {
        isBoss = false;
        blocks.isHit = false;
        // The UI is restored only when SvinBoss is not active, so a running SvinBoss fight keeps
        // b1 locked.
        if (SvinBoss.isBoss == false)
        {
            b1.GetComponent<Button>().interactable = true;
            b2.SetActive(false);
        }
        Destroy(gameObject);
    }

}
