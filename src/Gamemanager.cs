/*
 * Runs a gameplay level: Start enables the level chosen in the menu, places the selected car at
 * that level's first child, hands the car to the camera and applies the saved sound setting.
 * Update watches GameBehave's static fail and complete flags and, after a delay, opens the
 * matching result panel with time nearly stopped. Completing a level adds 500 to the saved score
 * and sets nextl, and nextlevel or Home then loads the menu with menu false or true, so GUIManager
 * can open the right panel there. Pause, Resume and the result handlers switch GamePAnel entries.
 */
using UnityEngine;
using UnityEngine.UI;

public class Gamemanager : MonoBehaviour
{
    public GameObject[] levels;
    private static AdsManager _instance;
    public GameObject[] GamePAnel;
    public static bool nextl;
    public static bool menu;
    public GameObject[] Prado;
    public AudioSource menubtn;
    public AudioClip MENUBTN;


    public int GameScore;
    private int level;
    public static AdsManager Instance
    {
        get
        {
            return _instance;
        }
    }
    void Start()
    {
        Time.timeScale = 1;
        GamePAnel[5].SetActive(true);
        GameScore = PlayerPrefs.GetInt("GameScore", 0);
        Debug.Log(GameScore);
        AdsManager.Instance.HideBanner();
        level = GUIManager.levelnum;
        // levelnum counts from 1, so level 1 uses levels[0], and a levelnum of 0 would index out
        // of range. If PradoSelected is not 1, 2 or 3, no car is enabled or placed.
        levels[level-1].SetActive(true);
        if (GUIManager.PradoSelected == 1)
        {
            GameObject.FindGameObjectWithTag("target").GetComponent<RCC_Camera>().playerCar = Prado[0].transform;
            Prado[0].SetActive(true);
            Prado[1].SetActive(false);
            Prado[2].SetActive(false);
            // The level's first child gives the spawn position and rotation.
            Prado[0].transform.position = levels[level - 1].transform.GetChild(0).transform.position;
            Prado[0].transform.rotation = levels[level - 1].transform.GetChild(0).transform.rotation;
        }
        if (GUIManager.PradoSelected == 2)
        {
            GameObject.FindGameObjectWithTag("target").GetComponent<RCC_Camera>().playerCar = Prado[1].transform;
            Prado[1].SetActive(true);
            Prado[0].SetActive(false);
            Prado[2].SetActive(false);
            Prado[1].transform.position = levels[level - 1].transform.GetChild(0).transform.position;
            Prado[1].transform.rotation = levels[level - 1].transform.GetChild(0).transform.rotation;


        }
        if (GUIManager.PradoSelected == 3)
        {
            GameObject.FindGameObjectWithTag("target").GetComponent<RCC_Camera>().playerCar = Prado[2].transform;
            Prado[2].SetActive(true);
            Prado[0].SetActive(false);
            Prado[1].SetActive(false);
            Prado[2].transform.position = levels[level - 1].transform.GetChild(0).transform.position;
            Prado[2].transform.rotation = levels[level - 1].transform.GetChild(0).transform.rotation;

        }
        if (PlayerPrefs.GetInt("sound", 0) == 0)
        {
            AudioListener.pause = false;
        }
        if (PlayerPrefs.GetInt("sound", 0) == 2)
        {
            AudioListener.pause = true;
        }
        if (PlayerPrefs.GetInt("sound", 0) == 3)
        {
            AudioListener.pause = false;
        }
    }

    public bool isaccelometer;
    public bool issteering = true;

    /// <summary>
    /// Each call moves to the next of three modes: steering wheel, then accelerometer, then
    /// neither, then back to steering wheel. From the start state (issteering true, isaccelometer
    /// false), the first call turns on the accelerometer, the second clears both and the third
    /// restores steering.
    /// </summary>
    public void ControlSwitch()
    {
        if(issteering == false && isaccelometer == false)
        {
            issteering = true;
            RCC_Settings.Instance.useSteeringWheelForSteering = true;
            RCC_Settings.Instance.useAccelerometerForSteering = false;
        }
        else if(issteering == true && isaccelometer == false)
        {
            isaccelometer = true;
            RCC_Settings.Instance.useSteeringWheelForSteering = false;
            RCC_Settings.Instance.useAccelerometerForSteering = true;
        }
        else
        {
            issteering = false;
            isaccelometer = false;
            RCC_Settings.Instance.useSteeringWheelForSteering = false;
            RCC_Settings.Instance.useAccelerometerForSteering = false;
        }
    }

    void Update()
    {
        // While none of panels 0, 1 and 2 is showing, the ad destroy calls run on every frame.
        if (!GamePAnel[0].activeSelf && !GamePAnel[1].activeSelf && !GamePAnel[2].activeSelf)
        {
            AdsManager.Instance.Nativealargedestroy();
            AdsManager.Instance.NativeaSmalldestroy();
        }
        // Each flag is cleared as soon as it is seen, so Invoke is scheduled once. Fail is checked
        // first, so if both flags are set in one frame, complete waits until the next frame.
        // Invoke delays count scaled time.
        if (GameBehave.LFail)
        {
            GameBehave.LFail = false;
            Invoke("Levelfail",2);
        }
        else if (GameBehave.Lcom)
        {
            GamePAnel[4].SetActive(true);
            Invoke("LevelComplete", 4);
            GameBehave.Lcom = false;
        }
    }

    public void Pause()
    {
        if (PlayerPrefs.GetInt("removeads", 0) == 0)
        {

            AdsManager.Instance.ShowUnityHeyzappApplovinAdmobStartapp();
        }
        if (PlayerPrefs.GetInt("removeads", 0) == 0)
        {

            AdsManager.Instance.nativeaddsmall();
        }
        if (PlayerPrefs.GetInt("removeads", 0) == 0)
        {

            AdsManager.Instance.nativeaddLarge();
        }
        // Time scale goes to a tiny positive value rather than zero, and Resume restores 1.
        Time.timeScale = 0.0001f;
        GamePAnel[0].SetActive(false);
        GamePAnel[1].SetActive(false);
        GamePAnel[2].SetActive(true);
        GamePAnel[3].SetActive(false);

     



    }

    public void Resume()
    {
        Time.timeScale = 1;
        GamePAnel[0].SetActive(false);
        GamePAnel[1].SetActive(false);
        GamePAnel[2].SetActive(false);
        GamePAnel[3].SetActive(true);


    }
    public void Restart()
    {
        
        Time.timeScale = 1;
        Application.LoadLevel(Application.loadedLevel);


    }
    public void Home()
    {
        Time.timeScale = 1;
        Application.LoadLevel(0);
        menu = true;


    }

    /// <summary>
    /// GameScore was read in Start, so this adds 500 to that value and saves it; for example, 1500
    /// at start stores 2000. Setting nextl here makes the menu scene unlock the next level on
    /// return.
    /// </summary>
    public void LevelComplete()
    {
        if (PlayerPrefs.GetInt("removeads", 0) == 0)
        {

            AdsManager.Instance.ShowUnityAdmobApplovinStartapp();
        }
        if (PlayerPrefs.GetInt("removeads", 0) == 0)
        {

            AdsManager.Instance.nativeaddsmall();
        }
        if (PlayerPrefs.GetInt("removeads", 0) == 0)
        {

            AdsManager.Instance.nativeaddLarge();
        }
        GamePAnel[0].SetActive(true);
        CarScript.leveFail = false;
        CarScript.levelCom = false;
          GamePAnel[3].SetActive(false);
            nextl = true;
            
        GameScore += 500;
        PlayerPrefs.SetInt("GameScore", GameScore);

        
        Time.timeScale = 0.0001f;

    }

    public void Levelfail()
    {
        if (PlayerPrefs.GetInt("removeads", 0) == 0)
        {

            AdsManager.Instance.ShowUnityHeyzappApplovinAdmobStartapp();

        }
        if (PlayerPrefs.GetInt("removeads", 0) == 0)
        {

            AdsManager.Instance.nativeaddsmall();
        }
        if (PlayerPrefs.GetInt("removeads", 0) == 0)
        {

            AdsManager.Instance.nativeaddLarge();
        }
        GamePAnel[1].SetActive(true);
        CarScript.leveFail = false;
        CarScript.levelCom = false;
        Time.timeScale = 0.0001f;
        GamePAnel[3].SetActive(false);
    }

    /// <summary>
    /// Static fields keep their values across LoadLevel, and that is how nextl and menu reach
    /// GUIManager.Update in the menu scene.
    /// </summary>
    public void nextlevel()
    {
        Time.timeScale = 1;
        Application.LoadLevel("MainMenu");
        nextl = true;
        menu = false;
    }
}
