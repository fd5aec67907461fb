using UnityEngine;
using UnityEngine.UI;
using DragonBones;

/// <summary>
/// The pig boss: fires "svin" projectiles at the player, resolves the hits that shootObj reports
/// through isHit and isHitPlayer, and falls after 100 swipe hits.
/// </summary>
public class SvinBoss : MonoBehaviour {

    public static bool isHit;
    public static bool isHitPlayer;
    public static bool isBoss;

    private UnityArmatureComponent playerHP;

    private float bulletImpulse = 5.5f;
    private GameObject player;
    private GameObject aim;
    private Rigidbody2D projectile;
    private float UDAR;

    public GameObject Hpbar;
    public GameObject b1;
    public GameObject b2;
    public GameObject[] boom = new GameObject[3];

    void Start () {

        isBoss = true;
        // The same child layout as EndBoss: 8 aims, 9 is the "svin" projectile, 10 the hit effect.
        aim = gameObject.transform.GetChild(8).gameObject;
        projectile = gameObject.transform.GetChild(9).gameObject.GetComponent<Rigidbody2D>();
        player = GameObject.FindGameObjectWithTag("Player");

        InvokeRepeating("Shoot", 2f, Random.Range(3f, 4f));
        Hpbar.SetActive(true);
        b1.GetComponent<Button>().interactable = false;
        b2.SetActive(true);
    }

    void Shoot()
    {
        Rigidbody2D bullet = Instantiate(projectile, aim.transform.position + aim.transform.forward, Quaternion.Euler(aim.transform.rotation.x, aim.transform.rotation.y, Random.Range(0f, 360f)));
        bullet.AddForce(aim.transform.forward * bulletImpulse, ForceMode2D.Impulse);
        Destroy(bullet.gameObject, 2);
    }

    void Update () {

        Hpbar.GetComponent<Image>().fillAmount = (100 - UDAR) / 100;
        aim.transform.LookAt(player.transform);

        // Swiped or reaching the player, the projectile goes with the hit effect.
        if (isHit == true || isHitPlayer == true)
        {
            Destroy(shootObj.cloneSn);
            GameObject boom1 = Instantiate(gameObject.transform.GetChild(10).gameObject, shootObj.cloneSn.transform.position, shootObj.cloneSn.transform.rotation);
            boom1.SetActive(true);
            Destroy(boom1, 0.5f);
        }

        if (isHitPlayer == true && skills.five == false)
        {
            playerHP = player.transform.GetChild(5).gameObject.GetComponent<UnityArmatureComponent>();
            // hp 3, 2, 1 play "1hp", "2hp", "3hp"; the last life lost ends the run a second later.
            if (playerAll.hp >= 1 && playerAll.hp <= 3) playerHP.animation.Play((4 - playerAll.hp) + "hp", 1);
            if (playerAll.hp == 1) Invoke("death", 1f);
            playerAll.hp -= 1;
        }
        isHit = false;
        isHitPlayer = false;
    }

    void death()
    {
        testLevel1.test = true;
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Swipe")
        {
            // One hit a swipe, two while skills.one is on.
            UDAR += skills.one ? 2 : 1;
            if (UDAR >= 100)
            {
                GameObject boom1 = Instantiate(boom[Random.Range(0, 3)], gameObject.transform.position, gameObject.transform.rotation);
                boom1.SetActive(true);
                Destroy(boom1, 0.5f);
                Hpbar.SetActive(false);
                gameObject.SetActive(false);
                Invoke("finish", 1f);
            }
        }
    }

    /// <summary>
    /// b1 comes back only if no mini-boss is still up.
    /// </summary>
    void finish()
    {
        isBoss = false;
        if (miniBosses.isBoss == false)
        {
            b1.GetComponent<Button>().interactable = true;
            b2.SetActive(false);
        }
        Destroy(gameObject);
    }
}
