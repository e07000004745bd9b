/*
 * Watches the PlayerPrefs key "level_failed_complete" every frame and turns a "complete" or
 * "failed" value into the matching end screen. Each outcome runs a coroutine that stops the music,
 * waits one second, nearly freezes time, disables the touch canvas and shows the result canvas.
 * Unless "ADSUNLOCK" is set, it then shows a banner and at most one interstitial per scene load. A
 * completion also raises the stored highest completed level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class level_failed_complete : MonoBehaviour {

    public GameObject failed_canvas, complete_canvas, touch_canvas;
    public AudioSource music;

    bool level_comp,interstitial_tried;

    Canvas touch;

    // Use this for initialization
    void Start()
    {

        touch = touch_canvas.GetComponent<Canvas>();

        level_comp = false;

    }

    // Update is called once per frame
    void Update()
    {

        // The key is overwritten with "null" before acting, so one result string triggers its
        // screen only once.
        if (PlayerPrefs.GetString("level_failed_complete") == "complete")
        {
            PlayerPrefs.SetString("level_failed_complete", "null");
            level_comp = true;
            level_complete();
        }
        else if (PlayerPrefs.GetString("level_failed_complete") == "failed")
        {
            PlayerPrefs.SetString("level_failed_complete", "null");
            level_failed();
        }
    }

    public void level_failed()
    {
        // Stores 0 under a key named after the level number; for example, level 5 writes 0 to the
        // key "5".
        PlayerPrefs.SetInt(PlayerPrefs.GetInt("level_num").ToString(), 0);
        StartCoroutine("failed");
    }
    public void level_complete()
    {
        StartCoroutine("complete");
    }

    IEnumerator failed()
    {
        music.Stop();

        yield return new WaitForSeconds(1f);

        // The wait comes before this near-zero time scale, because WaitForSeconds uses scaled time
        // and would barely advance afterwards.
        Time.timeScale = 0.00001f;

        touch.enabled = false;

        failed_canvas.SetActive(true);

        //admob native
        if (PlayerPrefs.GetInt("ADSUNLOCK") == 0)
        {
            admob.Admob.Instance().showBannerRelative(admob.AdSize.Banner_Native, admob.AdPosition.BOTTOM_RIGHT, 0, "defaultBanner");
        }

        // interstitial_tried limits this to one interstitial per scene load. Networks are tried in
        // order and at most one is shown.
        if (PlayerPrefs.GetInt("ADSUNLOCK") == 0 && interstitial_tried == false)
        { 
            if (Heyzap.HZInterstitialAd.IsAvailable())
            {
                Heyzap.HZInterstitialAd.fetch();
                Heyzap.HZInterstitialAd.show();
            }

            else if (Advertisement.IsReady())
            {
                Advertisement.Show();
            }

            else if (admob.Admob.Instance().isInterstitialReady())
            {
                admob.Admob.Instance().showInterstitial();
                admob.Admob.Instance().loadInterstitial();
            }
            interstitial_tried = true;
        }
    }

    IEnumerator complete()
    {

        // Progress only rises: a stored 3 with level 5 becomes 5, and a stored 7 with level 5 is
        // kept. "level_complete1" is raised the same way, but only inside this branch.
        if (PlayerPrefs.GetInt("level_complete") <= PlayerPrefs.GetInt("level_num"))
        {
            PlayerPrefs.SetInt("level_complete", PlayerPrefs.GetInt("level_num"));
            if (PlayerPrefs.GetInt("level_complete1") <= PlayerPrefs.GetInt("level_num"))
            {
                PlayerPrefs.SetInt("level_complete1", PlayerPrefs.GetInt("level_num"));
            }
        }

        music.Stop();

        yield return new WaitForSeconds(1f);

        Time.timeScale = 0.000001f;

        touch.enabled = false;

        complete_canvas.SetActive(true);

        if (PlayerPrefs.GetInt("ADSUNLOCK") == 0)
        {
            admob.Admob.Instance().showBannerRelative(admob.AdSize.Banner_Native, admob.AdPosition.BOTTOM_RIGHT, 0, "defaultBanner");
        }

        // The same one-shot guard as in failed applies, but Unity Ads is tried before Heyzap here.
        if (PlayerPrefs.GetInt("ADSUNLOCK") == 0 && interstitial_tried == false)
        {
            
             if (Advertisement.IsReady())
            {
                Advertisement.Show();
            }

            else     if (Heyzap.HZInterstitialAd.IsAvailable())
            {
                Heyzap.HZInterstitialAd.fetch();
                Heyzap.HZInterstitialAd.show();
            }
           
            else if (admob.Admob.Instance().isInterstitialReady())
            {
                admob.Admob.Instance().showInterstitial();
                admob.Admob.Instance().loadInterstitial();
            }
            interstitial_tried = true;
        
        }
    }
}
