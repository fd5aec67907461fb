/*
 * Runs a boss fight in which the boss fires a projectile toward the player every few seconds and
 * takes damage each time a collider tagged "Swipe" enters its trigger. The damage total drives a
 * fill-based health bar. Other classes report hits through the static flags isHit and isHitPlayer.
 * Update handles each flag for one frame: it plays a sound, removes the bullet and
 * shootObj.cloneSn, spawns a short explosion and, for a player hit, steps the player's health
 * animation down. Damage past 2000 starts a timed grey-camera phase that cameraOff undoes, and
 * damage reaching 3000 hides the boss and schedules finish.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DragonBones; 
using UnityStandardAssets.ImageEffects;

public class EndBoss : MonoBehaviour {

    /// <summary>
    /// Both hit flags are only cleared here; Update acts whenever another class sets one to true.
    /// isBoss stays true from Start until finish.
    /// </summary>
    public static bool isHit;
    public static bool isHitPlayer = false;
    public static bool isBoss;

    private UnityArmatureComponent playerHP;

    /// <summary>
    /// Impulse applied along the aim point's forward axis to each projectile fired by Shoot.
    /// </summary>
    private float bulletImpulse = 5.5f;
    private GameObject player;
    private GameObject aim;
    private Rigidbody2D projectile;
    private Rigidbody2D bullet;

    /// <summary>
    /// udarR picks one of three extra swipe effects, and testUdar counts swipes toward every third.
    /// </summary>
    int udarR;
    int testUdar;
    /// <summary>
    /// Accumulated damage; the health bar maps 0 to full and 3000 to empty.
    /// </summary>
    private float UDAR;

    public GameObject udar2;
    public GameObject udar3;
    public GameObject udar4;
    public GameObject udarR2;
    public GameObject udarR1;
    public GameObject udar;
    public GameObject Hpbar;
    public GameObject Hpbarbg;
    public GameObject b1;//Кнопка босса
    public GameObject b2;//Кнопка босса черная
    public GameObject oneShot;
    /// <summary>
    /// Indices 0-5 are buttons locked during the grey phase, and 6-11 are objects shown during it.
    /// Update and cameraOff touch all twelve slots.
    /// </summary>
    public GameObject[] bSkills = new GameObject[12]; 
    /// <summary>
    /// While false, Update re-applies the grey camera and locked skills on every frame; cameraOff
    /// sets it back to true.
    /// </summary>
    bool test = true;

    public GameObject[] boom = new GameObject[3];

    void Start () {

        isBoss = true;
        // Children 8, 9 and 10 of the boss serve as the aim point, the projectile template and the
        // explosion template, so reordering the boss's children breaks these lookups.
        aim = gameObject.transform.GetChild(8).gameObject;
        projectile = gameObject.transform.GetChild(9).gameObject.GetComponent<Rigidbody2D>();
        player = GameObject.FindGameObjectWithTag("Player");

        // The interval is drawn once, so every shot in this fight uses the same spacing of 3 to 4
        // seconds, starting after 2 seconds.
        InvokeRepeating("Shoot", 2f, Random.Range(3f, 4f));
        Hpbar.SetActive(true);
        Hpbarbg.SetActive(true);
        // The boss button stays disabled and its dark variant visible until finish restores them.
        b1.GetComponent<Button>().interactable = false;
        b2.SetActive(true);
    }

    void minibossplus()
    {
     
    }

    void Shoot()
    {
        
        // Spawns a copy one unit ahead of the aim point with a random roll. Only the newest copy
        // is held in bullet, and that is the one Update destroys on a hit.
        bullet = Instantiate(projectile, aim.transform.position + aim.transform.forward, Quaternion.Euler(aim.transform.rotation.x, aim.transform.rotation.y, Random.Range(0f, 360f)));
        bullet.AddForce(aim.transform.forward * bulletImpulse, ForceMode2D.Impulse);
        // A shot removes itself after two seconds if nothing destroys it sooner.
        Destroy(bullet.gameObject, 2);
    }

    void Update () {

        if (test == false)
        { 
            for (int i = 0; i <= 5; i++)
            {
                 bSkills[i].GetComponent<Button>().interactable = false;
            } 
            for (int i = 6; i <= 11; i++)
            { 
                bSkills[i].SetActive(true);
            } 
            Camera.main.GetComponent<Grayscale>().enabled = true;
        }

        // Example: UDAR 750 gives (3000 - 750) / 3000 = 0.75 fill.
        Hpbar.GetComponent<Image>().fillAmount = (3000 - UDAR) / 3000;

        // Keeps the aim point turned toward the player so the next shot travels toward them.
        aim.transform.LookAt(player.GetComponent<UnityEngine.Transform>());

        if (isHit == true)
        {
            skills.sounds.transform.GetChild(9).GetComponent<AudioSource>().Play();
            Destroy(bullet.gameObject);
            Destroy(shootObj.cloneSn);

            // Destroy defers removal to the end of the frame, so cloneSn's position can still be
            // read here. The explosion takes its x and y but keeps the template's own z depth.
            GameObject boom = Instantiate(gameObject.transform.GetChild(10).gameObject, new Vector3(shootObj.cloneSn.transform.position.x, shootObj.cloneSn.transform.position.y, gameObject.transform.GetChild(10).gameObject.transform.position.z), shootObj.cloneSn.transform.rotation);
            boom.SetActive(true);

            if (boom)
                Destroy(boom, 0.5f);

            // Clearing the flag limits this handling to a single frame per reported hit.
            isHit = false;
        }

        if (isHitPlayer == true)
        {
            skills.sounds.transform.GetChild(9).GetComponent<AudioSource>().Play();
            Destroy(bullet.gameObject);
            Destroy(shootObj.cloneSn);

            GameObject boom = Instantiate(gameObject.transform.GetChild(10).gameObject, new Vector3(shootObj.cloneSn.transform.position.x, shootObj.cloneSn.transform.position.y, gameObject.transform.GetChild(10).gameObject.transform.position.z), shootObj.cloneSn.transform.rotation);
            boom.SetActive(true);

            if (boom)
                Destroy(boom, 0.5f);

            // While skills.five is true the hit costs the player nothing.
            if(skills.five == false)
            {
                playerHP = player.transform.GetChild(5).gameObject.GetComponent<UnityArmatureComponent>();
                // The animation follows hp before the decrement. At 3 it plays "1hp" and hp
                // becomes 2. At 1 it plays "3hp", schedules death one second later, and hp becomes
                // 0.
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
                    Invoke("death", 1f);
                }
                playerAll.hp -= 1;
            }
            isHitPlayer = false;
        }
    }

    void death()
    {

        // Sets the static testLevel1.test flag. It is reached after the player's last hit and 5 s
        // after damage passes 2000.
        testLevel1.test = true;
    }

    /// <summary>
    /// Reverses the grey phase by restoring colour, re-enabling skills 0-5 and hiding 6-11. test is
    /// reset first so Update stops re-applying the grey state.
    /// </summary>
    void cameraOff()
    {
        test = true;
        Camera.main.GetComponent<Grayscale>().enabled = false;

        for (int i = 0; i <= 5; i++)
        {
            bSkills[i].GetComponent<Button>().interactable = true;
        }
        for (int i = 6; i <= 11; i++)
        {
            bSkills[i].SetActive(false);
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if(col.tag == "Swipe")
        {
            // The swipe sound plays only if it is not already playing and the "sound" preference
            // is 0, with pitch varied between 0.8 and 1.4.
            if (!blocks.swipe.isPlaying && PlayerPrefs.GetInt("sound") == 0)
            {                
                blocks.swipe.pitch = Random.Range(0.8f, 1.4f);
                blocks.swipe.Play();
            }
            UDAR += 1;

            // With skills.one active, each swipe adds 2 damage in total and uses the udarR1 effect
            // instead of udar.
            if (skills.one == true)
            {
                GameObject udarClone = Instantiate(udarR1, col.transform.position, Random.rotation);
                Destroy(udarClone, 1.1f);
                UDAR += 1;
            }
            else if (skills.one == false)
            {
                GameObject udarClone = Instantiate(udar, col.transform.position, Random.rotation);
                Destroy(udarClone, 1.1f);
            }

            // This check passes on every swipe once UDAR is at least 2000, so each such swipe
            // schedules another death and cameraOff call.
            if (UDAR >= 2000)
            {
                test = false;
                oneShot.SetActive(true);
                Invoke("death", 5f);
                Invoke("cameraOff", 11f);
            }

            if (UDAR >= 3000)
            {
                // Integer Random.Range(0, 3) yields 0 to 2, so any of the three explosion
                // templates can appear. The bar's fill is then reset to 1 while it is hidden.
                GameObject boom1 = Instantiate(boom[Random.Range(0, 3)], gameObject.transform.position, gameObject.transform.rotation);
                boom1.SetActive(true);
                Destroy(boom1, 0.5f);

                Hpbar.SetActive(false);
                Hpbar.GetComponent<Image>().fillAmount = 1;
                Hpbarbg.SetActive(false);
                
                gameObject.SetActive(false);

                Invoke("finish", 1f);
            }

            // Without skills.one, every third swipe adds one of three effects, since
            // Random.Range(1, 4) gives 1 to 3. With skills.one, udarR2 appears on every swipe and
            // testUdar keeps counting without a reset.
            testUdar += 1;
            if (testUdar >= 3 && skills.one == false)
            {
                testUdar = 0;
                udarR = Random.Range(1, 4);
                if (udarR == 1)
                {
                    GameObject udarClone2 = Instantiate(udar2, col.transform.position, Quaternion.Euler(col.transform.rotation.x, col.transform.rotation.y, Random.Range(0f, 360f)));
                    Destroy(udarClone2, 0.3f);
                }
                if (udarR == 2)
                {
                    GameObject udarClone2 = Instantiate(udar3, col.transform.position, Quaternion.Euler(col.transform.rotation.x, col.transform.rotation.y, Random.Range(0f, 360f)));
                    Destroy(udarClone2, 0.3f);
                }
                if (udarR == 3)
                {
                    GameObject udarClone2 = Instantiate(udar4, col.transform.position, Quaternion.Euler(col.transform.rotation.x, col.transform.rotation.y, Random.Range(0f, 360f)));
                    Destroy(udarClone2, 0.3f);
                }
            }
            else if (skills.one == true)
            {
                GameObject udarClone2 = Instantiate(udarR2, col.transform.position, Quaternion.Euler(col.transform.rotation.x, col.transform.rotation.y, Random.Range(0f, 360f)));
                Destroy(udarClone2, 0.3f);
            }
        }
    }

    /// <summary>
    /// Ends the fight by clearing isBoss and blocks.isHit, giving back the boss button, and
    /// removing the boss object.
    /// </summary>
    void finish()
    {
        isBoss = false;
        blocks.isHit = false;

        b1.GetComponent<Button>().interactable = true;
        b2.SetActive(false);

        Destroy(gameObject);
    }

}
