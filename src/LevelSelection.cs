/*
 * Drives a level-select screen from two PlayerPrefs integers: "Lock" holds how far the player may
 * go, and "Level" records the level chosen. Start reveals the first Lock entries of levelbtns.
 * Each handler compares Lock with its level number, then writes Level and starts loadlevel, which
 * saves the prefs a frame later and loads the matching dark1 to dark35 scene. A refused choice
 * schedules prepanel, which shows panel two seconds later. Both the coroutine and the delayed call
 * are started by name strings, so renaming loadlevel or prepanel breaks them without a compile
 * error.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using SmartLocalization;
using UnityEngine.SceneManagement;

/// <summary>
/// Holds no progress state of its own; every decision reads PlayerPrefs again at the moment it is
/// made, so changes written elsewhere are seen on the next tap.
/// </summary>
public class LevelSelection : MonoBehaviour {

    /// <summary>
    /// Activated by Load_chapter; nothing in this component deactivates it again.
    /// </summary>
    public GameObject chapter;
    /// <summary>
    /// Notice shown by prepanel when a stage is refused.
    /// </summary>
    public GameObject panel;
    /// <summary>
    /// Revealed in index order by Start: with Lock at 3, elements 0, 1 and 2 are activated and the
    /// rest keep whatever active state they have in the scene. The array needs at least Lock
    /// entries.
    /// </summary>
    public GameObject[] levelbtns;
    // Use this for initialization
    void Start () {
        // GetInt returns 0 for a missing key, so on a fresh install the loop body never runs and
        // no button is activated here.
        for (int i = 0; i < PlayerPrefs.GetInt("Lock"); i++)
        {
            levelbtns[i].SetActive(true);
        }
	}
    /// <summary>
    /// Runs after a handler has written Level, and turns that number into a scene name through a
    /// fixed chain of tests.
    /// </summary>
    IEnumerator loadlevel()
    {
        // StartCoroutine runs this body only up to the yield, so the caller finishes first. The
        // save and the scene load happen on the next frame, using whatever Level holds by then.
        yield return null;
        // Writes pending PlayerPrefs changes, including the Level just set, to storage before the
        // current scene is replaced.
        PlayerPrefs.Save();
        // Each branch reads Level again. Level 12, for example, fails eleven tests and loads
        // dark12. A value outside 1 to 35, including 0 from a missing key, matches no branch, so
        // the coroutine ends without loading anything.
        if (PlayerPrefs.GetInt("Level") == 1)
        {
            SceneManager.LoadScene("dark1");
        }
        else if (PlayerPrefs.GetInt("Level") == 2)
        {
            SceneManager.LoadScene("dark2");
        }
        else if (PlayerPrefs.GetInt("Level") == 3)
        {
            SceneManager.LoadScene("dark3");
        }
        else if (PlayerPrefs.GetInt("Level") == 4)
        {
            SceneManager.LoadScene("dark4");
        }
        else if (PlayerPrefs.GetInt("Level") == 5)
        {
            SceneManager.LoadScene("dark5");
        }
        else if (PlayerPrefs.GetInt("Level") == 6)
        {
            SceneManager.LoadScene("dark6");
        }
        else if (PlayerPrefs.GetInt("Level") == 7)
        {
            SceneManager.LoadScene("dark7");
        }
        else if (PlayerPrefs.GetInt("Level") == 8)
        {
            SceneManager.LoadScene("dark8");
        }
        else if (PlayerPrefs.GetInt("Level") == 9)
        {
            SceneManager.LoadScene("dark9");
        }
        else if (PlayerPrefs.GetInt("Level") == 10)
        {
            SceneManager.LoadScene("dark10");
        }
        else if (PlayerPrefs.GetInt("Level") == 11)
        {
            SceneManager.LoadScene("dark11");
        }
        else if (PlayerPrefs.GetInt("Level") == 12)
        {
            SceneManager.LoadScene("dark12");
        }
        else if (PlayerPrefs.GetInt("Level") == 13)
        {
            SceneManager.LoadScene("dark13");
        }
        else if (PlayerPrefs.GetInt("Level") == 14)
        {
            SceneManager.LoadScene("dark14");
        }
        else if (PlayerPrefs.GetInt("Level") == 15)
        {
            SceneManager.LoadScene("dark15");
        }
        else if (PlayerPrefs.GetInt("Level") == 16)
        {
            SceneManager.LoadScene("dark16");
        }
        else if (PlayerPrefs.GetInt("Level") == 17)
        {
            SceneManager.LoadScene("dark17");
        }
        else if (PlayerPrefs.GetInt("Level") == 18)
        {
            SceneManager.LoadScene("dark18");
        }
        else if (PlayerPrefs.GetInt("Level") == 19)
        {
            SceneManager.LoadScene("dark19");
        }
        else if (PlayerPrefs.GetInt("Level") == 20)
        {
            SceneManager.LoadScene("dark20");
        }
        else if (PlayerPrefs.GetInt("Level") == 21)
        {
            SceneManager.LoadScene("dark21");
        }
        else if (PlayerPrefs.GetInt("Level") == 22)
        {
            SceneManager.LoadScene("dark22");
        }
        else if (PlayerPrefs.GetInt("Level") == 23)
        {
            SceneManager.LoadScene("dark23");
        }
        else if (PlayerPrefs.GetInt("Level") == 24)
        {
            SceneManager.LoadScene("dark24");
        }
        else if (PlayerPrefs.GetInt("Level") == 25)
        {
            SceneManager.LoadScene("dark25");
        }
        else if (PlayerPrefs.GetInt("Level") == 26)
        {
            SceneManager.LoadScene("dark26");
        }
        else if (PlayerPrefs.GetInt("Level") == 27)
        {
            SceneManager.LoadScene("dark27");
        }
        else if (PlayerPrefs.GetInt("Level") == 28)
        {
            SceneManager.LoadScene("dark28");
        }
        else if (PlayerPrefs.GetInt("Level") == 29)
        {
            SceneManager.LoadScene("dark29");
        }
        else if (PlayerPrefs.GetInt("Level") == 30)
        {
            SceneManager.LoadScene("dark30");
        }
        else if (PlayerPrefs.GetInt("Level") == 31)
        {
            SceneManager.LoadScene("dark31");
        }
        else if (PlayerPrefs.GetInt("Level") == 32)
        {
            SceneManager.LoadScene("dark32");
        }
        else if (PlayerPrefs.GetInt("Level") == 33)
        {
            SceneManager.LoadScene("dark33");
        }
        else if (PlayerPrefs.GetInt("Level") == 34)
        {
            SceneManager.LoadScene("dark34");
        }
        else if (PlayerPrefs.GetInt("Level") == 35)
        {
            // Level 35 is the last mapped value, and s7level5 is the only handler that sets it.
            SceneManager.LoadScene("dark35");
        }

    }
    /// <summary>
    /// The first level has no Lock test, so it can always be started, even when Lock is 0 or
    /// missing.
    /// </summary>
    public void s1level1()
    {
        PlayerPrefs.SetInt("Level", 1);
        // The coroutine is found by this string, which must match the loadlevel method name
        // exactly.
        StartCoroutine("loadlevel");
    }
    /// <summary>
    /// Every later handler keeps one rule: level N opens only when Lock is greater than N minus 1,
    /// that is, at least N. With Lock at 2 this handler loads level 2, while s1level3 still
    /// refuses.
    /// </summary>
    public void s1level2()
    {
        if (PlayerPrefs.GetInt("Lock") > 1)
        {
            PlayerPrefs.SetInt("Level", 2);
            StartCoroutine("loadlevel");
        }
        else
        {
            // The delay is in seconds, so the notice appears two seconds after the refused tap.
            // Level is left unchanged and no scene loads.
            Invoke("prepanel", 2);
        }
    }
    public void s1level3()
    {
        if (PlayerPrefs.GetInt("Lock") > 2)
        {
            PlayerPrefs.SetInt("Level", 3);
            StartCoroutine("loadlevel");
        }
        else
        {
            Invoke("prepanel", 2);
        }
    }
    public void s1level4()
    {
        if (PlayerPrefs.GetInt("Lock") > 3)
        {
            PlayerPrefs.SetInt("Level", 4);
            StartCoroutine("loadlevel");
        }
        else
        {
            Invoke("prepanel", 2);
        }
    }
    public void s1level5()
    {
        if (PlayerPrefs.GetInt("Lock") > 4)
        {
            PlayerPrefs.SetInt("Level", 5);
            StartCoroutine("loadlevel");
        }
        else
        {
            Invoke("prepanel", 2);
        }
    }
    public void s2level1()
    {
        // Level 6 needs two things: Lock of at least 6, and the trial key equal to exactly 1. A
        // missing trial key reads as 0, so this level stays refused even when Lock is high.
        if (PlayerPrefs.GetInt("Lock") > 5 && PlayerPrefs.GetInt("trial") == 1)
        {
            PlayerPrefs.SetInt("Level", 6);
            StartCoroutine("loadlevel");
        }
        else
        {
            Invoke("prepanel", 2);
        }
    }
    /// <summary>
    /// From here on, the handlers test Lock only, with no trial check.
    /// </summary>
    public void s2level2()
    {
        if (PlayerPrefs.GetInt("Lock") > 6)
        {
            PlayerPrefs.SetInt("Level", 7);
            StartCoroutine("loadlevel");
        }
        else
        {
            Invoke("prepanel", 2);
        }
    }
    public void s2level3()
    {
        if (PlayerPrefs.GetInt("Lock") > 7)
        {
            PlayerPrefs.SetInt("Level", 8);
            StartCoroutine("loadlevel");
        }
        else
        {
            Invoke("prepanel", 2);
        }
    }
    public void s2level4()
    {
        if (PlayerPrefs.GetInt("Lock") > 8)
        {
            PlayerPrefs.SetInt("Level", 9);
            StartCoroutine("loadlevel");
        }
        else
        {
            Invoke("prepanel", 2);
        }
    }
    public void s2level5()
    {
        if (PlayerPrefs.GetInt("Lock") > 9)
        {
            PlayerPrefs.SetInt("Level", 10);
            StartCoroutine("loadlevel");
        }
        else
        {
            Invoke("prepanel", 2);
        }
    }
    /// <summary>
    /// Handler sXlevelY sets Level to 5 × (X − 1) + Y and needs Lock above that value minus 1. For
    /// example, s3level1 gives 5 × 2 + 1 = 11 and needs Lock above 10.
    /// </summary>
    public void s3level1()
    {
        if (PlayerPrefs.GetInt("Lock") > 10)
        {
            PlayerPrefs.SetInt("Level", 11);
            StartCoroutine("loadlevel");
        }
        else
        {
            Invoke("prepanel", 2);
        }
    }
    public void s3level2()
    {
        if (PlayerPrefs.GetInt("Lock") > 11)
        {
            PlayerPrefs.SetInt("Level", 12);
            StartCoroutine("loadlevel");
        }
        else
        {
            Invoke("prepanel", 2);
        }
    }
    public void s3level3()
    {
        if (PlayerPrefs.GetInt("Lock") > 12)
        {
            PlayerPrefs.SetInt("Level", 13);
            StartCoroutine("loadlevel");
        }
        else
        {
            Invoke("prepanel", 2);
        }
    }
    public void s3level4()
    {
        if (PlayerPrefs.GetInt("Lock") > 13)
        {
            PlayerPrefs.SetInt("Level", 14);
            StartCoroutine("loadlevel");
        }
        else
        {
            Invoke("prepanel", 2);
        }
    }
    public void s3level5()
    {
        if (PlayerPrefs.GetInt("Lock") > 14)
        {
            PlayerPrefs.SetInt("Level", 15);
            StartCoroutine("loadlevel");
        }
        else
        {
            Invoke("prepanel", 2);
        }
    }
    /// <summary>
    /// Stage four covers levels 16 to 20. Here Lock must be at least 16, which the same Lock also
    /// reveals in Start as levelbtns entries 0 to 15.
    /// </summary>
    public void s4level1()
    {
        if (PlayerPrefs.GetInt("Lock") > 15)
        {
            PlayerPrefs.SetInt("Level", 16);
            StartCoroutine("loadlevel");
        }
        else
        {
            Invoke("prepanel", 2);
        }
    }
    public void s4level2()
    {
        if (PlayerPrefs.GetInt("Lock") > 16)
        {
            PlayerPrefs.SetInt("Level", 17);
            StartCoroutine("loadlevel");
        }
        else
        {
            Invoke("prepanel", 2);
        }
    }
    public void s4level3()
    {
        if (PlayerPrefs.GetInt("Lock") > 17)
        {
            PlayerPrefs.SetInt("Level", 18);
            StartCoroutine("loadlevel");
        }
        else
        {
            Invoke("prepanel", 2);
        }
    }
    public void s4level4()
    {
        if (PlayerPrefs.GetInt("Lock") > 18)
        {
            PlayerPrefs.SetInt("Level", 19);
            StartCoroutine("loadlevel");
        }
        else
        {
            Invoke("prepanel", 2);
        }
    }
    public void s4level5()
    {
        if (PlayerPrefs.GetInt("Lock") > 19)
        {
            PlayerPrefs.SetInt("Level", 20);
            StartCoroutine("loadlevel");
        }
        else
        {
            Invoke("prepanel", 2);
        }
    }
    /// <summary>
    /// Stage five covers levels 21 to 25. As elsewhere, a refusal only schedules prepanel and
    /// writes nothing to PlayerPrefs.
    /// </summary>
    public void s5level1()
    {
        if (PlayerPrefs.GetInt("Lock") > 20)
        {
            PlayerPrefs.SetInt("Level", 21);
            StartCoroutine("loadlevel");
        }
        else
        {
            Invoke("prepanel", 2);
        }
    }
    public void s5level2()
    {
        if (PlayerPrefs.GetInt("Lock") > 21)
        {
            PlayerPrefs.SetInt("Level", 22);
            StartCoroutine("loadlevel");
        }
        else
        {
            Invoke("prepanel", 2);
        }
    }
    public void s5level3()
    {
        if (PlayerPrefs.GetInt("Lock") > 22)
        {
            PlayerPrefs.SetInt("Level", 23);
            StartCoroutine("loadlevel");
        }
        else
        {
            Invoke("prepanel", 2);
        }
    }
    public void s5level4()
    {
        if (PlayerPrefs.GetInt("Lock") > 23)
        {
            PlayerPrefs.SetInt("Level", 24);
            StartCoroutine("loadlevel");
        }
        else
        {
            Invoke("prepanel", 2);
        }
    }
    public void s5level5()
    {
        if (PlayerPrefs.GetInt("Lock") > 24)
        {
            PlayerPrefs.SetInt("Level", 25);
            StartCoroutine("loadlevel");
        }
        else
        {
            Invoke("prepanel", 2);
        }
    }
    public void s6level1()
    {
        if (PlayerPrefs.GetInt("Lock") > 25)
        {
            PlayerPrefs.SetInt("Level", 26);
            StartCoroutine("loadlevel");
        }
        else
        {
            Invoke("prepanel", 2);
        }
    }
    public void s6level2()
    {
        if (PlayerPrefs.GetInt("Lock") > 26)
        {
            PlayerPrefs.SetInt("Level", 27);
            StartCoroutine("loadlevel");
        }
        else
        {
            Invoke("prepanel", 2);
        }
    }
    /// <summary>
    /// Worked case: s6level3 gives 5 × 5 + 3 = 28, so it needs Lock of at least 28 and loads
    /// dark28.
    /// </summary>
    public void s6level3()
    {
        if (PlayerPrefs.GetInt("Lock") > 27)
        {
            PlayerPrefs.SetInt("Level", 28);
            StartCoroutine("loadlevel");
        }
        else
        {
            Invoke("prepanel", 2);
        }
    }
    public void s6level4()
    {
        if (PlayerPrefs.GetInt("Lock") > 28)
        {
            PlayerPrefs.SetInt("Level", 29);
            StartCoroutine("loadlevel");
        }
        else
        {
            Invoke("prepanel", 2);
        }
    }
    public void s6level5()
    {
        if (PlayerPrefs.GetInt("Lock") > 29)
        {
            PlayerPrefs.SetInt("Level", 30);
            StartCoroutine("loadlevel");
        }
        else
        {
            Invoke("prepanel", 2);
        }
    }
    public void s7level1()
    {
        if (PlayerPrefs.GetInt("Lock") > 30)
        {
            PlayerPrefs.SetInt("Level", 31);
            StartCoroutine("loadlevel");
        }
        else
        {
            Invoke("prepanel", 2);
        }
    }
    public void s7level2()
    {
        if (PlayerPrefs.GetInt("Lock") > 31)
        {
            PlayerPrefs.SetInt("Level", 32);
            StartCoroutine("loadlevel");
        }
        else
        {
            Invoke("prepanel", 2);
        }
    }
    public void s7level3()
    {
        if (PlayerPrefs.GetInt("Lock") > 32)
        {
            PlayerPrefs.SetInt("Level", 33);
            StartCoroutine("loadlevel");
        }
        else
        {
            Invoke("prepanel", 2);
        }
    }
    public void s7level4()
    {
        if (PlayerPrefs.GetInt("Lock") > 33)
        {
            PlayerPrefs.SetInt("Level", 34);
            StartCoroutine("loadlevel");
        }
        else
        {
            Invoke("prepanel", 2);
        }
    }
    /// <summary>
    /// This is the highest handler. It needs Lock of at least 35, and Level 35 is the last value
    /// loadlevel maps to a scene.
    /// </summary>
    public void s7level5()
    {
        if (PlayerPrefs.GetInt("Lock") > 34)
        {
            PlayerPrefs.SetInt("Level", 35);
            StartCoroutine("loadlevel");
        }
        else
        {
            Invoke("prepanel", 2);
        }
    }
    /// <summary>
    /// Only activates chapter; no PlayerPrefs are read or written here.
    /// </summary>
    public void Load_chapter()
    {
        chapter.SetActive(true);
    }
    /// <summary>
    /// Reached only through the delayed Invoke calls in refused handlers. It shows panel but never
    /// hides it, so further refusals just activate an object that is already active.
    /// </summary>
    void prepanel()
    {
        panel.SetActive(true);
    }
}
