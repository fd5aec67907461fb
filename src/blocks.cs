/*
 * Runs one destructible block with a countdown of five swipe hits. Each hit spawns an effect and
 * lowers the number shown in the text. Children 13, 15 and 14 rise and hide as the count passes 1,
 * 3 and 5, and the fifth hit pays money, releases the parent to physics and destroys the block.
 * Meanwhile child 18 aims at the player and fires timed projectiles while onRange is set, and
 * Update consumes static hit flags raised elsewhere to spawn impact effects and change
 * playerAll.hp. While the static six is true, a support object shoots at this block's latest
 * bullet and may heal the player.
 */
using UnityEngine;
using DragonBones;
public class blocks : MonoBehaviour {
    /// <summary>
    /// Static, so these flags are shared by every block instance; Update reads six, isRangeSup,
    /// isHit, isHit2 and isHitPlayer, and clears the hit flags after acting on them.
    /// </summary>
    public static bool isCamera;
    public static bool isHit;
    public static bool isHitPlayer;
    public static bool six;
    public static bool isRangeSup;
    public static bool isHit2;
    public GameObject text;
    public GameObject udar;
     public GameObject udar2;
     public GameObject udar3;
     public GameObject udar4;
    public GameObject udarR1;
    public GameObject udarR2;
     public GameObject supEnemy;
    public GameObject supEO;
    public GameObject supEO2;
    public GameObject b08;
    /// <summary>
    /// SH1 to SH4 and SH11 to SH44 are effect pairs picked by the name of the projectile that hit
    /// the player.
    /// </summary>
    public GameObject SH1;
    public GameObject SH2;
    public GameObject SH3;
    public GameObject SH4;
    public GameObject SH11;
    public GameObject SH22;
    public GameObject SH33;
    public GameObject SH44;
    /// <summary>
    /// Static; each block's Start reassigns it from the same named scene object.
    /// </summary>
    public static AudioSource swipe;
    GameObject player;
    GameObject moneyAnim;
    /// <summary>
    /// udarR picks one of udar2, udar3 and udar4 (values 1 to 3); testUdar counts swipes toward the
    /// every-fifth extra effect.
    /// </summary>
    int udarR;
    int testUdar;

    /// <summary>
    /// Gates both Shoot and enemy aiming; swipes clear it, while rangeActive and non-Swipe triggers
    /// set it.
    /// </summary>
    bool onRange;
    GameObject enemy;

    GameObject bulletObj;
    GameObject bulletEnemy;

    GameObject b07;
    Rigidbody2D rb;
    /// <summary>
    /// Swipe hits on this block; LateUpdate shows 5 - count and the thresholds 1, 3 and 5 trigger
    /// the staged teardown.
    /// </summary>
    public int count;
    public float bulletImpulse = 10.5f;

    //Shooting parameters
    public float range = 0.000001f;
   Rigidbody2D projectile;
   Rigidbody2D p2;
  Rigidbody2D bullet;
    Rigidbody2D b2;
    /// <summary>
    /// testSup lets Update start the support sequence once until ubeiteMenya re-arms it; testVist
    /// blocks a new Shoot2 until Vist or ubeiteMenya2 clears it.
    /// </summary>
    bool testSup = true;
    bool testVist;
    //ссылка на арманчер
    UnityArmatureComponent playerHP;
    // Use this for initialization
    void Start () {

        swipe = GameObject.Find("AudioSwipe").GetComponent<AudioSource>();
        b07 = GameObject.Find("sup_07");
        count = 0;
        player = GameObject.FindGameObjectWithTag("Player");
        projectile = gameObject.transform.GetChild(17).GetChild(0).gameObject.GetComponent<Rigidbody2D>();
        // The firing interval is drawn once per block, between 9 and 10 seconds, so blocks drift
        // out of step; the first shot comes after 3 seconds.
        float speed = Random.Range(9.0f, 10.0f);
        InvokeRepeating("Shoot", 3.0f, speed);
        // Re-arms onRange every 5 seconds, undoing the clear done by swipes.
        InvokeRepeating("rangeActive", 0.1f, 5.0f);
        enemy= gameObject.transform.GetChild(18).gameObject;

        gameObject.transform.GetChild(17).GetChild(0).gameObject.SetActive(true);
        moneyAnim =  GameObject.Find("anim_cr10");
    }
    void moneyGive()
    {
        // PlayerPrefs.GetInt returns 0 for an absent key, so the first payout stores 10.
        PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") + 10);
        GameObject moneyAnimClone = Instantiate(moneyAnim, new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z), gameObject.transform.rotation);
        moneyAnimClone.GetComponent<UnityArmatureComponent>().animation.Play("animtion0",1);
        Destroy(moneyAnimClone,0.5f);
    }
    void rangeActive()
    {
        onRange = true;
    }
    /// <summary>
    /// Fires only while onRange is set; each shot replaces bullet, which the support aiming in
    /// Update and isHit2 use.
    /// </summary>
    void Shoot()
    {
        if (onRange)
        {
            bullet = Instantiate(projectile, enemy.transform.position + enemy.transform.forward, Quaternion.Euler(enemy.transform.rotation.x, enemy.transform.rotation.y, Random.Range(0f, 360f)));
            bullet.AddForce(enemy.transform.forward * bulletImpulse, ForceMode2D.Impulse);
            bullet.velocity = bullet.velocity.normalized;
            bulletObj = bullet.gameObject;
            // Once the clone is destroyed after 2.5 seconds, bullet compares as null, which stops
            // the support aiming in Update.
            Destroy(bullet.gameObject, 2.5f);
        }
    }
     /// <summary>
     /// Invoked from Update 0.1 seconds after supEnemy was turned toward the bullet. p2 was already
     /// set from b07 in the same Update, and the shot is pushed along that forward direction. Vist
     /// restores the animation a second later.
     /// </summary>
     void Shoot2()
    {
        supEO.GetComponent<UnityArmatureComponent>().animation.timeScale = 2;
        supEO.GetComponent<UnityArmatureComponent>().animation.Play("shot",1);
        b2 = Instantiate(p2, supEnemy.transform.position + supEnemy.transform.forward, Quaternion.Euler(0, 0, supEnemy.transform.rotation.x));
        b2.AddForce(supEnemy.transform.forward * 150.5f, ForceMode2D.Impulse);
        bulletEnemy = b2.gameObject;
        Destroy(b2.gameObject, 2f);
        Invoke("Vist", 1f);
    }
    void destrSh()
    {
    }

    /// <summary>
    /// Clearing testVist lets Update schedule the next Shoot2; DragonBones plays "stund" with
    /// playTimes 0, which loops.
    /// </summary>
    void Vist()
    {
        testVist = false;
        supEO.GetComponent<UnityArmatureComponent>().animation.timeScale = 1f;
        supEO.GetComponent<UnityArmatureComponent>().animation.Play("stund",0);
    }

    /// <summary>
    /// Resetting testSup makes the next Update start the whole support sequence again if six is
    /// still true.
    /// </summary>
    void ubeiteMenya()
    {
        supEO.GetComponent<Animator>().enabled = false;
        supEO.SetActive(false);
        testSup = true;
    }
    /// <summary>
    /// Runs 15 seconds after the support starts: plays the exit state, then hides the support one
    /// second later.
    /// </summary>
    void ubeiteMenya2()
    {
        supEO.GetComponent<Animator>().Play("suport2");
        Invoke("ubeiteMenya",1);
        testVist = false;
    }
    /// <summary>
    /// Scheduled only when hp was below 3 at start, but hp is checked again here: 2 becomes 3 and 1
    /// becomes 2, and any other value is left unchanged.
    /// </summary>
    void ubeiteMenya3()
    {
        b08.SetActive(true);
        b08.GetComponent<Animator>().Play("supHeal");
        playerHP = player.transform.GetChild(5).gameObject.GetComponent<UnityArmatureComponent>();
        if (playerAll.hp == 2)
        {
            playerHP.animation.Play("1hp_heal", 1);
            playerAll.hp++;
        }
        else if (playerAll.hp==1)
        {
            playerHP.animation.Play("2hp_heal", 1);
            playerAll.hp++;
        }
    }
    void dstrtest()
    {
        Destroy(bullet.gameObject);
    }
    // Update is called once per frame
    void Update () {

        if (six)
        {
           
            // Each block checks its own testSup, so each block with six set starts this sequence
            // once per cycle.
            if (testSup)
            {
                p2 = b07.GetComponent<Rigidbody2D>();
                b08.SetActive(false);
                supEO.SetActive(true);
                supEO.GetComponent<Animator>().enabled = true;
                supEO.GetComponent<Animator>().Play("suport");
                Invoke("ubeiteMenya2", 15);
                if (playerAll.hp < 3)
                {
                    Invoke("ubeiteMenya3", 7);
                }
                testSup = false;
            }

            // Requires this block to be in range, its latest bullet to still exist, the shared
            // isRangeSup flag to be set and no support shot pending.
            if (onRange && bullet && isRangeSup && !testVist)
            {

                supEnemy.transform.LookAt(bullet.GetComponent<UnityEngine.Transform>());
                Invoke("Shoot2",0.1f);
               testVist = true;
               
            }
            
        }

        // While skills.three is true, onRange is cleared every frame, which stops aiming and
        // firing.
        if (skills.three)
        {
            onRange = false;
        }
        // Whichever block runs Update first consumes the shared flag and clears it, and acts on
        // shootObj.cloneSn, the projectile that was hit, whichever block fired it.
        if (isHit)
        {
            // Destroy is deferred to the end of the frame, so the reads of cloneSn's transform
            // below still work this frame.
            shootObj.cloneSn.SetActive(false);
            Destroy(shootObj.cloneSn);


            // Effect copies of children 19 and 20 take the projectile's x and y but keep their
            // template's z; children 0 and 1 of the first copy are moved onto the projectile
            // point.
            GameObject sh = Instantiate(gameObject.transform.GetChild(19).gameObject, new Vector3(shootObj.cloneSn.transform.position.x, shootObj.cloneSn.transform.position.y, gameObject.transform.GetChild(19).gameObject.transform.position.z), shootObj.cloneSn.transform.rotation);
            sh.transform.GetChild(0).gameObject.transform.position = shootObj.cloneSn.transform.position;
            sh.transform.GetChild(1).gameObject.transform.position = shootObj.cloneSn.transform.position;
            GameObject sht = Instantiate(gameObject.transform.GetChild(20).gameObject, new Vector3(shootObj.cloneSn.transform.position.x, shootObj.cloneSn.transform.position.y, gameObject.transform.GetChild(20).gameObject.transform.position.z), shootObj.cloneSn.transform.rotation);
            if (sh)
            {
                Destroy(sh,3.3f);
                Destroy(sht, 0.4f);
            }
            isHit = false;
        }
        // Whichever block sees the shared flag first destroys its own latest bullet and clears the
        // flag.
        if (isHit2)
        {
            Destroy(bullet.gameObject);
            
            Debug.Log("isHit2");
            isHit2 = false;
        }
        if (isHitPlayer)
        {
            
            shootObj.cloneSn.SetActive(false);
            
            Destroy(shootObj.cloneSn);
            // Clone names select the effect pair; a name outside these four spawns no effect but
            // still reaches the damage step.
            if (shootObj.nameShoot == "b(Clone)")
            {

                Debug.Log("124315");
                GameObject sh = Instantiate(SH1, new Vector3(shootObj.cloneSn.transform.position.x, shootObj.cloneSn.transform.position.y, gameObject.transform.GetChild(19).gameObject.transform.position.z), shootObj.cloneSn.transform.rotation);
                sh.transform.GetChild(0).gameObject.transform.position = shootObj.cloneSn.transform.position;
                sh.transform.GetChild(1).gameObject.transform.position = shootObj.cloneSn.transform.position;
                GameObject sh2 = Instantiate(SH11, new Vector3(shootObj.cloneSn.transform.position.x, shootObj.cloneSn.transform.position.y, gameObject.transform.GetChild(20).gameObject.transform.position.z), shootObj.cloneSn.transform.rotation);
                if (sh)
                {
                    Destroy(sh, 2.3f);
                    Destroy(sh2, 0.4f);
                }
            }
            if (shootObj.nameShoot == "c(Clone)")
            {
                GameObject sh = Instantiate(SH2, new Vector3(shootObj.cloneSn.transform.position.x, shootObj.cloneSn.transform.position.y, gameObject.transform.GetChild(19).gameObject.transform.position.z), shootObj.cloneSn.transform.rotation);
                sh.transform.GetChild(0).gameObject.transform.position = shootObj.cloneSn.transform.position;
                sh.transform.GetChild(1).gameObject.transform.position = shootObj.cloneSn.transform.position;
                GameObject sh2 = Instantiate(SH22, new Vector3(shootObj.cloneSn.transform.position.x, shootObj.cloneSn.transform.position.y, gameObject.transform.GetChild(20).gameObject.transform.position.z), shootObj.cloneSn.transform.rotation);
                if (sh)
                {
                    Destroy(sh, 2.3f);
                    Destroy(sh2, 0.4f);
                }
            }
            if(shootObj.nameShoot == "bb(Clone)")
            {
                GameObject sh = Instantiate(SH3, new Vector3(shootObj.cloneSn.transform.position.x, shootObj.cloneSn.transform.position.y, gameObject.transform.GetChild(19).gameObject.transform.position.z), shootObj.cloneSn.transform.rotation);
                sh.transform.GetChild(0).gameObject.transform.position = shootObj.cloneSn.transform.position;
                sh.transform.GetChild(1).gameObject.transform.position = shootObj.cloneSn.transform.position;
                GameObject sh2 = Instantiate(SH33, new Vector3(shootObj.cloneSn.transform.position.x, shootObj.cloneSn.transform.position.y, gameObject.transform.GetChild(20).gameObject.transform.position.z), shootObj.cloneSn.transform.rotation);
                if (sh)
                {
                    Destroy(sh, 2.3f);
                    Destroy(sh2, 0.4f);
                }
            }
            if(shootObj.nameShoot == "e(Clone)")
            {
                Debug.Log("124315");
                GameObject sh = Instantiate(SH4, new Vector3(shootObj.cloneSn.transform.position.x, shootObj.cloneSn.transform.position.y, gameObject.transform.GetChild(19).gameObject.transform.position.z), shootObj.cloneSn.transform.rotation);
                sh.transform.GetChild(0).gameObject.transform.position = shootObj.cloneSn.transform.position;
                sh.transform.GetChild(1).gameObject.transform.position = shootObj.cloneSn.transform.position;
                GameObject sh2 = Instantiate(SH44, new Vector3(shootObj.cloneSn.transform.position.x, shootObj.cloneSn.transform.position.y, gameObject.transform.GetChild(20).gameObject.transform.position.z), shootObj.cloneSn.transform.rotation);
                if (sh)
                {
                    Destroy(sh, 2.3f);
                    Destroy(sh2, 0.4f);
                }
            }
            // Unless skills.five is set, damage plays the animation for the current hp (3 plays
            // "1hp", 2 plays "2hp", 1 plays "3hp" and schedules death), then lowers hp by one, so
            // 1 becomes 0.
            if (!skills.five)
            {
                
                playerHP = player.transform.GetChild(5).gameObject.GetComponent<UnityArmatureComponent>();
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
        }
        if (onRange)
        {
            // Keeps child 18's forward on the player, which is the direction Shoot uses.
            enemy.transform.LookAt(player.GetComponent<UnityEngine.Transform>());
        }

    }
    public static bool isCreate = false;
    /// <summary>
    /// Only raises testLevel1.test; code outside this class acts on it.
    /// </summary>
    void death()
    {
        testLevel1.test = true;
    }
    /// <summary>
    /// Only triggers tagged "Swipe" count as hits; any other trigger sets onRange.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {

         if (col.tag == "Swipe")
        {
            if (skills.one)
            {
                GameObject udarClone = Instantiate(udarR1, col.transform.position, Random.rotation);
                Destroy(udarClone, 1.1f);
                // A random pitch between 0.8 and 1.4 varies the repeated swipe sound.
                swipe.pitch = Random.Range(0.8f, 1.4f);
                swipe.Play();
                onRange = false;
                // With skills.one active, a swipe adds one here and one more below, so count 0
                // becomes 2; the extra one only below 4, so the fifth hit is never stepped over.
                if (count < 4)
                {
                    count++;
                }
               
            }

            else if (!skills.one)
            {
                GameObject udarClone = Instantiate(udar, col.transform.position, Random.rotation);
                Destroy(udarClone, 1.1f);
                swipe.pitch = Random.Range(0.8f, 1.4f);
                swipe.Play();
                onRange = false;
            }

            // testUdar also grows while skills.one is set but resets only without it, so the first
            // swipe after skills.one ends fires the extra effect.
            testUdar ++;
            if (testUdar >= 5&&!skills.one)
            {
               
                testUdar = 0;
                // The integer overload of Random.Range excludes its maximum, giving 1, 2 or 3.
                udarR = Random.Range(1, 4);
                skills.sounds.transform.GetChild(8).GetComponent<AudioSource>().Play();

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
            else if(skills.one)
            {
                GameObject udarClone2 = Instantiate(udarR2, col.transform.position, Quaternion.Euler(col.transform.rotation.x, col.transform.rotation.y, Random.Range(0f, 360f)));
                Destroy(udarClone2, 0.3f);
            }
            
            count++;

            text.SetActive(true);
            // The thresholds compare exactly, so each fires once; after count 5 further swipes
            // reach 6 and repeat nothing before third removes the block.
            if (count == 1)
            {
                Invoke("first", 1.8f);
            }
            if (count == 3)
            {
                Invoke("second", 1.8f);
            }
            if (count == 5)
            {
                moneyGive();
                Invoke("third", 0.3f);
                gameObject.transform.parent.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
                // Mass drops by 10 per gameplay.countBlocks: with 3 blocks, a parent mass of 50
                // becomes 20.
                gameObject.transform.parent.GetComponent<Rigidbody2D>().mass = gameObject.transform.parent.GetComponent<Rigidbody2D>().mass- (10*gameplay.countBlocks);

                // Disabling the Animator stops it from driving the parent while physics moves it.
                gameObject.transform.parent.GetComponent<Animator>().enabled = false;
            }



        }
        else
        {
            onRange = true;
        }
    }
    void LateUpdate()
    {
        // Shows hits left: with count 2, it shows "3".
        text.GetComponent<TextMesh>().text = (5 - count).ToString();
        if (count >= 1 && gameObject.transform.GetChild(13).gameObject.activeInHierarchy)
        {
            // Lerp toward y + 0.1 with t 0.125 moves 0.0125 units each frame, so the rise speed
            // depends on frame rate.
            float toY = gameObject.transform.GetChild(13).gameObject.transform.position.y + 0.1f;
            float y = Mathf.Lerp(gameObject.transform.GetChild(13).gameObject.transform.position.y, toY, 0.125f);
            gameObject.transform.GetChild(13).gameObject.transform.position = new Vector3(gameObject.transform.GetChild(13).gameObject.transform.position.x, y, gameObject.transform.GetChild(13).gameObject.transform.position.z);
            
        }
        if (count >= 3 && gameObject.transform.GetChild(15).gameObject.activeInHierarchy)
        {
            float toY = gameObject.transform.GetChild(15).gameObject.transform.position.y + 0.1f;
            float y = Mathf.Lerp(gameObject.transform.GetChild(15).gameObject.transform.position.y, toY, 0.125f);
            gameObject.transform.GetChild(15).gameObject.transform.position = new Vector3(gameObject.transform.GetChild(15).gameObject.transform.position.x, y, gameObject.transform.GetChild(15).gameObject.transform.position.z);
           
        }
        if (count >= 5 && gameObject.transform.GetChild(14).gameObject.activeInHierarchy)
        {
            // Here the target is y + 1, so the whole block rises 0.125 units per frame until third
            // hides child 14 and destroys it.
            float toY = gameObject.transform.position.y +1f;
            float y = Mathf.Lerp(gameObject.transform.position.y, toY, 0.125f);
            gameObject.transform.position = new Vector3(gameObject.transform.position.x, y, gameObject.transform.position.z);
            
        }
        
    }
    /// <summary>
    /// Invoked 1.8 seconds after the first hit, ending child 13's rise in LateUpdate.
    /// </summary>
    void first()
    {
        gameObject.transform.GetChild(13).gameObject.SetActive(false);
    }
    void second()
    {
        gameObject.transform.GetChild(15).gameObject.SetActive(false);
    }
    /// <summary>
    /// Destroying the block also ends its repeating Shoot and rangeActive invokes.
    /// </summary>
    void third()
    {
        gameObject.transform.GetChild(14).gameObject.SetActive(false);

        Destroy(gameObject);
    }


}
