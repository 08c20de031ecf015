/*
 * Runs one level: on Start it wires the pause button, starts a 99-second countdown and arms a
 * 10-second delay before an interstitial ad may show. Each unpaused frame it zooms the camera out
 * and keeps it 2 units ahead of the player's active object. Complete ends the level only once,
 * turning player hp into 0–3 stars, showing the finish panel and, on a win, saving stars and
 * unlocking the next level. The countdown reaching zero calls Complete as a loss.
 */
using System;
using UnityEngine;

public class Game : MScene
{
    public GameObject pause;

    public GameObject finish;

    public GameObject player;

    public GameObject[] arrTerrain;

    private int lastTerrainIndex;

    public GameObject toplivo;

    public MLabel scoreLabel;

    private float score;

    private float maxScore;

    public GameObject finishTerrain;

    private bool flagShowAd;

    public tk2dTextMesh labelTimer;

    /// <summary>
    /// Seconds left on the countdown; decTime lowers it by one per second.
    /// </summary>
    private int time = 99;

    /// <summary>
    /// Set by Complete; stops the countdown and turns any later Complete call into a no-op.
    /// </summary>
    private bool flagfinish;

    protected override void InitGui()
    {
        base.InitGui();
    }

    private void screenShoote(){
        Debug.Log(Application.persistentDataPath + "/screen" + UnityEngine.Random.Range(0,11111) + ".png");
        Application.CaptureScreenshot(Application.persistentDataPath + "/" + Screen.width + "screen" + UnityEngine.Random.Range(0,11111) + ".png");
    }

    private void Start()
    {
        HidePause();
        this.getButton("PauseBtn").onClick = delegate(MButton a)
        {
            this.ShowPause();
        };
        Invoke("countBonuses",0.02f);
        Invoke("showAdToTrue",10);
        labelTimer.text = time.ToString();
        Invoke("decTime",1);
    }

    /// <summary>
    /// Reschedules itself one second ahead on each call, so the chain stops once the level is
    /// finished or time hits zero. Starting from 99, the 99th call shows 0 and calls
    /// Complete(false, 0).
    /// </summary>
    private void decTime()
    {
        if(!flagfinish){
            time--;
            labelTimer.text = time.ToString();
            if(time<=0)
            {
                this.Complete(false,0);
            }
            else
            {
                Invoke("decTime",1);
            }
        }
    }

    private void showAdToTrue()
    {
        this.flagShowAd = true;
    }

    private void countBonuses()
    {
        // maxScore is the number of Bonus-tagged objects that exist when this runs.
        this.maxScore = GameObject.FindGameObjectsWithTag("Bonus").Length;
        recountScore(0);
    }

    public void recountScore(int count)
    {
    }

    public void ShowPause()
    {
        this.getButton("PauseBtn").collider2D.enabled = false;
        MApplication.instance.pause = true;
        this.pause.active = true;
    }

    public void HidePause()
    {
        MApplication.instance.pause = false;
        this.pause.active = false;
        this.getButton("PauseBtn").collider2D.enabled = true;
    }

    public void RetryClick()
    {
        Application.LoadLevel("Game");
    }

    public void MenuClick()
    {
        Application.LoadLevel("Menu");
    }

    public void NextClick()
    {
        Application.LoadLevel("Menu");
    }

    private void ShowFinish(string text, int stars, bool complete){
        this.getButton("PauseBtn").collider2D.enabled = false;
        this.finish.active = true;
        this.finish.GetComponentInChildren<MFinish>().label.text = text;
        this.finish.GetComponent<MFinish>().showStars(stars, complete);
    }

    public void Complete(bool complete, int stars)
    {
        // Both the countdown and other callers can end the level, so this guard makes sure the ad,
        // the stars and the profile are handled only once.
        if (!flagfinish)
        {
            flagfinish = true;
            try
            {
                // The ad only shows if its object exists and at least 10 seconds have passed. Any
                // exception from it is swallowed so the finish panel still appears.
                if (GameObject.Find("AdmobVNTISInterstitialObject")!=null && this.flagShowAd)
                {
                    GameObject.Find("AdmobVNTISInterstitialObject").GetComponent<AdmobVNTIS_Interstitial>().showInterstitial();
                }
            }
            catch (Exception)
            {
            }
            if (complete)
            {
                // The checks run in rising order and each one overwrites stars, so the last
                // threshold passed decides. hp 60 gives 3, hp 40 gives 2, hp 25 gives 1 and hp 10
                // gives 0. hp of 0 or less keeps the stars value passed in.
                if (GameObject.Find("player").GetComponent<PlayerScript>().hp > 0f)
                {
                    stars = 0;
                }
                if (GameObject.Find("player").GetComponent<PlayerScript>().hp > 20f)
                {
                    stars = 1;
                }
                if (GameObject.Find("player").GetComponent<PlayerScript>().hp > 30f)
                {
                    stars = 2;
                }
                if (GameObject.Find("player").GetComponent<PlayerScript>().hp > 50f)
                {
                    stars = 3;
                }
            }
            else
            {
                // A loss always shows 0 stars, and the profile is not updated.
                stars = 0;
            }
            ShowFinish(Localization.getText(complete ? "win" : "lose"), stars, complete);
            if (complete)
            {
                MApplication.instance.profile.setStars(MApplication.instance.currentLevel, stars);
                // Unlocks up to current + 1 and keeps a higher count that the profile already holds.
                MApplication.instance.profile.levels = Mathf.Max(MApplication.instance.profile.levels, MApplication.instance.currentLevel + 1);
            }
        }
    }

    private void Update()
    {
        // The whole frame update is skipped while timeScale is zero.
        if (Time.timeScale!=0)
        {
            if(Input.GetKeyDown(KeyCode.Space))
            {
                screenShoote();
            }
            // Zooms out by one unit per second until the size reaches 7.2. The last frame can
            // overshoot slightly.
            if (Camera.main.orthographicSize < 7.2f)
            {
                Camera.main.orthographicSize += Time.deltaTime;
            }
            base.OnUpdate();
            Vector3 position = GameObject.Find("player").GetComponent<PlayerScript>().activeObj.transform.position;
            position.x += 2f;
            // Keeps the camera's own z so only x and y follow the player's active object.
            position.z = base.transform.position.z;
            base.transform.position = position;
        }
    }

    protected override void OnBackClick()
    {
        base.OnBackClick();
        // Back on the finish panel leaves for the Levels scene. Otherwise it toggles pause.
        if (this.finish.active)
        {
            Application.LoadLevel("Levels");
        }
        else if (MApplication.instance.pause)
        {
            this.HidePause();
        }
        else
        {
            this.ShowPause();
        }
    }
}
