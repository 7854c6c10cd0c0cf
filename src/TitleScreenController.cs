/*
 * Runs the title screen. Awake disables the like, rate and remove-ads buttons whose PlayerPrefs
 * flag is already 1. Clicks open the settings or exit popup or load the menus scene. Rate and like
 * open an external link, disable their button and store their flag, so the button stays disabled
 * on later visits. The rate click also sends an analytics event.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;

public class TitleScreenController : GenericInterfaceController {

    
    
    GameStatus gameStatus;


    
    void Awake()
    {
        // GameObject.Find only returns active objects, so each named button must be active at
        // Awake or the GetComponent call fails.
        if(PlayerPrefs.GetInt("like") == 1)
        GameObject.Find("likeButton_TitleScreen").GetComponent<Button>().interactable = false;

        if (PlayerPrefs.GetInt("rate") == 1)
        GameObject.Find("rateButton_TitleScreen").GetComponent<Button>().interactable = false;

        if (PlayerPrefs.GetInt("adsRemoved") == 1)
            GameObject.Find("removeAds_TitleScreen").GetComponent<Button>().interactable = false;

    }
    // Use this for initialization
    public override void Start () {
        gameStatus = GameController.current.GetGameStatus();
        base.Start();

	}

    public override void PerformClickActions(GameObject button)
    {
        // The base handling runs first, then each name test runs in turn.
        base.PerformClickActions(button);


        if (button.name == "SettingsButton_TitleScreen")
        {
            LoadPopup(PopupNames.SettingsPopup);

           
        }

        if (button.name == "PlayButton_TitleScreen")
        {
            LoadNewScene(SceneNames.Menus, true);

        }

        if (button.name == "BackButton_TitleScreen")
        {
            LoadPopup(PopupNames.ExitPopup);
        }

        if (button.name == "rateButton_TitleScreen")
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game");
            
            Analytics.CustomEvent("rateButton");

            // Disabling the button at once stops repeat clicks in this visit; the stored flag
            // covers later visits.
            button.GetComponent<Button>().interactable = false;
            PlayerPrefs.SetInt("rate", 1);
        }
        if (button.name == "likeButton_TitleScreen")
        {
            Application.OpenURL("fb://page/FACEBOOK_PAGE_ID");
            button.GetComponent<Button>().interactable = false;
            // Same one-time pattern as rate, without an analytics event.
            PlayerPrefs.SetInt("like", 1);
        }

        if(button.name == "removeAds_TitleScreen")
        {
            
        }
    }






}
