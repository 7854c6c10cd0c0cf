/*
 * Handles the pause popup's buttons. Resume closes the popup and resumes the level once it has
 * closed. Restart reloads the game scene. Menu loads the menu scene, starts its music and may show
 * an ad.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Advertisements;


public class PausePopupController : GenericPopup
{

    GameObject soundHolder;
    bool adLoaded;

    public override void Start()
    {
        base.Start();
        adLoaded = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControllerGeneric>().adLoaded;
        soundHolder = GameObject.Find("SoundHolder");
    }

    public override void PerformClickActions(GameObject button)
    {
        base.PerformClickActions(button);

        if (button.name == "ResumeButton_PausePopup")
        {
            ClosePopup();
            // Subscribed after ClosePopup is called; ResumeGameEvent unsubscribes itself when it
            // runs, so one closing notification resumes the level.
            assetsController.onPopupWasClosed += ResumeGameEvent;
        }

        if (button.name == "RestartButton_PausePopup")
        {
            assetsController.LoadNewScene(SceneNames.Game, true);
        }

        if (button.name == "MenuButton_PausePopup")
        {
            assetsController.LoadNewScene(SceneNames.Menus, true);
            soundHolder.GetComponent<AudioSource>().clip = Resources.Load("Sounds/mainMenu") as AudioClip;
            soundHolder.GetComponent<AudioSource>().Play();

            // Ads show unless adsRemoved is saved as 1; adLoaded, read in Start, picks the ad
            // service.
            if (PlayerPrefs.GetInt("adsRemoved") != 1)
            {
                if (adLoaded)
                {
                  
                    UM_AdManager.ShowInterstitialAd();
                }
                else
                { 
                    Advertisement.Show();
                }
            }
        }

        
    }

    void Update()
    {

    }



    void ResumeGameEvent(GameObject obj)
    {
        assetsController.onPopupWasClosed -= ResumeGameEvent;
        LevelController.instance.ResumeGame();
    }
}
