/*
 * Car selection screen for six cars. counter holds the shown car as 1 to 6, carLocks mirrors the
 * CarLock1 to CarLock6 PlayerPrefs keys, and cost and carCost give each car's price at index
 * counter minus 1. Start loads the saved points and locks, Next and Back step through the cars
 * with wrap-around, BuyButton spends Points to unlock the shown car, and PlayButton saves
 * CurrentCar and loads the playscreen scene asynchronously. btnPress blocks further scene changes
 * once loading has begun.
 */
using UnityEngine;

public class VehicleSelection : MonoBehaviour
{
    public GameObject mainObj;

    public GameObject loadingMenu;

    public GameObject filling;

    public GameObject selectBt;

    public GameObject buyBt;

    public GameObject lockImg;

    public Vector3[] pos;

    /// <summary>
    /// Set by PlayButton; once it is true, Escape, GotoMenu and any further PlayButton press do
    /// nothing.
    /// </summary>
    private bool btnPress;

    private bool isOk;

    public AsyncOperation bar;

    private int counter;

    /// <summary>
    /// True means unlocked, and index i holds car i plus 1.
    /// </summary>
    private bool[] carLocks = new bool[6];

    /// <summary>
    /// Display prices, kept in step with the cost array below.
    /// </summary>
    private string[] carCost = new[]
        {"$0", "$299", "$599", "$899", "$1199", "$1499"};

    private int[] cost = new[] {0, 299, 599, 899, 1199, 1499};

    private int playIt = -1;

    private void Start()
    {
        // Ad loading is set up only when the firstTime flag is set.
        if (GameManager.Instance.firstTime) TsAdsManager.InitializeAdmobInterstitial();

        // Clears the global audio pause that PlayButton sets and restores the normal time scale.
        AudioListener.pause = false;
        Time.timeScale = 1f;
        GameObject.Find("BgSound").GetComponent<AudioSource>().volume = 0.9f;
        GameObject.Find("PointsText").GetComponent<tk2dTextMesh>().text =
            "$" + PlayerPrefs.GetInt("Points");
        // A missing CurrentCar key reads as 0, so the first car becomes the default.
        if (PlayerPrefs.GetInt("CurrentCar") == 0) PlayerPrefs.SetInt("CurrentCar", 1);

        // The first car is unlocked on first run, so carLocks[0] is always true after Start.
        if (PlayerPrefs.GetInt("CarLock1") == 0) PlayerPrefs.SetInt("CarLock1", 1);

        if (PlayerPrefs.GetInt("CarLock1") == 1) carLocks[0] = true;

        if (PlayerPrefs.GetInt("CarLock2") == 1) carLocks[1] = true;

        if (PlayerPrefs.GetInt("CarLock3") == 1) carLocks[2] = true;

        if (PlayerPrefs.GetInt("CarLock4") == 1) carLocks[3] = true;

        if (PlayerPrefs.GetInt("CarLock5") == 1) carLocks[4] = true;
        if (PlayerPrefs.GetInt("CarLock6") == 1) carLocks[5] = true;

        counter = PlayerPrefs.GetInt("CurrentCar");
        btnPress = false;
        playIt = -1;
        // Shows only the child at counter minus 1 under mainObj and hides the rest, then switches
        // between the select and buy buttons by that car's lock state; mainObj needs at least six
        // children.
        for (var i = 0; i < 6; i++)
            if (i == counter - 1)
            {
                if (carLocks[i])
                {
                    selectBt.SetActive(true);
                    buyBt.SetActive(false);
                    lockImg.SetActive(false);
                }
                else
                {
                    selectBt.SetActive(false);
                    buyBt.SetActive(true);
                    lockImg.SetActive(true);
                }

                mainObj.transform.GetChild(i).gameObject.SetActive(true);
                GameObject.Find("CostText").GetComponent<tk2dTextMesh>().text = carCost[i];
            }
            else
            {
                mainObj.transform.GetChild(i).gameObject.SetActive(false);
            }
    }

    private void Update()
    {
        // Landscape orientation is reapplied every frame, and Escape returns to the menu unless a
        // load has already started.
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        if (Input.GetKey(KeyCode.Escape) && !btnPress) Application.LoadLevel("menu");
    }

    private void NextButton()
    {
        counter++;
        // Wraps forward: from car 6, counter becomes 7 and is reset to 1.
        if (counter > 6) counter = 1;

        // Same display refresh as in Start, now for the new counter.
        for (var i = 0; i < 6; i++)
            if (i == counter - 1)
            {
                if (carLocks[i])
                {
                    selectBt.SetActive(true);
                    buyBt.SetActive(false);
                    lockImg.SetActive(false);
                }
                else
                {
                    selectBt.SetActive(false);
                    buyBt.SetActive(true);
                    lockImg.SetActive(true);
                }

                mainObj.transform.GetChild(i).gameObject.SetActive(true);
                GameObject.Find("CostText").GetComponent<tk2dTextMesh>().text = carCost[i];
            }
            else
            {
                mainObj.transform.GetChild(i).gameObject.SetActive(false);
            }
    }

    private void BackButton()
    {
        counter--;
        // Wraps backward: from car 1, counter becomes 0 and is set to 6.
        if (counter < 1) counter = 6;

        // Same display refresh as in Start, now for the new counter.
        for (var i = 0; i < 6; i++)
            if (i == counter - 1)
            {
                if (carLocks[i])
                {
                    selectBt.SetActive(true);
                    buyBt.SetActive(false);
                    lockImg.SetActive(false);
                }
                else
                {
                    selectBt.SetActive(false);
                    buyBt.SetActive(true);
                    lockImg.SetActive(true);
                }

                mainObj.transform.GetChild(i).gameObject.SetActive(true);
                GameObject.Find("CostText").GetComponent<tk2dTextMesh>().text = carCost[i];
            }
            else
            {
                mainObj.transform.GetChild(i).gameObject.SetActive(false);
            }
    }

    public void BuyButton()
    {
        // For example, with 700 points and counter 3, the cost of 599 is affordable and 101 points
        // remain.
        if (PlayerPrefs.GetInt("Points") >= cost[counter - 1])
        {
            PlayerPrefs.SetInt("Points", PlayerPrefs.GetInt("Points") - cost[counter - 1]);
            GameObject.Find("PointsText").GetComponent<tk2dTextMesh>().text =
                "$" + PlayerPrefs.GetInt("Points");
            lockImg.SetActive(false);
            GameObject.Find("UnlockParticles").GetComponent<ParticleSystem>().Play();
            GameObject.Find("UnlockSound").GetComponent<AudioSource>().Play();
            buyBt.SetActive(false);
            selectBt.SetActive(true);
            carLocks[counter - 1] = true;
            // Only cars 2 to 6 are saved here, because Start already sets CarLock1.
            if (counter == 2)
                PlayerPrefs.SetInt("CarLock2", 1);
            else if (counter == 3)
                PlayerPrefs.SetInt("CarLock3", 1);
            else if (counter == 4)
                PlayerPrefs.SetInt("CarLock4", 1);
            else if (counter == 5)
                PlayerPrefs.SetInt("CarLock5", 1);
            else if (counter == 6)
                PlayerPrefs.SetInt("CarLock6", 1);
        }
        else
        {
            // The buy button stays disabled while the OutOfCash popup shows, and OutOfCash
            // re-enables it after 3 seconds.
            buyBt.GetComponent<tk2dButton>().enabled = false;
            iTween.ScaleTo(GameObject.Find("OutOfCash"), iTween.Hash(
                "x", 1f,
                "y", 1f,
                "z", 1f,

                "time", 0.5f,
                "islocal", true,

                "easetype", iTween.EaseType.linear
            ));
            Invoke(nameof(OutOfCash), 3f);
        }
    }

    private void OutOfCash()
    {
        iTween.ScaleTo(GameObject.Find("OutOfCash"), iTween.Hash(
            "x", 0f,
            "y", 0f,
            "z", 0f,

            "time", 0.5f,
            "islocal", true,

            "easetype", iTween.EaseType.linear
        ));
        buyBt.GetComponent<tk2dButton>().enabled = true;
    }

    public void PlayButton()
    {
        if (!btnPress)
        {
            // Saves the shown car as CurrentCar, which Start reads back on the next visit.
            PlayerPrefs.SetInt("CurrentCar", counter);
            AudioListener.pause = true;
            loadingMenu.SetActive(true);
            btnPress = true;
            // The async load is kept in bar, and the interstitial ad is requested 1.4 seconds
            // after loading begins.
            bar = Application.LoadLevelAsync("playscreen");
            Invoke(nameof(ShowAd), 1.4f);
        }
    }

    private void ShowAd()
    {
        TsAdsManager.ShowAdmobInterstitial();
    }

    public void GotoMenu()
    {
        // Ignored once PlayButton has started loading.
        if (!btnPress) Application.LoadLevel("menu");
    }
}
