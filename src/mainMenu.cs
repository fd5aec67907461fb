/*
 * Runs a game's main menu. On first launch it writes default save values to PlayerPrefs. After
 * that it lets the player browse five characters, buy and select them, buy and equip costumes and
 * skills, open paid chests with random rewards, toggle sound and start the game scene. PlayerPrefs
 * holds the shared state ("money", "typePlayer", "typeCostume", "player{n}", "p{n}costume{k}",
 * "skill{n}", "sound"), and Update repaints the money label and the character buttons from it
 * every frame. The section methods swap panels and tab highlights, while a paid chest runs as a
 * timed chain: btn_BuyChest, then chestRandom one second later, then finishChest three seconds
 * after that.
 */
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine;

public class mainMenu : MonoBehaviour
{
    /// <summary>
    /// Costume buttons in blocks of eight per character: for saved character t and costume k (1–4),
    /// changeButtonsCostumes hides entry 8t+k-1 and shows entry 8t+k+3 once that costume is owned.
    /// For example, character 2 with costume 3 hides index 18 and shows index 22.
    /// </summary>
    public GameObject[] btncostumes = new GameObject[40];
    public GameObject btncostumesLike2;
    /// <summary>
    /// One marker per costume index 0–4; costume() and btn_Choose2 leave exactly the one for the
    /// saved or chosen costume active.
    /// </summary>
    public GameObject[] btncostumesLike = new GameObject[5];
    private GameObject smoke;
    public GameObject window1;
    public GameObject bganim;
    public GameObject left;
    public GameObject center;
    public GameObject right;
    public GameObject bl, br;
    public GameObject chooseP;
    public GameObject btnVeshalka;

    public GameObject chooseC;
    public GameObject center2;
    public GameObject bl2, br2;
    public GameObject btnCost;
    /// <summary>
    /// One label per skill 0–5, each showing "x " followed by that skill's stored count.
    /// </summary>
    public GameObject[] textSkillCount = new GameObject[6];
    public GameObject infoSkills;
    public GameObject textPlayerCounts;
    public GameObject btnpricePlayer;
    public GameObject btnchoosePlayer;
    public GameObject textMyMoney;
    public GameObject chooseChest;
    public GameObject chooseDonate;
    public GameObject chestObj;
    public GameObject chestinRandom;
    public GameObject btnOpenChest;

    public AudioSource buttons;

    public GameObject btnSounds;
    public GameObject btnsound2;

    Vector3 startPosition;

    /// <summary>
    /// choose is the character shown in the carousel (0–4, clamped by leftB and rightB), which can
    /// differ from the saved typePlayer until btn_Choose saves it. choose2 starts from the saved
    /// typeCostume and selects which child of center2 costume() activates.
    /// </summary>
    int choose,choose2;
    /// <summary>
    /// Set by Update from the browsed character's price while that character is unowned;
    /// btn_BuyPlayer checks money against it and deducts it.
    /// </summary>
    int pricePlayer;

    public AudioSource buy;

    public GameObject preload;

    public AudioSource chest;

    public GameObject backMenuu;

    /// <summary>
    /// True while the costume panel is the current character view; btn_players and btn_skills read
    /// it to decide which panel to restore or close.
    /// </summary>
    bool isCost;
    /// <summary>
    /// Tab buttons in two halves: index k (0–4) is tab k's normal state and k+5 its highlighted
    /// state. Each section method first shows 0–4 and hides 5–9, then swaps one pair: skills 0/5,
    /// players 1/6, costumes 2/7, chest 3/8, donate 4/9.
    /// </summary>
    public GameObject[] buttonsRazdel = new GameObject[10];

    // Start is called before the first frame update
    void Start()
    {
       


        // Defaults are written only when the "newGame" key is absent, and that key is set at the
        // end of the block. A new save has zero money, no skills or bought costumes, and only
        // character 2 owned and selected.
        if (!PlayerPrefs.HasKey("newGame"))
        {
            Debug.Log("newgmae");
            PlayerPrefs.SetInt("typePlayer", 2);
            PlayerPrefs.SetInt("typeCostume", 0);
            PlayerPrefs.SetInt("money", 0);
            PlayerPrefs.SetInt("newGameGame", 0);
            PlayerPrefs.SetInt("player0", 0);
            PlayerPrefs.SetInt("player1", 0);
            PlayerPrefs.SetInt("player2", 1);
            PlayerPrefs.SetInt("player3", 0);
            PlayerPrefs.SetInt("player4", 0);
            PlayerPrefs.SetInt("player5", 0);
            PlayerPrefs.SetInt("sound", 0);
            PlayerPrefs.SetInt("score", 0);
            PlayerPrefs.SetInt("hscore", 0);
            PlayerPrefs.SetInt("p0costume1", 0);
            PlayerPrefs.SetInt("p0costume2", 0);
            PlayerPrefs.SetInt("p0costume3", 0);
            PlayerPrefs.SetInt("p0costume4", 0);

            PlayerPrefs.SetInt("p1costume1", 0);
            PlayerPrefs.SetInt("p1costume2", 0);
            PlayerPrefs.SetInt("p1costume3", 0);
            PlayerPrefs.SetInt("p1costume4", 0);

            PlayerPrefs.SetInt("p2costume1", 0);
            PlayerPrefs.SetInt("p2costume2", 0);
            PlayerPrefs.SetInt("p2costume3", 0);
            PlayerPrefs.SetInt("p2costume4", 0);

            PlayerPrefs.SetInt("p3costume1", 0);
            PlayerPrefs.SetInt("p3costume2", 0);
            PlayerPrefs.SetInt("p3costume3", 0);
            PlayerPrefs.SetInt("p3costume4", 0);

            PlayerPrefs.SetInt("p4costume1", 0);
            PlayerPrefs.SetInt("p4costume2", 0);
            PlayerPrefs.SetInt("p4costume3", 0);
            PlayerPrefs.SetInt("p4costume4", 0);

            PlayerPrefs.SetInt("skill0", 0);
            PlayerPrefs.SetInt("skill1", 0);
            PlayerPrefs.SetInt("skill2", 0);
            PlayerPrefs.SetInt("skill3", 0);
            PlayerPrefs.SetInt("skill4", 0);
            PlayerPrefs.SetInt("skill5", 0);


            PlayerPrefs.SetInt("newGame", 1);
        }


            // The carousel opens on the saved character, so actives shows it and playerToCostume's
            // condition (typePlayer == choose) holds here.
            choose = PlayerPrefs.GetInt("typePlayer");
        choose2 = PlayerPrefs.GetInt("typeCostume");

        actives();

        // A "sound" value of 1 means muted: the two sound buttons swap and AudioListener.volume
        // becomes 0. These are the same states btn_sound toggles between.
        if (PlayerPrefs.GetInt("sound") == 1)
        {
            btnSounds.SetActive(false);
            btnsound2.SetActive(true);
            AudioListener.volume = 0;
        }
        else
        {
            btnSounds.SetActive(true);
            btnsound2.SetActive(false);
            AudioListener.volume = 1;
        }

        playerToCostume();
        // center2 points at the costume-panel child for the saved character; costume() points it
        // there again when it rebuilds the panel.
        center2 = chooseC.transform.GetChild(PlayerPrefs.GetInt("typePlayer")).gameObject;
    }

    // Update is called once per frame
    void Update()
    {
        // Running every frame means purchases and chest rewards appear in the money label and the
        // buttons below without any explicit refresh call.
        textMyMoney.GetComponent<Text>().text = PlayerPrefs.GetInt("money").ToString();

        // Each browsed character is in one of three states. If unowned, the price text and buy
        // button show and pricePlayer is set. If owned but not the saved character, the choose
        // button shows. If it is the saved character, btncostumesLike2 shows. For example, choose
        // 0 with player0 equal to 0 shows "1500" and sets pricePlayer to 1500.
        if (choose == 0){
            if (PlayerPrefs.GetInt("player0") == 0) {textPlayerCounts.GetComponent<Text>().text = "1500";  btnchoosePlayer.SetActive(false); btnpricePlayer.SetActive(true); btncostumesLike2.SetActive(false); pricePlayer = 1500;} 
            else if (PlayerPrefs.GetInt("player0") == 1)
            {
                if (PlayerPrefs.GetInt("typePlayer") == 0)
                {
                    btnchoosePlayer.SetActive(false);
                    btnpricePlayer.SetActive(false);
                    btncostumesLike2.SetActive(true);
                }
                else
                {
                    btnchoosePlayer.SetActive(true);
                    btnpricePlayer.SetActive(false);
                    btncostumesLike2.SetActive(false);
                }
            }
        }
        if (choose == 1) {
            if (PlayerPrefs.GetInt("player1") == 0) { textPlayerCounts.GetComponent<Text>().text = "750"; btnchoosePlayer.SetActive(false); btnpricePlayer.SetActive(true); btncostumesLike2.SetActive(false); pricePlayer = 750; } 
            else if (PlayerPrefs.GetInt("player1") == 1)
            {
                if (PlayerPrefs.GetInt("typePlayer") == 1)
                {
                    btnchoosePlayer.SetActive(false);
                    btnpricePlayer.SetActive(false);
                    btncostumesLike2.SetActive(true);
                }
                else
                {
                    btnchoosePlayer.SetActive(true);
                    btnpricePlayer.SetActive(false);
                    btncostumesLike2.SetActive(false);
                }
            }
        }
        if (choose == 2)
        {
            // When unowned, character 2 shows "---" as its price text rather than a number.
            if (PlayerPrefs.GetInt("player2")==0)  {textPlayerCounts.GetComponent<Text>().text = "---";  btnchoosePlayer.SetActive(false); btncostumesLike2.SetActive(false); btnpricePlayer.SetActive(true); }
            else if (PlayerPrefs.GetInt("player2") == 1) {

               
                
                    if (PlayerPrefs.GetInt("typePlayer") == 2)
                    {
                        btnchoosePlayer.SetActive(false);
                        btnpricePlayer.SetActive(false);
                        btncostumesLike2.SetActive(true);
                    }
                    else
                    {
                        btnchoosePlayer.SetActive(true);
                        btnpricePlayer.SetActive(false);
                        btncostumesLike2.SetActive(false);
                    }
                
            }
        }
        if (choose == 3)
        {
            if (PlayerPrefs.GetInt("player3") == 0) { textPlayerCounts.GetComponent<Text>().text = "750";  btnchoosePlayer.SetActive(false); btnpricePlayer.SetActive(true); btncostumesLike2.SetActive(false); pricePlayer = 750; }
            else if (PlayerPrefs.GetInt("player3") == 1) {
                if (PlayerPrefs.GetInt("typePlayer") == 3)
                {
                    btnchoosePlayer.SetActive(false);
                    btnpricePlayer.SetActive(false);
                    btncostumesLike2.SetActive(true);
                }
                else
                {
                    btnchoosePlayer.SetActive(true);
                    btnpricePlayer.SetActive(false);
                    btncostumesLike2.SetActive(false);
                }
            }
        }
        if (choose == 4)
        {
            if (PlayerPrefs.GetInt("player4") == 0) { textPlayerCounts.GetComponent<Text>().text = "1500"; btnchoosePlayer.SetActive(false); btnpricePlayer.SetActive(true); btncostumesLike2.SetActive(false); pricePlayer = 1500; }
            else if (PlayerPrefs.GetInt("player4") == 1) {
                if (PlayerPrefs.GetInt("typePlayer") == 4)
                {
                    btnchoosePlayer.SetActive(false);
                    btnpricePlayer.SetActive(false);
                    btncostumesLike2.SetActive(true);
                }
                else
                {
                    btnchoosePlayer.SetActive(true);
                    btnpricePlayer.SetActive(false);
                    btncostumesLike2.SetActive(false);
                }
            }

        }

        // The right arrow hides at choose 4 and the left arrow at choose 0, matching the bounds in
        // rightB and leftB.
        if (choose == 4) { br.SetActive(false); } else { br.SetActive(true); }
        if (choose == 0) { bl.SetActive(false); } else { bl.SetActive(true); }

       
    }


    public void eventDown(GameObject gm)
    {
        gm.SetActive(true);
    }

    public void eventUp(GameObject gm)
    {
        gm.SetActive(false);
    }

    /// <summary>
    /// The preload object is activated and the click sound started before the load of build index 1
    /// is requested.
    /// </summary>
    public void startGame()
    {
        preload.SetActive(true);
        sound_btns();
        SceneManager.LoadScene(1);
    }

    public void btn_butSkill(int number)
    {


    }

    /// <summary>
    /// Opens the costume section. It marks the saved costume, highlights tab pair 2/7, and shows
    /// the sound button and money label. Then it either rebuilds the costume panel or returns to it
    /// from the skills or chest panel.
    /// </summary>
    public void costume()
    {
        for (int i = 0; i <= 4; i++)
        {

            btncostumesLike[i].SetActive(false);
        }
        // typeCostume indexes the five markers here, so it must stay within 0–4.
        btncostumesLike[PlayerPrefs.GetInt("typeCostume")].SetActive(true);

     
        sound_btns();

        for (int i = 5; i <= 9; i++)
        {
            buttonsRazdel[i].SetActive(false);
            buttonsRazdel[i - 5].SetActive(true);
        }

        buttonsRazdel[2].SetActive(false);
        buttonsRazdel[7].SetActive(true);

        btnSounds.SetActive(true);
        textMyMoney.SetActive(true);
        chooseDonate.SetActive(false);

        // A full rebuild from PlayerPrefs happens only when neither the costume panel nor the
        // skills panel is active. Otherwise the else branch only reactivates the panel without
        // re-reading ownership.
        if (!chooseC.activeInHierarchy && !infoSkills.activeInHierarchy)
        {
            

            // Only the saved character's child of the five stays active, and center2 is repointed
            // at it so the loop below edits that character's entries.
            for (int i = 0; i <= 4; i++)
            {
                chooseC.transform.GetChild(i).gameObject.SetActive(false);
            }
            chooseC.transform.GetChild(PlayerPrefs.GetInt("typePlayer")).gameObject.SetActive(true);
            center2 = chooseC.transform.GetChild(PlayerPrefs.GetInt("typePlayer")).gameObject;

            // Costumes 1–4 are checked under the saved character's keys. An unowned costume gets
            // its price label (child i, then 0, then 1) set to 500, or 700 for costume 4, the same
            // prices buyCostumes charges. An owned costume has child i's child 0 hidden and child
            // 1 shown.
            for (int i = 1; i <= 4; i++)
            {
                if (PlayerPrefs.GetInt("p" + PlayerPrefs.GetInt("typePlayer") + "costume" + i) == 0)
                {
                    if (i != 4)
                    {
                        center2.transform.GetChild(i).GetChild(0).GetChild(1).GetComponent<Text>().text = "500";
                    }
                    else
                    {

                        center2.transform.GetChild(i).GetChild(0).GetChild(1).GetComponent<Text>().text = "700";

                    }
                }
                else if (PlayerPrefs.GetInt("p" + PlayerPrefs.GetInt("typePlayer") + "costume" + i) == 1)
                {

                    center2.transform.GetChild(i).GetChild(0).gameObject.SetActive(false);
                    center2.transform.GetChild(i).GetChild(1).gameObject.SetActive(true);


                }
            }
            // The child for the browsed costume choose2 is also activated; with choose2 at 0 this
            // is the child the ownership loop above never touches.
            center2.transform.GetChild(choose2).gameObject.SetActive(true);

            changeButtonsCostumes();

            chooseP.SetActive(false);

            chooseC.SetActive(true);

            // Setting isCost here tells btn_players to switch back to the character panel and
            // tells btn_skills to clear the flag when it hides this panel.
            isCost = true;
        }
        else
        {
            if (infoSkills.activeInHierarchy)
            {
                infoSkills.SetActive(false);
                chooseC.SetActive(true);
                isCost = true;
            }
            else if (chooseChest.activeInHierarchy)
            {

                chooseChest.SetActive(false);
                chooseC.SetActive(true);


            }
        }




        // The chest panel is hidden at the end whichever branch ran above.
        chooseChest.SetActive(false);
    }

    /// <summary>
    /// Switches each owned costume of the saved character to its owned button, using block offsets
    /// 0, 8, 16, 24 and 32 for characters 0–4. Unowned costumes are left as they are, and no button
    /// is switched back.
    /// </summary>
    void changeButtonsCostumes()
    {
        sound_btns();
        for (int i = 1; i <= 4; i++)
        {

            if (PlayerPrefs.GetInt("p" + PlayerPrefs.GetInt("typePlayer") + "costume" + i) == 1)
            {
                if (PlayerPrefs.GetInt("typePlayer") == 0)
                {
                    btncostumes[i - 1].SetActive(false);
                    btncostumes[i - 1 + 4].SetActive(true);
                }
                if (PlayerPrefs.GetInt("typePlayer") == 1)
                {
                    btncostumes[i - 1 + 8].SetActive(false);
                    btncostumes[i - 1 + 12].SetActive(true);
                }
                if (PlayerPrefs.GetInt("typePlayer") == 2)
                {
                    btncostumes[i - 1 + 16].SetActive(false);
                    btncostumes[i - 1 + 20].SetActive(true);
                }
                if (PlayerPrefs.GetInt("typePlayer") == 3)
                {
                    btncostumes[i - 1 + 24].SetActive(false);
                    btncostumes[i - 1 + 28].SetActive(true);
                }
                if (PlayerPrefs.GetInt("typePlayer") == 4)
                {
                    btncostumes[i - 1 + 32].SetActive(false);
                    btncostumes[i - 1 + 36].SetActive(true);

                }
            }
        }
    }

    /// <summary>
    /// Shows window1 and enables the Animator before calling Play, since a disabled Animator does
    /// not advance. btn_prishelecBack does the same with "menuCamera2".
    /// </summary>
    public void btn_prishelec()
    {
        sound_btns();
        window1.SetActive(true);
        bganim.GetComponent<Animator>().enabled = true;
        bganim.GetComponent<Animator>().Play("menuCamera");

    }


    public void btn_prishelecBack()
    {
        sound_btns();
        window1.SetActive(true);
        bganim.GetComponent<Animator>().enabled = true;
        bganim.GetComponent<Animator>().Play("menuCamera2");

    }

    /// <summary>
    /// Steps the carousel one character left, stopping at 0. The click sound plays even at the end,
    /// and actives runs only when the index actually changes.
    /// </summary>
    public void leftB()
    {
        sound_btns();
        if (choose > 0)
        {
            choose -= 1;
            actives();
        }

    }

    public void rightB()
    {
        sound_btns();
        if (choose < 4)

        {
            choose += 1;
            actives();
        }

    }

    /// <summary>
    /// Steps the browsed costume index within 0–4 and calls actives2; unlike leftB and rightB it
    /// plays no click sound.
    /// </summary>
    public void leftB2()
    {
        if (choose2 > 0)
        {
            choose2 -= 1;
            actives2();
        }

    }

    public void rightB2()
    {
        if (choose2 < 4)

        {
            choose2 += 1;
            actives2();
        }

    }



    /// <summary>
    /// The purchase sound plays whether or not anything is bought. Costumes 1–3 cost 500 and
    /// costume 4 costs 700; any other number buys nothing. The purchase is stored under the saved
    /// typePlayer, not the browsed choose. For example, with money 600, number 2 leaves 100 and
    /// sets costume2 to 1, while number 4 buys nothing.
    /// </summary>
    public void buyCostumes(int number)
    {
        buy.Play();
        if (PlayerPrefs.GetInt("money") >= 500 && (number == 1 || number == 2 || number == 3))
        {
            PlayerPrefs.SetInt("p" + PlayerPrefs.GetInt("typePlayer") + "costume" + number, 1);
            PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") - 500);
            // Only the btncostumes buttons are refreshed here; the price labels inside center2
            // keep their text until costume() rebuilds the panel.
            changeButtonsCostumes();
        }
        else
        {
            if (PlayerPrefs.GetInt("money") >= 700 && (number == 4))
            {
                PlayerPrefs.SetInt("p" + PlayerPrefs.GetInt("typePlayer") + "costume" + number, 1);
                PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") - 700);
                changeButtonsCostumes();
            }

        }



    }

    /// <summary>
    /// Charges pricePlayer as Update last set it for the browsed character and marks
    /// "player"+choose as owned. typePlayer is unchanged, so on the next frame Update shows the
    /// choose button for that character.
    /// </summary>
    public void btn_BuyPlayer()
    {
        buy.Play();
        if (PlayerPrefs.GetInt("money") >= pricePlayer)
        {
            PlayerPrefs.SetInt("player" + choose, 1);
            PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") - pricePlayer);

        }
    }

    /// <summary>
    /// Saves the browsed character as typePlayer and resets typeCostume to 0, the costume that has
    /// no ownership key. This way a costume equipped on another character does not carry over.
    /// </summary>
    public void btn_Choose()
    {
        sound_btns();
        center.transform.GetChild(choose).GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("choice");
        PlayerPrefs.SetInt("typePlayer", choose);
        PlayerPrefs.SetInt("typeCostume", 0);

    }

    /// <summary>
    /// Stores number as typeCostume and moves the single active marker to it; number indexes
    /// btncostumesLike, so it must be 0–4.
    /// </summary>
    public void btn_Choose2(int number)
    {
        sound_btns();

        PlayerPrefs.SetInt("typeCostume", number);
        for (int i = 0; i <= 4; i++)
        {

            btncostumesLike[i].SetActive(false);
        }
        btncostumesLike[number].SetActive(true);

    }




    /// <summary>
    /// Hides all five children of left, center and right, then reactivates only center's child for
    /// choose, so left and right stay fully hidden. The browsed armature plays "standart" unless it
    /// is the saved character, in which case it plays "choice".
    /// </summary>
    void actives()
    {
        for (int i = 0; i <= 4; i++)
        {
            left.transform.GetChild(i).gameObject.SetActive(false);
        }

        for (int i = 0; i <= 4; i++)
        {
            center.transform.GetChild(i).gameObject.SetActive(false);
        }
        center.transform.GetChild(choose).gameObject.SetActive(true);


        for (int i = 0; i <= 4; i++)
        {
            right.transform.GetChild(i).gameObject.SetActive(false);
        }


        if ((center.transform.GetChild(choose).gameObject.activeInHierarchy) && PlayerPrefs.GetInt("typePlayer") != choose)
            center.transform.GetChild(choose).GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("standart");
        else
            center.transform.GetChild(choose).GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("choice");

    }
    void actives2()
    {


    }


    /// <summary>
    /// Skill prices are 150, 250, 100, 200, 150 and 200 for skills 0–5, and each purchase adds one
    /// to "skill"+n. For example, money 220 with n 3 gives skill3 +1 and leaves 20 money. The label
    /// is rewritten even when nothing was bought, and n must be 0–5 because it indexes
    /// textSkillCount.
    /// </summary>
    public void btn_buySkills(int n)
    {
        buy.Play();
        if (n == 0 && PlayerPrefs.GetInt("money") >= 150)
        {
            PlayerPrefs.SetInt("skill" + n, PlayerPrefs.GetInt("skill" + n) + 1);
            PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") - 150);
        }
        else if (n == 1 && PlayerPrefs.GetInt("money") >= 250)
        {
            PlayerPrefs.SetInt("skill" + n, PlayerPrefs.GetInt("skill" + n) + 1);
            PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") - 250);
        }
        else if (n == 2 && PlayerPrefs.GetInt("money") >= 100)
        {
            PlayerPrefs.SetInt("skill" + n, PlayerPrefs.GetInt("skill" + n) + 1);
            PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") - 100);
        }
        else if (n == 3 && PlayerPrefs.GetInt("money") >= 200)
        {
            PlayerPrefs.SetInt("skill" + n, PlayerPrefs.GetInt("skill" + n) + 1);
            PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") - 200);
        }
        else if (n == 4 && PlayerPrefs.GetInt("money") >= 150)
        {
            PlayerPrefs.SetInt("skill" + n, PlayerPrefs.GetInt("skill" + n) + 1);
            PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") - 150);
        }
        else if (n == 5 && PlayerPrefs.GetInt("money") >= 200)
        {
            PlayerPrefs.SetInt("skill" + n, PlayerPrefs.GetInt("skill" + n) + 1);
            PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") - 200);
        }

        textSkillCount[n].GetComponent<Text>().text = "x "+PlayerPrefs.GetInt("skill" + n).ToString();
    }

    /// <summary>
    /// Opens the skills panel with tab pair 0/5 and hides the other panels. isCost is cleared only
    /// if the costume panel was open. Then all six skill counts are rewritten from PlayerPrefs.
    /// </summary>
    public void btn_skills()
    {
        sound_btns();
        for (int i = 5; i <= 9; i++)
        {
            buttonsRazdel[i].SetActive(false);
            buttonsRazdel[i - 5].SetActive(true);
        }

        buttonsRazdel[0].SetActive(false);
        buttonsRazdel[5].SetActive(true);

        infoSkills.SetActive(true);


        if (chooseP.activeInHierarchy) chooseP.SetActive(false);

        if (chooseC.activeInHierarchy) { chooseC.SetActive(false); isCost = false; }
        chooseChest.SetActive(false);
        chooseDonate.SetActive(false);
        for (int i = 0; i <= 5; i++)
        {
            textSkillCount[i].GetComponent<Text>().text = "x " + PlayerPrefs.GetInt("skill" + i).ToString();
        }
        
    }

    /// <summary>
    /// Opens the character section with tab pair 1/6, handling three cases. Leaving the skills
    /// panel restores whichever character panel isCost names. Leaving the costume panel shows the
    /// character panel, replays the saved costume's stand animation and clears isCost. Otherwise
    /// the character panel is simply shown.
    /// </summary>
    public void btn_players()
    {
        sound_btns();

        chooseChest.SetActive(false);
        chooseDonate.SetActive(false);
        btnSounds.SetActive(true);
        textMyMoney.SetActive(true);
        for (int i = 5; i <= 9; i++)
        {
            buttonsRazdel[i].SetActive(false);
            buttonsRazdel[i-5].SetActive(true);
        }

        buttonsRazdel[1].SetActive(false);
        buttonsRazdel[6].SetActive(true);


        if (infoSkills.activeInHierarchy)
        {
            Debug.Log("infoskill");
            infoSkills.SetActive(false);
            if (!isCost) chooseP.SetActive(true);
            else chooseC.SetActive(true);
        }
        else if (isCost)
        {
            chooseChest.SetActive(false);
            chooseDonate.SetActive(false);
            chooseP.SetActive(true);
            playerToCostume();
            chooseC.SetActive(false);
            isCost = false;

        }
        else
        {
            chooseP.SetActive(true);
            chooseChest.SetActive(false);
            chooseDonate.SetActive(false);

        }

    }

    /// <summary>
    /// Switches to the chest panel with tab pair 3/8, hiding the costume, character, donate and
    /// skills panels.
    /// </summary>
    public void btn_chest()
    {
        sound_btns();
        btnSounds.SetActive(true);
        textMyMoney.SetActive(true);
        for (int i = 5; i <= 9; i++)
        {
            buttonsRazdel[i].SetActive(false);
            buttonsRazdel[i - 5].SetActive(true);
        }

        buttonsRazdel[3].SetActive(false);
        buttonsRazdel[8].SetActive(true);


        chooseC.SetActive(false);
        chooseP.SetActive(false);
        chooseDonate.SetActive(false);
        infoSkills.SetActive(false);
        chooseChest.SetActive(true);
    }


    /// <summary>
    /// Switches to the donate panel with tab pair 4/9, hiding the other four panels.
    /// </summary>
    public void btn_donate()
    {
        sound_btns();
        btnSounds.SetActive(true);
        textMyMoney.SetActive(true);
        for (int i = 5; i <= 9; i++)
        {
            buttonsRazdel[i].SetActive(false);
            buttonsRazdel[i - 5].SetActive(true);
        }

        buttonsRazdel[4].SetActive(false);
        buttonsRazdel[9].SetActive(true);


        chooseC.SetActive(false);
        chooseP.SetActive(false);
        chooseDonate.SetActive(true);
        infoSkills.SetActive(false);
        chooseChest.SetActive(false);
    }

    /// <summary>
    /// Combines btn_prishelec's "menuCamera" animation with the same panel and tab switch as
    /// btn_donate.
    /// </summary>
    public void btn_donate2()
    {
        sound_btns();
        window1.SetActive(true);
        bganim.GetComponent<Animator>().enabled = true;
        bganim.GetComponent<Animator>().Play("menuCamera");
        


        btnSounds.SetActive(true);
        textMyMoney.SetActive(true);
        for (int i = 5; i <= 9; i++)
        {
            buttonsRazdel[i].SetActive(false);
            buttonsRazdel[i - 5].SetActive(true);
        }

        buttonsRazdel[4].SetActive(false);
        buttonsRazdel[9].SetActive(true);


        chooseC.SetActive(false);
        chooseP.SetActive(false);
        chooseDonate.SetActive(true);
        infoSkills.SetActive(false);
        chooseChest.SetActive(false);
    }

    /// <summary>
    /// Acts only when the browsed character is the saved one. typeCostume 0–3 maps to "stand" and
    /// "stand_br_1" through "stand_br_3". Costume 4 plays "stand_ex", except for character 3.
    /// Character 3 with costume 4, and any value above 4, falls through to "stand_br_ex".
    /// </summary>
    void playerToCostume()
    {
        if (PlayerPrefs.GetInt("typePlayer") == choose)
        {
            GameObject playerObj = GameObject.FindGameObjectWithTag("Player");
            if (PlayerPrefs.GetInt("typeCostume") == 0) playerObj.GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("stand");
            else if (PlayerPrefs.GetInt("typeCostume") == 1) playerObj.GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("stand_br_1");
            else if (PlayerPrefs.GetInt("typeCostume") == 2) playerObj.GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("stand_br_2");
            else if (PlayerPrefs.GetInt("typeCostume") == 3) playerObj.GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("stand_br_3");
            else if ((PlayerPrefs.GetInt("typeCostume") == 4) && (PlayerPrefs.GetInt("typePlayer") != 3)) playerObj.GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("stand_ex");
            else playerObj.GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("stand_br_ex");
        }
    }

    /// <summary>
    /// A chest costs 500 money. With less than that, only the purchase sound plays.
    /// </summary>
    public void btn_BuyChest()
    {
        buy.Play();
        if (PlayerPrefs.GetInt("money") >= 500)
        {
            // The back button is hidden only for a paid chest; finishChest shows it again.
            backMenuu.SetActive(false);
            PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") - 500);
            // The "buy" animation plays once, and the open button stays hidden until finishChest
            // shows it again.
            chestObj.GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("buy", 1);
            btnOpenChest.SetActive(false);

            // Invoke delays chestRandom by one second after the "buy" animation starts.
            Invoke("chestRandom", 1);
        }

    }

    /// <summary>
    /// Random.Range on ints excludes the upper bound, so numChest is 1–100. The bands give a skill
    /// on 1–70 (70%), a costume on 71–95 (25%) and a character on 96–100 (5%).
    /// </summary>
    void chestRandom()
    {
        chest.Play();
        int numChest = Random.Range(1, 101);
        int nkostume, kkostume;
        

       
        if (numChest >= 1 && numChest <= 70)
        {
            // The skill index is 0–5 and is added to that skill's count. The reward is shown as
            // child nSkill of a copy of chestinRandom, so that object's children 0–5 are skill
            // rewards, 6–25 costumes and 26–29 characters.
            int nSkill = Random.Range(0, 6);
            PlayerPrefs.SetInt("skill" + nSkill, PlayerPrefs.GetInt("skill" + nSkill) + 1);

            GameObject chestClone;
            // The copy goes at z -3 under the template's parent with its Animator enabled. It is
            // destroyed after 3 seconds, the same delay after which finishChest runs.
            chestClone = Instantiate(chestinRandom, new Vector3(chestinRandom.transform.position.x, chestinRandom.transform.position.y, -3), chestinRandom.transform.rotation);
            chestClone.transform.SetParent(chestinRandom.transform.parent.transform);
            chestClone.transform.GetChild(nSkill).gameObject.SetActive(true);
            chestClone.GetComponent<Animator>().enabled = true;
            Destroy(chestClone, 3);

        }
        else if (numChest >= 71 && numChest <= 95)
        {

            // Picks character 0–4 and costume 1–4; costume 0 is never drawn. The table gives
            // objNumber = 6 + 4 × nkostume + (kkostume − 1). For example, nkostume 2 and kkostume
            // 3 give 16.
            nkostume = Random.Range(0, 5);
            kkostume = Random.Range(1, 5);
            int objNumber = 6;

            if (nkostume == 0 && kkostume == 1) objNumber = 6;
            else if (nkostume == 0 && kkostume == 2) objNumber = 7;
            else if (nkostume == 0 && kkostume == 3) objNumber = 8;
            else if (nkostume == 0 && kkostume == 4) objNumber = 9;

            else if (nkostume == 1 && kkostume == 1) objNumber = 10;
            else if (nkostume == 1 && kkostume == 2) objNumber = 11;
            else if (nkostume == 1 && kkostume == 3) objNumber = 12;
            else if (nkostume == 1 && kkostume == 4) objNumber = 13;

            else if (nkostume == 2 && kkostume == 1) objNumber = 14;
            else if (nkostume == 2 && kkostume == 2) objNumber = 15;
            else if (nkostume == 2 && kkostume == 3) objNumber = 16;
            else if (nkostume == 2 && kkostume == 4) objNumber = 17;

            else if (nkostume == 3 && kkostume == 1) objNumber = 18;
            else if (nkostume == 3 && kkostume == 2) objNumber = 19;
            else if (nkostume == 3 && kkostume == 3) objNumber = 20;
            else if (nkostume == 3 && kkostume == 4) objNumber = 21;

            else if (nkostume == 4 && kkostume == 1) objNumber = 22;
            else if (nkostume == 4 && kkostume == 2) objNumber = 23;
            else if (nkostume == 4 && kkostume == 3) objNumber = 24;
            else if (nkostume == 4 && kkostume == 4) objNumber = 25;




            // The costume can belong to any character, not only the saved one. A costume already
            // owned is turned into a random skill instead.
            if (PlayerPrefs.GetInt("p" + nkostume + "costume" + kkostume) == 0)
            {
                GameObject chestClone;
                chestClone = Instantiate(chestinRandom, new Vector3(chestinRandom.transform.position.x, chestinRandom.transform.position.y, -3), chestinRandom.transform.rotation);
                chestClone.transform.SetParent(chestinRandom.transform.parent.transform);
                chestClone.transform.GetChild(objNumber).gameObject.SetActive(true);
                chestClone.GetComponent<Animator>().enabled = true;
                PlayerPrefs.SetInt("p" + nkostume + "costume" + kkostume, 1);
                Destroy(chestClone, 3);
            }
            else
            {
                int nSkill = Random.Range(0, 6);
                PlayerPrefs.SetInt("skill" + nSkill, PlayerPrefs.GetInt("skill" + nSkill) + 1);

                GameObject chestClone;
                chestClone = Instantiate(chestinRandom, new Vector3(chestinRandom.transform.position.x, chestinRandom.transform.position.y, -3), chestinRandom.transform.rotation);
                chestClone.transform.SetParent(chestinRandom.transform.parent.transform);
                chestClone.transform.GetChild(nSkill).gameObject.SetActive(true);
                chestClone.GetComponent<Animator>().enabled = true;
                Destroy(chestClone, 3);

            }

        }
        else if (numChest >= 96 && numChest <= 100)
        {
            // Character 2 has no entry in this table and objNumber stays 0, but player2 starts
            // owned on a new save, so that roll normally goes to the duplicate branch below.
            int nPlayer = Random.Range(0, 5);
            int objNumber = 0;

            if (nPlayer == 0) objNumber = 26;
            else if (nPlayer == 1) objNumber = 27;
            else if (nPlayer == 3) objNumber = 28;
            else if (nPlayer == 4) objNumber = 29;




            // An unowned character becomes owned; an owned one is turned into a random skill, as
            // in the costume band.
            if (PlayerPrefs.GetInt("player" + nPlayer) == 0)
            {
                PlayerPrefs.SetInt("player" + nPlayer, 1);
                GameObject chestClone;
                chestClone = Instantiate(chestinRandom, new Vector3(chestinRandom.transform.position.x, chestinRandom.transform.position.y, -3), chestinRandom.transform.rotation);
                chestClone.transform.SetParent(chestinRandom.transform.parent.transform);
                chestClone.transform.GetChild(objNumber).gameObject.SetActive(true);
                chestClone.GetComponent<Animator>().enabled = true;

                Destroy(chestClone, 3);
            }
            else
            {
                int nSkill = Random.Range(0, 6);
                PlayerPrefs.SetInt("skill" + nSkill, PlayerPrefs.GetInt("skill" + nSkill) + 1);

                GameObject chestClone;
                chestClone = Instantiate(chestinRandom, new Vector3(chestinRandom.transform.position.x, chestinRandom.transform.position.y, -3), chestinRandom.transform.rotation);
                chestClone.transform.SetParent(chestinRandom.transform.parent.transform);
                chestClone.transform.GetChild(nSkill).gameObject.SetActive(true);
                chestClone.GetComponent<Animator>().enabled = true;
                Destroy(chestClone, 3);

            }

        }

      

        Debug.Log(numChest);
        // finishChest runs 3 seconds after the reward is given, matching the lifetime of the
        // reward copy.
        Invoke("finishChest", 3);

    }

    /// <summary>
    /// Restores the back and open-chest buttons that btn_BuyChest hid and returns the chest
    /// armature to "stand".
    /// </summary>
    void finishChest()
    {
        backMenuu.SetActive(true);
        btnOpenChest.SetActive(true);
        chestObj.GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("stand");
    }

    /// <summary>
    /// Toggles "sound" between 0 (audible) and 1 (muted). The click plays before volume changes,
    /// and any other stored value leaves everything unchanged.
    /// </summary>
    public void btn_sound()
    {
        sound_btns();
        if(PlayerPrefs.GetInt("sound") == 0)
        {
            btnSounds.SetActive(false);
            btnsound2.SetActive(true);
            PlayerPrefs.SetInt("sound", 1);
            AudioListener.volume = 0;
        }
        else if(PlayerPrefs.GetInt("sound") == 1)
        {
            btnSounds.SetActive(true);
            btnsound2.SetActive(false);
            PlayerPrefs.SetInt("sound", 0);
            AudioListener.volume = 1;
        }
        Debug.Log(PlayerPrefs.GetInt("sound"));

    }

    /// <summary>
    /// Plays the shared click sound that almost every menu handler starts with.
    /// </summary>
    void sound_btns()
    {
        buttons.Play();
    }
}
