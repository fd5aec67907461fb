using UnityEngine;

/// <summary>
/// Skill buttons of the game scene: a bought skill n (PlayerPrefs "skill" + n) is spent and turned on
/// for 10 s. Skills 0 to 4 are one to five; skill 5 calls the helper (blocks.six).
/// </summary>
public class skills : MonoBehaviour
{
    // The sound sources, played by child index.
    public static GameObject sounds;
    public static bool one, two, three, four, five;

    void Start()
    {
        sounds = GameObject.Find("Sounds");
    }

    public void btn_skill(int n)
    {
        bool[] on = { one, two, three, four, five, blocks.six };
        if (PlayerPrefs.GetInt("skill" + n) > 0 && !on[n])
        {
            PlayerPrefs.SetInt("skill" + n, PlayerPrefs.GetInt("skill" + n) - 1);
            turn(n, true);
            Invoke("off" + n, 10f);
        }
    }

    void turn(int n, bool value)
    {
        if (n == 0) one = value;
        if (n == 1) two = value;
        if (n == 2) three = value;
        if (n == 3) four = value;
        if (n == 4) five = value;
        if (n == 5) blocks.six = value;
    }

    void off0() { turn(0, false); }
    void off1() { turn(1, false); }
    void off2() { turn(2, false); }
    void off3() { turn(3, false); }
    void off4() { turn(4, false); }
    void off5() { turn(5, false); }
}
