/*
 * Runs in-game HUD and menu actions: a distance counter driven by the player car's speed, pausing,
 * resuming after a rewarded ad, ad calls, switching the control mode and choosing limo flower
 * decorations. Update adds speed times frame time and shows one more count each time the sum
 * passes 30. Rewarded ads flow through ShowRewardedAd, HandleShowResult, giveReward and
 * Assign10Seconds; a failed readiness check goes through adNotReady and wait. State is shared
 * through play.playScript, GameManager.Instance, RCC_Settings.instance and scene objects found by
 * name, so those objects and child names must exist whenever a method runs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class tk2dcam : MonoBehaviour
{
    /// <summary>
    /// Value shown on the Timer text; Update adds one for every 30 units of speed-time, and
    /// Assign10Seconds sets it to 60.
    /// </summary>
    public int count;
    public tk2dTextMesh timer;
    bool forArmUp;
    public GameObject arm, errorImg;
    /// <summary>
    /// Adds up speed times frame time while picked, and goes back to zero each time it passes 30.
    /// </summary>
    float checkNow;
    /// <summary>
    /// Game id passed to Advertisement.Initialize after a rewarded ad finishes.
    /// </summary>
    string rewarded_ad = "UNITY_ADS_GAME_ID";

    void Start()
    {
        // Replaces any timer set in the Inspector with the tk2dTextMesh on the scene object named
        // Timer.
        timer = GameObject.Find("Timer").GetComponent<tk2dTextMesh>();
        count = 0;
    }
    private void Update()
    {
        // Counting runs only while picked is true; otherwise checkNow keeps its value.
        if (play.playScript.picked)
        {
            // At speed 60 and frames of 0.02 s, each frame adds 1.2, so the count goes up about
            // every 25 frames.
            checkNow += play.playScript.mainPlayer.GetComponent<RCC_CarControllerV3>().speed * Time.deltaTime;
            if(checkNow > 30)
            {
                // Resetting to zero instead of subtracting 30 drops the excess, so each step needs
                // at least 30 new units.
                checkNow = 0;
                count++;
                timer.text = count.ToString();
            }
        }
    }

    void unityAdd(){
        // ShowUnityAd plays the video placement if it is ready, and otherwise shows the AdMob
        // interstitial and loads a new one; stuck then freezes the game 0.1 s later.
        TsAdsManager.ShowUnityAd();
        Invoke("stuck",0.1f);
    }

    void stuck()
    {
        // A timeScale of 0 stops scaled time and physics, and pausing the AudioListener silences
        // audio until Assign10Seconds sets both back.
        Time.timeScale = 0;
        AudioListener.pause = true;
    }

    void pause_game()
    {
        // Pause is ignored once the game is over or the level is complete.
        if(!GameManager.Instance.gameOver && !GameManager.Instance.levelComplete){
            GameManager.Instance.pause = true;
            if (play.playScript.m_camera.activeSelf)
            {
                // A kinematic body stops reacting to physics, which holds the car in place; this
                // happens only while m_camera is active.
                play.playScript.mainPlayer.GetComponent<Rigidbody>().isKinematic = true;
            }
            play.playScript.HideControlles();
            AudioListener.pause = true;
            // Slides pause_screen to local y 0 over 0.25 s, and its oncomplete calls TimeZero on
            // this object, so time stops only after the slide ends; a slide started at timeScale 0
            // would not move under iTween's default scaled time.
            iTween.MoveTo(GameObject.Find("pause_screen"), iTween.Hash("y", 0.0f, "time", 0.25f, "delay", 0f, "islocal", true, "easetype", iTween.EaseType.linear, "oncomplete", "TimeZero", "oncompletetarget", gameObject));
        }
    }

    public void Horn()
    {
        // Plays the AudioSource on the scene object HornSound.
        GameObject.Find("HornSound").GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Resumes after a game over: clears gameOver, brings the controls back, restarts time and
    /// audio, slides game_over_screen_1 to local y 15 and sets count to 60.
    /// </summary>
    void Assign10Seconds()
    {
        GameManager.Instance.gameOver = false;
        play.playScript.ShowControlles();

        // Undoes the zero timeScale set by stuck or TimeZero, so physics and the tween below run
        // again.
        Time.timeScale = 1;
        iTween.MoveTo(GameObject.Find("game_over_screen_1"), iTween.Hash("y", 15.0f, "time", 0.3f, "delay", 0f, "islocal", true, "easetype", iTween.EaseType.easeOutElastic));

        if (play.playScript.m_camera.activeSelf)
        {
            // Gives the car back, as resume_game does.
            play.playScript.mainPlayer.GetComponent<Rigidbody>().isKinematic = false;
        }

        AudioListener.pause = false;
        // The count is replaced, not added to, so any earlier value is lost.
        count = 60;
    }

    /// <summary>
    /// Chooses wheel steering and marks the choice by giving SteeringBt full alpha 255 and
    /// RightLeftBt alpha 130; RightLeftOn does the reverse.
    /// </summary>
    void SteeringOn()
    {
        RCC_Settings.instance.useSteeringWheelForSteering = true;
        GameObject.Find("pause_screen").transform.Find("SteeringBt").GetComponent<tk2dSprite>().color = new Color32(255,255,255,255);
        GameObject.Find("pause_screen").transform.Find("RightLeftBt").GetComponent<tk2dSprite>().color = new Color32(255,255,255,130);
    }

    void RightLeftOn()
    {
        RCC_Settings.instance.useSteeringWheelForSteering = false;
        GameObject.Find("pause_screen").transform.Find("SteeringBt").GetComponent<tk2dSprite>().color = new Color32(255,255,255,130);
        GameObject.Find("pause_screen").transform.Find("RightLeftBt").GetComponent<tk2dSprite>().color = new Color32(255,255,255,255);
    }

    /// <summary>
    /// Plays the rewardedVideo placement with HandleShowResult as callback; if it is not ready,
    /// errorImg is shown for two seconds instead.
    /// </summary>
    public void ShowRewardedAd()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
        else
        {
            adNotReady();
        }
    }

    /// <summary>
    /// Only Finished grants the reward; Skipped and Failed only log.
    /// </summary>
    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                giveReward();
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }

    void giveReward()
    {
        // Initializes Unity Ads with rewarded_ad where supported, then hides the error image and
        // resumes play through Assign10Seconds.
        if (Advertisement.isSupported)
        {
            Advertisement.Initialize(rewarded_ad);
        }
        errorImg.SetActive(false);
        Assign10Seconds();
    }

    void adNotReady()
    {
        errorImg.SetActive(true);
        // Invoke counts scaled time, so at a timeScale of 0 wait does not run until time moves
        // again.
        Invoke("wait",2f);
    }

    void wait()
    {
        errorImg.SetActive(false);
    }

    void TimeZero()
    {
        // Called by iTween when the pause_screen slide from pause_game completes.
        Time.timeScale = 0;
    }

    /// <summary>
    /// Switches RCC between wheel steering and left/right buttons and sets the on-screen controls
    /// to match. Wheel mode shows SteeringWheel at scale one, scales Right and Left to zero and
    /// turns HornBt1 off; button mode does the reverse. The ChangeControllesButton sprite becomes
    /// SteerBt in button mode and RightLeftBt in wheel mode, so it shows the mode the next press
    /// selects.
    /// </summary>
    public void ChangeControlles()
    {
        if (RCC_Settings.instance.useSteeringWheelForSteering)
        {
            RCC_Settings.instance.useSteeringWheelForSteering = false;
            // A scale of zero hides the control while it stays active.
            GameObject.Find("RCCCanvas").transform.Find("SteeringWheel").GetComponent<RectTransform>().localScale = Vector3.zero;
            GameObject.Find("ControllerButtons").transform.Find("Right").GetComponent<RectTransform>().localScale = Vector3.one;
            GameObject.Find("ControllerButtons").transform.Find("Left").GetComponent<RectTransform>().localScale = Vector3.one;
            GameObject horn = GameObject.Find("pause_button").transform.Find("HornBt1").gameObject;
            horn.SetActive(true);
            GameObject.Find("ChangeControllesButton").GetComponent<tk2dSprite>().SetSprite(
                GameObject.Find("ChangeControllesButton").GetComponent<tk2dSprite>().Collection.GetSpriteIdByName("SteerBt"));
        }
        else if (!RCC_Settings.instance.useSteeringWheelForSteering)
        {
            RCC_Settings.instance.useSteeringWheelForSteering = true;
            GameObject.Find("RCCCanvas").transform.Find("SteeringWheel").GetComponent<RectTransform>().localScale = Vector3.one;
            GameObject.Find("ControllerButtons").transform.Find("Right").GetComponent<RectTransform>().localScale = Vector3.zero;
            GameObject.Find("ControllerButtons").transform.Find("Left").GetComponent<RectTransform>().localScale = Vector3.zero;
            GameObject horn = GameObject.Find("pause_button").transform.Find("HornBt1").gameObject;
            horn.SetActive(false);
            GameObject.Find("ChangeControllesButton").GetComponent<tk2dSprite>().SetSprite(
                GameObject.Find("ChangeControllesButton").GetComponent<tk2dSprite>().Collection.GetSpriteIdByName("RightLeftBt"));
        }
    }

    /// <summary>
    /// Saves flower choice 1 under the PlayerPrefs key CurrentFlower and turns on only RedFlowers
    /// under Limo on mainPlayer, pickAnim1 and dropAnim1, so all three cars match; each of these
    /// three objects needs a Limo child holding all four flower objects.
    /// </summary>
    void RedFlowers()
    {
        // Shows the ok button under DecorationButtons once any flower is chosen.
        GameObject.Find("tk2dCamera").transform.Find("DecorationButtons").transform.Find("ok").gameObject.SetActive(true);
        PlayerPrefs.SetInt("CurrentFlower", 1);
        play.playScript.mainPlayer.transform.Find("Limo").transform.Find("RedFlowers").gameObject.SetActive(true);
        play.playScript.mainPlayer.transform.Find("Limo").transform.Find("WhiteFlowers").gameObject.SetActive(false);
        play.playScript.mainPlayer.transform.Find("Limo").transform.Find("PinkFlowers").gameObject.SetActive(false);
        play.playScript.mainPlayer.transform.Find("Limo").transform.Find("PurpleFlowers").gameObject.SetActive(false);

        play.playScript.pickAnim1.transform.Find("Limo").transform.Find("RedFlowers").gameObject.SetActive(true);
        play.playScript.pickAnim1.transform.Find("Limo").transform.Find("WhiteFlowers").gameObject.SetActive(false);
        play.playScript.pickAnim1.transform.Find("Limo").transform.Find("PinkFlowers").gameObject.SetActive(false);
        play.playScript.pickAnim1.transform.Find("Limo").transform.Find("PurpleFlowers").gameObject.SetActive(false);

        play.playScript.dropAnim1.transform.Find("Limo").transform.Find("RedFlowers").gameObject.SetActive(true);
        play.playScript.dropAnim1.transform.Find("Limo").transform.Find("WhiteFlowers").gameObject.SetActive(false);
        play.playScript.dropAnim1.transform.Find("Limo").transform.Find("PinkFlowers").gameObject.SetActive(false);
        play.playScript.dropAnim1.transform.Find("Limo").transform.Find("PurpleFlowers").gameObject.SetActive(false);
    }

    /// <summary>
    /// Same pattern as RedFlowers, saving 2 and showing only WhiteFlowers.
    /// </summary>
    void WhiteFlowers()
    {
        GameObject.Find("tk2dCamera").transform.Find("DecorationButtons").transform.Find("ok").gameObject.SetActive(true);
        PlayerPrefs.SetInt("CurrentFlower", 2);
        play.playScript.mainPlayer.transform.Find("Limo").transform.Find("RedFlowers").gameObject.SetActive(false);
        play.playScript.mainPlayer.transform.Find("Limo").transform.Find("WhiteFlowers").gameObject.SetActive(true);
        play.playScript.mainPlayer.transform.Find("Limo").transform.Find("PinkFlowers").gameObject.SetActive(false);
        play.playScript.mainPlayer.transform.Find("Limo").transform.Find("PurpleFlowers").gameObject.SetActive(false);

        play.playScript.pickAnim1.transform.Find("Limo").transform.Find("RedFlowers").gameObject.SetActive(false);
        play.playScript.pickAnim1.transform.Find("Limo").transform.Find("WhiteFlowers").gameObject.SetActive(true);
        play.playScript.pickAnim1.transform.Find("Limo").transform.Find("PinkFlowers").gameObject.SetActive(false);
        play.playScript.pickAnim1.transform.Find("Limo").transform.Find("PurpleFlowers").gameObject.SetActive(false);

        play.playScript.dropAnim1.transform.Find("Limo").transform.Find("RedFlowers").gameObject.SetActive(false);
        play.playScript.dropAnim1.transform.Find("Limo").transform.Find("WhiteFlowers").gameObject.SetActive(true);
        play.playScript.dropAnim1.transform.Find("Limo").transform.Find("PinkFlowers").gameObject.SetActive(false);
        play.playScript.dropAnim1.transform.Find("Limo").transform.Find("PurpleFlowers").gameObject.SetActive(false);
    }

    /// <summary>
    /// Same pattern as RedFlowers, saving 3 and showing only PinkFlowers.
    /// </summary>
    void PinkFlowers()
    {
        GameObject.Find("tk2dCamera").transform.Find("DecorationButtons").transform.Find("ok").gameObject.SetActive(true);
        PlayerPrefs.SetInt("CurrentFlower", 3);
        play.playScript.mainPlayer.transform.Find("Limo").transform.Find("RedFlowers").gameObject.SetActive(false);
        play.playScript.mainPlayer.transform.Find("Limo").transform.Find("WhiteFlowers").gameObject.SetActive(false);
        play.playScript.mainPlayer.transform.Find("Limo").transform.Find("PinkFlowers").gameObject.SetActive(true);
        play.playScript.mainPlayer.transform.Find("Limo").transform.Find("PurpleFlowers").gameObject.SetActive(false);

        play.playScript.pickAnim1.transform.Find("Limo").transform.Find("RedFlowers").gameObject.SetActive(false);
        play.playScript.pickAnim1.transform.Find("Limo").transform.Find("WhiteFlowers").gameObject.SetActive(false);
        play.playScript.pickAnim1.transform.Find("Limo").transform.Find("PinkFlowers").gameObject.SetActive(true);
        play.playScript.pickAnim1.transform.Find("Limo").transform.Find("PurpleFlowers").gameObject.SetActive(false);

        play.playScript.dropAnim1.transform.Find("Limo").transform.Find("RedFlowers").gameObject.SetActive(false);
        play.playScript.dropAnim1.transform.Find("Limo").transform.Find("WhiteFlowers").gameObject.SetActive(false);
        play.playScript.dropAnim1.transform.Find("Limo").transform.Find("PinkFlowers").gameObject.SetActive(true);
        play.playScript.dropAnim1.transform.Find("Limo").transform.Find("PurpleFlowers").gameObject.SetActive(false);
    }

    /// <summary>
    /// Same pattern as RedFlowers, saving 4 and showing only PurpleFlowers.
    /// </summary>
    void PurpleFlowers()
    {
        GameObject.Find("tk2dCamera").transform.Find("DecorationButtons").transform.Find("ok").gameObject.SetActive(true);
        PlayerPrefs.SetInt("CurrentFlower", 4);
        play.playScript.mainPlayer.transform.Find("Limo").transform.Find("RedFlowers").gameObject.SetActive(false);
        play.playScript.mainPlayer.transform.Find("Limo").transform.Find("WhiteFlowers").gameObject.SetActive(false);
        play.playScript.mainPlayer.transform.Find("Limo").transform.Find("PinkFlowers").gameObject.SetActive(false);
        play.playScript.mainPlayer.transform.Find("Limo").transform.Find("PurpleFlowers").gameObject.SetActive(true);

        play.playScript.pickAnim1.transform.Find("Limo").transform.Find("RedFlowers").gameObject.SetActive(false);
        play.playScript.pickAnim1.transform.Find("Limo").transform.Find("WhiteFlowers").gameObject.SetActive(false);
        play.playScript.pickAnim1.transform.Find("Limo").transform.Find("PinkFlowers").gameObject.SetActive(false);
        play.playScript.pickAnim1.transform.Find("Limo").transform.Find("PurpleFlowers").gameObject.SetActive(true);

        play.playScript.dropAnim1.transform.Find("Limo").transform.Find("RedFlowers").gameObject.SetActive(false);
        play.playScript.dropAnim1.transform.Find("Limo").transform.Find("WhiteFlowers").gameObject.SetActive(false);
        play.playScript.dropAnim1.transform.Find("Limo").transform.Find("PinkFlowers").gameObject.SetActive(false);
        play.playScript.dropAnim1.transform.Find("Limo").transform.Find("PurpleFlowers").gameObject.SetActive(true);
    }
}
