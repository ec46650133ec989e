/*
 * Drives the main menu scene: it restores the saved score and sound setting, shows the vehicle
 * preview for the current VN, and lets the player buy and choose one of three vehicles and a level
 * before the Levels scene loads after a delay. Choices pass to gameplay through the static fields
 * levelnum and PradoSelected. Results come back through Gamemanager's static nextl and menu flags,
 * which Update reads once after returning here to open the right panel and record the highest
 * unlocked level in PlayerPrefs. Screens are entries of Panels switched on and off, and most
 * button handlers also play the menu click.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUIManager : MonoBehaviour
{
    public int GameScore;
    public GameObject[] Panels;
    /// <summary>
    /// Level number chosen in Onlvlselect, counted from 1: Gamemanager.Start activates
    /// levels[levelnum - 1], and Update here enables level button child levelnum, which is the
    /// button after the finished level's own.
    /// </summary>
    public static int levelnum;
    public GameObject[] SoundBtn;
    public GameObject[] vehicles;
    public GameObject[] vehiclesnNavBtn;
    public GameObject[] VehicleSlectBtn;
    public static int VN;
    /// <summary>
    /// Last VN whose preview Update drew. Update redraws only when VN differs from it, so the
    /// per-frame check sets the objects once per change rather than on every frame. Starting at -1
    /// makes the first frame with VN 1–3 draw.
    /// </summary>
    private int drawnVN = -1;
    public Text GameScoreText;
    /// <summary>
    /// Vehicle chosen in PradoSelection (1–3). It is static, so it keeps its value through the
    /// scene load, and Gamemanager.Start reads it to pick which car to enable and give to the
    /// camera.
    /// </summary>
    public static int PradoSelected;
    public static bool FreeCash;
    public AudioSource menubtn;
    public AudioClip MENUBTN;

    void Start()
    {
        Time.timeScale = 1;
        Panels[5].SetActive(true);
        Panels[7].SetActive(true);
        GameScore = PlayerPrefs.GetInt("GameScore", 0);
        GameScoreText.text = PlayerPrefs.GetInt("GameScore", 0).ToString();
        Debug.Log(GameScore);
        // Ad calls are skipped once the removeads key is nonzero.
        if (PlayerPrefs.GetInt("removeads", 0) == 0)
        {
            AdsManager.Instance.nativeaddLarge();
            AdsManager.Instance.nativeaddsmall();
        }
        AdsManager.Instance.NativeaSmalldestroy();
        AdsManager.Instance.HideBanner();
        // The sound key is 0 when never set, 2 after the Soundon button and 3 after Soundoff.
        // Values 0 and 3 unpause the listener and show SoundBtn[0], and 2 pauses it and shows
        // SoundBtn[1]. Any other stored value matches no branch and leaves the current state.
        if (PlayerPrefs.GetInt("sound", 0) == 0)
        {
            AudioListener.pause = false;
            SoundBtn[1].SetActive(false);
            SoundBtn[0].SetActive(true);
        }
        if (PlayerPrefs.GetInt("sound", 0) == 2)
        {
            AudioListener.pause = true;
            SoundBtn[0].SetActive(false);
            SoundBtn[1].SetActive(true);
        }
        if (PlayerPrefs.GetInt("sound", 0) == 3)
        {
            AudioListener.pause = false;
            SoundBtn[1].SetActive(false);
            SoundBtn[0].SetActive(true);
        }
    }

    public void rewarded()
    {
        FreeCash = true;
        AdsManager.Instance.ShowRewardedUnityApplovinNew();
        menubtn.PlayOneShot(MENUBTN);
    }

    // Update is called once per frame
    void Update()
    {
        // While Panels[4], opened by Play, is showing, the AdsManager destroy calls run on every
        // frame.
        if (Panels[4].activeSelf)
        {
            AdsManager.Instance.Nativealargedestroy();
            AdsManager.Instance.NativeaSmalldestroy();
        }
        // The main panel hides all three vehicle models on each frame it is active.
        if (Panels[0].activeSelf)
        {
            vehicles[0].SetActive(false);
            vehicles[1].SetActive(false);
            vehicles[2].SetActive(false);
        }
        // Preview redraw, limited to the MainMenu scene. VN 1 shows only navigation button [1], VN
        // 3 only [0], and VN 2 both, so each end of the 1–3 range offers a single direction.
        if (Application.loadedLevelName == "MainMenu")
        {
            if (VN == 1 && VN != drawnVN)
            {
                vehicles[0].SetActive(true);
                vehicles[1].SetActive(false);
                vehicles[2].SetActive(false);
                VehicleSlectBtn[0].SetActive(true);
                VehicleSlectBtn[1].SetActive(false);
                VehicleSlectBtn[2].SetActive(false);
                vehiclesnNavBtn[1].SetActive(true);
                vehiclesnNavBtn[0].SetActive(false);
                VehicleSlectBtn[3].SetActive(false);
                VehicleSlectBtn[4].SetActive(false);
                drawnVN = VN;

            }
            else if (VN == 2 && VN != drawnVN)
            {
                vehicles[0].SetActive(false);
                vehicles[1].SetActive(true);
                vehicles[2].SetActive(false);
                VehicleSlectBtn[0].SetActive(false);
                VehicleSlectBtn[1].SetActive(true);
                VehicleSlectBtn[2].SetActive(false);
                // Unlocked2 reaches 2 only through UnlockBtn. Below that, the vehicle-2 purchase
                // prompt VehicleSlectBtn[3] is shown instead of enabling the tagged select button.
                // FindGameObjectWithTag finds only active objects, so the tagged button must be
                // active in this view.
                if(PlayerPrefs.GetInt("Unlocked2", 0)>= 2)
                {
                    GameObject.FindGameObjectWithTag("Vehicle2").GetComponent<Button>().interactable = true;
                    VehicleSlectBtn[4].SetActive(false);
                }
                if (PlayerPrefs.GetInt("Unlocked2", 0) < 2)
                {
                    VehicleSlectBtn[3].SetActive(true);
                    VehicleSlectBtn[4].SetActive(false);
                }
                drawnVN = VN;
                vehiclesnNavBtn[1].SetActive(true);
                vehiclesnNavBtn[0].SetActive(true);
            }
            else if (VN == 3 && VN != drawnVN)
            {
                vehicles[0].SetActive(false);
                vehicles[1].SetActive(false);
                vehicles[2].SetActive(true);
                VehicleSlectBtn[0].SetActive(false);
                VehicleSlectBtn[1].SetActive(false);
                VehicleSlectBtn[2].SetActive(true);
                // Same check for vehicle 3, whose purchase prompt is VehicleSlectBtn[4].
                if (PlayerPrefs.GetInt("Unlocked3", 0)>= 2)
                {
                    GameObject.FindGameObjectWithTag("Vehicle3").GetComponent<Button>().interactable = true;
                    VehicleSlectBtn[3].SetActive(false);
                }
                if (PlayerPrefs.GetInt("Unlocked3", 0) < 2)
                {
                    VehicleSlectBtn[3].SetActive(false);
                    VehicleSlectBtn[4].SetActive(true);
                }
                drawnVN = VN;
                vehiclesnNavBtn[1].SetActive(false);
                vehiclesnNavBtn[0].SetActive(true);
            }
        }
        // Runs once per return from gameplay: Gamemanager sets nextl, and clearing it here stops
        // the block from repeating. With menu false (set by nextlevel) the level panel opens and
        // the next level's button is enabled. With menu true (set by Home) the main panel returns,
        // the flag is reset and progress is only recorded.
        if (Gamemanager.nextl)
        {
            Gamemanager.nextl = false;
            if (Gamemanager.menu == false)
            {
                Panels[0].SetActive(false);
                Panels[1].SetActive(true);
                // Unlock only grows. Example: finishing level 3 gives levelnum 3, which enables
                // child 3 (the fourth button) and stores Unlock = 3 if the stored value was lower.
                if (PlayerPrefs.GetInt("Unlock", 0) < levelnum)
                {
                    GameObject.FindGameObjectWithTag("Levels").transform.GetChild(levelnum).GetComponent<Button>().interactable = true;
                    PlayerPrefs.SetInt("Unlock", levelnum);
                }
            }
            if (Gamemanager.menu == true)
            {
                Panels[0].SetActive(true);
                Panels[1].SetActive(false);
                Gamemanager.menu = false;
                if (PlayerPrefs.GetInt("Unlock", 0) < levelnum)
                {
                    PlayerPrefs.SetInt("Unlock", levelnum);
                }
            }
        }
        // While the level panel is open, buttons 0 through Unlock are enabled on every frame. With
        // Unlock 3 that is four buttons, and with the key unset only the first. The Levels object
        // needs at least Unlock + 1 children.
        if (PlayerPrefs.GetInt("Unlock")>= PlayerPrefs.GetInt("Unlock", 0)&&Panels[1].activeSelf)
        {
            for (int i = 0; i <= PlayerPrefs.GetInt("Unlock", 0); i++)
            {
                GameObject.FindGameObjectWithTag("Levels").transform.GetChild(i).GetComponent<Button>().interactable = true;
            }
        }
    }

    /// <summary>
    /// btn must match one of these literal strings exactly; an unmatched string does nothing.
    /// </summary>
    public void Buttons(string btn)
    {
        if (btn == "Play")
        {
            VN = 1;
            // drawnVN is set to a value different from VN so the next Update redraws vehicle 1.
            drawnVN = 2;
            Debug.Log(VN);
            Panels[0].SetActive(false);
            Panels[4].SetActive(true);
            Panels[8].SetActive(true);
            Panels[6].SetActive(false);
            Panels[7].SetActive(false);
            
            menubtn.PlayOneShot(MENUBTN);


        }
        if (btn == "Back Button")
        {
            Panels[1].SetActive(false);
            Panels[0].SetActive(true);
            Panels[6].SetActive(true);
            Panels[7].SetActive(true);
            Panels[4].SetActive(false);
            Panels[8].SetActive(false);
 
            // Re-reads the stored score so that purchases and gameplay earnings made since Start
            // are shown.
            GameScore = PlayerPrefs.GetInt("GameScore", 0);
            GameScoreText.text = PlayerPrefs.GetInt("GameScore", 0).ToString();
            menubtn.PlayOneShot(MENUBTN);


        }
        // Quit opens the confirmation panel Panels[2], and the yes and no buttons handle the
        // answer.
        if (btn == "Quit")
        {
            Panels[6].SetActive(true);
            Panels[7].SetActive(true);
            menubtn.PlayOneShot(MENUBTN);

            if (PlayerPrefs.GetInt("removeads", 0) == 0)
            {

                AdsManager.Instance.ShowApplovinStartapp();
            }
            if (PlayerPrefs.GetInt("removeads", 0) == 0)
            {

                AdsManager.Instance.nativeaddsmall();
            }
            if (PlayerPrefs.GetInt("removeads", 0) == 0)
            {

                AdsManager.Instance.nativeaddLarge();
            }
            Panels[0].SetActive(false);
            Panels[2].SetActive(true);

        }
        if (btn == "no")
        {
            Panels[0].SetActive(true);
            Panels[2].SetActive(false);
            menubtn.PlayOneShot(MENUBTN);


        }
        if (btn == "yes")
        {
            Application.Quit();
            menubtn.PlayOneShot(MENUBTN);

        }
    }

    public void levelload()
    {
        Application.LoadLevel("Levels");
    }

    /// <summary>
    /// Called by a level button with its number, counted from 1. Panels[3] shows while Invoke waits
    /// 2.5 seconds of scaled time before levelload loads the Levels scene. The string passed to
    /// Invoke must match the method name levelload.
    /// </summary>
    public void Onlvlselect(int lvlnum)
    {
        menubtn.PlayOneShot(MENUBTN);

        if (PlayerPrefs.GetInt("removeads", 0) == 0)
        {

           AdsManager.Instance.ShowInterstitial();
        }
        levelnum = lvlnum;
        Panels[3].SetActive(true);
        Panels[1].SetActive(false);
        Invoke("levelload", 2.5f);

    }

    public void RateUs()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.offroadpark");
        menubtn.PlayOneShot(MENUBTN);


    }
    public void Gif1()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.bowshooter");
        menubtn.PlayOneShot(MENUBTN);


    }
    /// <summary>
    /// The Soundon button pauses the listener and stores 2, and Soundoff unpauses it and stores 3.
    /// Start maps the same values back, so the choice persists across launches.
    /// </summary>
    public void sound(string btn)
    {
        if (btn == "Soundon")
        {
            menubtn.PlayOneShot(MENUBTN);
            AudioListener.pause = true;
            SoundBtn[0].SetActive(false);
            SoundBtn[1].SetActive(true);
            PlayerPrefs.SetInt("sound", 2);
        }
        if (btn == "Soundoff")
        {
            menubtn.PlayOneShot(MENUBTN);
            AudioListener.pause = false;
            SoundBtn[1].SetActive(false);
            SoundBtn[0].SetActive(true);
            PlayerPrefs.SetInt("sound", 3);
        }
    }

    /// <summary>
    /// Returns from the level panel or vehicle screen to the main panel and refreshes the shown
    /// score.
    /// </summary>
    public void back()
    {


        menubtn.PlayOneShot(MENUBTN);
        if (PlayerPrefs.GetInt("removeads", 0) == 0)
        {

            AdsManager.Instance.ShowApplovinStartapp();
        }
        Panels[0].SetActive(true);
        Panels[1].SetActive(false);
        Panels[6].SetActive(true);
        Panels[7].SetActive(true);
        Panels[4].SetActive(false);
        GameScore = PlayerPrefs.GetInt("GameScore", 0);
        GameScoreText.text = PlayerPrefs.GetInt("GameScore", 0).ToString();


    }

    /// <summary>
    /// A swipe only moves VN up or down by one, and Update picks up the change and redraws on the
    /// next frame. The not-enough-points message VehicleSlectBtn[5] is hidden on each swipe.
    /// </summary>
    public void Vehicleselection(string btnname)
    {
        menubtn.PlayOneShot(MENUBTN);
        if (btnname == "SwipeRight")
        {
            

            VN++;
            VehicleSlectBtn[5].SetActive(false);
        }
        if (btnname == "SwipeLeft")
        {
           

            VN--;
            VehicleSlectBtn[5].SetActive(false);
        }
    }

    /// <summary>
    /// Each button stores its number in PradoSelected, closes the vehicle screen, opens the level
    /// panel and hides the three previews. The three branches differ only in the stored value.
    /// </summary>
    public void PradoSelection(string btnname)
    {
        menubtn.PlayOneShot(MENUBTN);
        if (btnname == "Prado1")
        {
            PradoSelected = 1;
            Panels[1].SetActive(true);
            Panels[4].SetActive(false);
            Panels[6].SetActive(true);
            Panels[7].SetActive(true);
            Panels[8].SetActive(false);
            vehicles[0].SetActive(false);
            vehicles[1].SetActive(false);
            vehicles[2].SetActive(false);

        }
        if (btnname == "Prado2")
        {
            PradoSelected =2;
            Panels[1].SetActive(true);
            Panels[4].SetActive(false);
            Panels[6].SetActive(true);
            Panels[7].SetActive(true);
            Panels[8].SetActive(false);
            vehicles[0].SetActive(false);
            vehicles[1].SetActive(false);
            vehicles[2].SetActive(false);

        }
        if (btnname == "Prado3")
        {
            PradoSelected =3;
            Panels[1].SetActive(true);
            Panels[4].SetActive(false);
            Panels[6].SetActive(true);
            Panels[7].SetActive(true);
            Panels[8].SetActive(false);
            vehicles[0].SetActive(false);
            vehicles[1].SetActive(false);
            vehicles[2].SetActive(false);

        }
    }
    /// <summary>
    /// Buys vehicle 2 for 10000 or vehicle 3 for 20000 score points. Example: buying vehicle 2 with
    /// 12000 points leaves 2000 and stores Unlocked2 = 2, the value Update checks. With too few
    /// points nothing is spent and VehicleSlectBtn[5] is shown.
    /// </summary>
    public void UnlockBtn(string btn)
    {
        menubtn.PlayOneShot(MENUBTN);
        int amt = PlayerPrefs.GetInt("GameScore", 0);
        if (btn == "vehcile2")
        {
            if (amt >= 10000)
            {
                amt = amt - 10000;
                PlayerPrefs.SetInt("GameScore", amt);
                GameScoreText.text = PlayerPrefs.GetInt("GameScore", 0).ToString();
                VehicleSlectBtn[3].SetActive(false);
                GameObject.FindGameObjectWithTag("Vehicle2").GetComponent<Button>().interactable = true;
                PlayerPrefs.SetInt("Unlocked2", 2);
            }
            else
            {
                VehicleSlectBtn[5].SetActive(true);
            }

        }
         if (btn == "vehcile3")
        {
            if (amt >= 20000)
            {
                amt = amt - 20000;
                PlayerPrefs.SetInt("GameScore", amt);
                GameScoreText.text = PlayerPrefs.GetInt("GameScore", 0).ToString();
                VehicleSlectBtn[4].SetActive(false);
                GameObject.FindGameObjectWithTag("Vehicle3").GetComponent<Button>().interactable = true;
                PlayerPrefs.SetInt("Unlocked3", 2);
            }
            else
            {
                VehicleSlectBtn[5].SetActive(true);
            }
        }
    }
}
