/*
 * Sets up the player at scene start. It shows only the character child chosen by the typePlayer
 * preference and plays that character's standing animation for the costume stored in typeCostume.
 * It also holds the shared hit points that miniBosses decrements.
 */
using UnityEngine;
using DragonBones;

public class playerAll : MonoBehaviour {

    GameObject player;
    UnityArmatureComponent playerB;
    /// <summary>
    /// Being static, the value is shared across instances and persists through scene loads; nothing
    /// here sets it back to 3.
    /// </summary>
    public static int hp = 3;

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        playerB = player.transform.GetChild(PlayerPrefs.GetInt("typePlayer")).gameObject.GetComponent<UnityArmatureComponent>();

        // Children 0 to 4 are hidden before the chosen one is shown, so typePlayer must lie in
        // that range.
        for (int i = 0; i <=4; i++ )
        {
            player.transform.GetChild(i).gameObject.SetActive(false);
        }
        player.transform.GetChild(PlayerPrefs.GetInt("typePlayer")).gameObject.SetActive(true);

        if (PlayerPrefs.GetInt("typeCostume") == 0)
        {
            playerB.animation.Play("stand", -1);
        }
        if (PlayerPrefs.GetInt("typeCostume") == 1)
        {
            playerB.animation.Play("stand_br_1", -1);
        }
        if (PlayerPrefs.GetInt("typeCostume") == 2)
        {
            playerB.animation.Play("stand_br_2", -1);
        }
        if (PlayerPrefs.GetInt("typeCostume") == 3)
        {
            playerB.animation.Play("stand_br_3", -1);
        }
        // Costume 4 uses stand_br_ex for character 3 and stand_ex for every other character.
        if (PlayerPrefs.GetInt("typeCostume") == 4 && PlayerPrefs.GetInt("typePlayer") != 3)
        {
            playerB.GetComponent<UnityArmatureComponent>().animation.Play("stand_ex", -1);
        }
        else if (PlayerPrefs.GetInt("typeCostume") == 4 && PlayerPrefs.GetInt("typePlayer") == 3)
        {
            playerB.GetComponent<UnityArmatureComponent>().animation.Play("stand_br_ex", -1);
        }
    }

    void Update()
    {

    }
	
}
