/*
 * Runs the main level. It spawns one randomly chosen block prefab at a time, plays its entry and
 * then its move animation, and spawns the next block one second after another class sets
 * blocks.isCreate. It also manages the pause window, a two-step tutorial shown until the
 * "newGameGame" preference changes, a mute toggle stored in the "sound" preference, and the score
 * label read from "score". Pausing and tutorial steps freeze play through Time.timeScale. Leaving
 * or replaying resets the shared static state before a scene loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class gameplay : MonoBehaviour
{
    public GameObject block;
    public GameObject clone;
    public GameObject block2;
    public GameObject block3;
    public GameObject block4;
    public GameObject pauseBtn;
    public GameObject pauseOkno;
    public GameObject pauseOtmena;
    public GameObject pauseZanogo;
    public GameObject pauseExit;
    public GameObject pauseImage;
    public GameObject textScore;

    public GameObject text1;
    public GameObject text2;
    public GameObject steps;
    public GameObject textStep;

    public GameObject btnSounds;
    public GameObject btnsound2;

    public GameObject preload;

    /// <summary>
    /// Counts down from 1 after each spawn; while it is between 0 and 0.05, the move animation is
    /// started.
    /// </summary>
    private float timer;
    public static int countBlocks = 0;
    public static int repeat;
    public static bool step;
    private int randomVid;
    private int randomStorona;
    /// <summary>
    /// The first close hides text1, and the second hides text2 and marks the tutorial as done.
    /// </summary>
    private int stepsClosed;

    void Start()
    {
        // The score restarts at 0 on every load of this level.
        PlayerPrefs.SetInt("score", 0);
        // The pause button and the first block both appear 1.3 s after load.
        Invoke("time2", 1.3f);
        Invoke("createBlock1", 1.3f);
        // The mute on blocks.swipe is skipped when that source is unset, while
        // AudioListener.volume below silences or restores all audio.
        if (PlayerPrefs.GetInt("sound") == 1 && blocks.swipe)
        {
            blocks.swipe.mute = true;
        }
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
        // Only a first run, with preference 0, shows the tutorial. Invoke uses scaled time, so
        // step2 at 4.9 s waits while step1 holds time at 0.
        if (PlayerPrefs.GetInt("newGameGame") == 0)
        {
            Invoke("step1", 3.2f);
            Invoke("step2", 4.9f);
        }
    }

    void textstep()
    {
        textStep.SetActive(true);
    }
    void textstep2()
    {
        textStep.SetActive(false);
    }
    void step1()
    {
        steps.SetActive(true);
        text1.SetActive(true);
        step = true; 
        Time.timeScale = 0; 
    }

    void step2()
    {
        steps.SetActive(true);
        text2.SetActive(true);
        step = true;  
        Time.timeScale = 0;   
    }

    void time()
    {
        Time.timeScale = 0;
    }

    void time2()
    {
        pauseBtn.SetActive(true);
    }

    /// <summary>
    /// Restores normal time. After the second close, "newGameGame" becomes 2, so later loads skip
    /// the tutorial.
    /// </summary>
    public void btn_steps()
    {
        step = false; 
        Time.timeScale = 1;   
        stepsClosed += 1;
        if (stepsClosed > 1)
        {
            PlayerPrefs.SetInt("newGameGame", 2);
            Debug.Log("end");
            pauseImage.SetActive(false);
            text2.SetActive(false);
        }
        else
        {
        pauseImage.SetActive(false);
        text1.SetActive(false);
        }
        steps.SetActive(false);
    }

    public void btn_pause()
    {
        pauseBtn.GetComponent<Animator>().Play("gamePause2");
        pauseOkno.GetComponent<Animator>().enabled = true;
        pauseOkno.GetComponent<Animator>().Play("gamePauseO1");
        pauseImage.SetActive(true);
        // Time stops half a second later, which leaves the pause window's opening animation time
        // to run.
        Invoke("time", 0.5f);
    }
    public void btn_exit()
    {
        preload.SetActive(true);
        // Time.timeScale is global and survives a scene load, so it is restored before leaving.
        Time.timeScale = 1;
        resetStatics();
        SceneManager.LoadScene(0);
    }
    public void btn_notpause()
    {
        // A resume within 0.5 s of the pause drops the pending stop of time.
        CancelInvoke("time");
        Time.timeScale = 1;
        pauseBtn.GetComponent<Animator>().Play("gamePause1");
        pauseOkno.GetComponent<Animator>().Play("gamePauseO2");
        pauseImage.SetActive(false);
    }
    public void btn_replay()
    {
        pauseOkno.SetActive(false);
        pauseImage.SetActive(false);
        preload.SetActive(true);
        Time.timeScale = 1;
        resetStatics();
        SceneManager.LoadScene(0);
        SceneManager.LoadScene(1);
    }
    void resetStatics()
    {
		// Static fields outlive a scene reload, so every one is reset here by hand before the
		// level is reloaded or left.
		playerAll.hp = 3;
		skills.one = false;
        skills.two = false;
        skills.three = false;
        skills.four = false;
        skills.five = false;
        blocks.six = false;				
        blocks.isRangeSup = false;
        countBlocks = 0;
		repeat = 0;
        blocks.isCamera = false;
        blocksStand.cold = 1;
    }

    void Update()
    {
        // During the first-run tutorial, the pause overlay tracks the step flag on every frame.
        if (PlayerPrefs.GetInt("newGameGame") == 0)
        {
            if (step == true)
            {
                pauseImage.SetActive(true);
            }
            else
            {
                pauseImage.SetActive(false);
            }
        }
        textScore.GetComponent<Text>().text = PlayerPrefs.GetInt("score").ToString();

        // Example: after a spawn sets timer to 1, it drops below 0.05 about 0.95 s later. The move
        // animation is started on each frame until timer goes below 0.
        if (timer >= 0f)
        {
            timer -= Time.deltaTime;
        }
        if (timer <= 0.05f && timer >= 0f)
        {
            if (randomStorona == 1)
            {
                clone.transform.GetChild(0).gameObject.GetComponent<Animator>().Play("blockMove");
            }
            else
            {
                clone.transform.GetChild(0).gameObject.GetComponent<Animator>().Play("blockMove2");
            }
        }

        // blocks.isCreate acts as a one-shot request, and clearing it stops createBlock1 from
        // being scheduled again on every frame.
        if (blocks.isCreate == true)
        {
            Invoke("createBlock1", 1f);
            blocks.isCreate = false;
        }

        // skills.three slows the current block's animator to 0.3 speed; otherwise it runs at
        // normal speed.
        if (skills.three == true)
        {
            clone.transform.GetChild(0).gameObject.GetComponent<Animator>().speed = 0.3f;
        }
        else
        {
            clone.transform.GetChild(0).gameObject.GetComponent<Animator>().speed = 1f;
        }
    }
    void createBlock1()
    {
        countBlocks += 1;
        // Integer Random.Range excludes the upper bound, so randomStorona is 1 or 2 and randomVid
        // is 1 to 4, and one of the four prefabs is always chosen.
        randomStorona = Random.Range(1, 3);
        randomVid = Random.Range(1, 5);
        if (randomVid == 1)
        {
            // Every prefab spawns at x 0 and z 0, taking its height from the first block template.
            clone = Instantiate(block, new Vector3(0, block.transform.position.y, 0), Quaternion.identity);
        }
        else if (randomVid == 2)
        {
            clone = Instantiate(block2, new Vector3(0, block.transform.position.y, 0), Quaternion.identity);
        }
        else if (randomVid == 3)
        {
            clone = Instantiate(block3, new Vector3(0, block.transform.position.y, 0), Quaternion.identity);
        }
        else if (randomVid == 4)
        {
            clone = Instantiate(block4, new Vector3(0, block.transform.position.y, 0), Quaternion.identity);
        }
        clone.SetActive(true);
        clone.transform.GetChild(0).gameObject.GetComponent<Animator>().enabled = true;
        // randomStorona picks the generate animation here and the matching move animation in
        // Update.
        if (randomStorona == 1)
        {
            clone.transform.GetChild(0).gameObject.GetComponent<Animator>().Play("blockGenerate");
        }
        else
        {
            clone.transform.GetChild(0).gameObject.GetComponent<Animator>().Play("blockGenerate2");
        }
        timer = 1f;
    }

    public void btn_sound()
    {
        // Toggles between 0 (sound on) and 1 (muted), storing the choice and applying it through
        // AudioListener.volume. Any other stored value leaves everything unchanged.
        if (PlayerPrefs.GetInt("sound") == 0)
        {
            btnSounds.SetActive(false);
            btnsound2.SetActive(true);
            PlayerPrefs.SetInt("sound", 1);
            AudioListener.volume = 0;
        }
        else if (PlayerPrefs.GetInt("sound") == 1)
        {
            btnSounds.SetActive(true);
            btnsound2.SetActive(false);
            PlayerPrefs.SetInt("sound", 0);
            AudioListener.volume = 1;
        }
        Debug.Log(PlayerPrefs.GetInt("sound"));
    }
}
