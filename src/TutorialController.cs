/*
 * Drives a three-stage in-game tutorial whose stage number is read from and written back to saved
 * game data, and keeps itself alive across scene loads. On each scene load, the "2_Game" branch
 * grabs the in-game interface and, half a second later, hides the three tutorial objects and shows
 * the one for the current stage. Stages 2 and 3 appear only for a matching currentPlayer value.
 * The "Menus" branch collects the arrow and buy buttons and the UpgradeController, which Update
 * uses to tint buttons while the stage is 2 and money exceeds 1000. The public CheckTutorial takes
 * a collider object; its name triggers jumps and popups, and each stage's last name advances the
 * stage and saves it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TutorialController : MonoBehaviour 
{
	AssetsController assetsController;
	GameObject inGameInterface;
	
    /// <summary>
    /// Start replaces this inspector value with the saved stage, and CheckTutorial increments it;
    /// values outside 1 to 3 match no tutorial case.
    /// </summary>
    public int tutorial = 1;

    internal GameStatus gameStatus;
    GameObject leftButton;
    GameObject rightButton;
    GameObject buyButton;
    bool checkUpgradeTutorial = false;
    UpgradeController upgradeController;
    PlayerControllerGeneric playerControllerGeneric;
    /// <summary>
    /// Set true by the Menus branch and false by the 2_Game branch; Update reads it so menu-only
    /// references are not used in the game scene.
    /// </summary>
    bool isMenuScene = false;

    //tutotial booleans
    public bool tutorialActive1 = false;
    public bool tutorialActive2 = false;
    public bool tutorialActive3 = false;

    GameObject tutorial1;
    GameObject tutorial2;
    GameObject tutorial3;

   


    void Awake ()
	{			
		// Keeps this object and its sceneLoaded subscription across scene changes, so references
		// set in one scene, such as gameStatus, persist into the next.
		DontDestroyOnLoad(gameObject);
	}

    void OnEnable()
    {
        // Paired with the removal in OnDisable so the static event does not keep calling a
        // disabled instance.
        SceneManager.sceneLoaded += OnLevelFinishedLoading;
    }

    void OnDisable()
    {
        SceneManager.sceneLoaded -= OnLevelFinishedLoading;
    }

    void Start()
    {
        gameStatus = GameController.current.GetGameStatus();
        // buyButton must already be assigned here, and only the Menus branch of
        // OnLevelFinishedLoading assigns it.
        buyButton.SetActive(false);
        tutorial = gameStatus.gameSaves.tutorial;
        assetsController = GameController.current.GetAssetsController();
    }

    void OnLevelFinishedLoading(Scene scene, LoadSceneMode mode)
    {
        if (scene.name == "2_Game")
        {
            // The tutorial objects are found by name in StartGameScene half a second after load,
            // not in this callback; the popups open over the in-game interface.
            inGameInterface = GameObject.Find("InGame");
            // Invoke looks the method up by this string, so renaming StartGameScene without
            // updating it stops the tutorial setup without a compile error.
            Invoke("StartGameScene", 0.5f);
            isMenuScene = false;
        }
        // Both checks are independent; a scene matching neither name leaves every reference and
        // isMenuScene unchanged.
        if (scene.name == "Menus")
        {
            isMenuScene = true;
            leftButton = GameObject.Find("LeftArrow");
            rightButton = GameObject.Find("RightArrow");
            buyButton = GameObject.Find("BuyPlayerButton");
            // GameObject.Find returns null when no object named "Upgrade" exists, and GetComponent
            // on it then throws.
            upgradeController = GameObject.Find("Upgrade").GetComponent<UpgradeController>();
        }
    }

    void StartGameScene()
    {
        tutorial1 = GameObject.Find("Tutorial_1");
        tutorial2 = GameObject.Find("Tutorial_2");
        tutorial3 = GameObject.Find("Tutorial_3");

        // These null checks only hide what exists; the switch below still needs the object for the
        // current stage to be present.
        if (tutorial1 != null)
        {
            tutorial1.SetActive(false);
        }

        if (tutorial2 != null)
        {
            tutorial2.SetActive(false);
        }

        if (tutorial3 != null)
        {
            tutorial3.SetActive(false);
        }
        // A finished tutorial leaves the stage at 4, so no case matches and all three objects stay
        // hidden.
        switch (tutorial)
        {
            case 1:
				tutorialActive1 = true;
                tutorial1.SetActive(true);
                break;
            case 2:
                // Stage 2 shows only when currentPlayer is 1, and stage 3 only when it is 2; any
                // other player leaves everything hidden and the active flag false.
                if (gameStatus.gameSaves.currentPlayer == 1)
                {
					tutorialActive2 = true;
                    tutorial2.SetActive(true);
                }
                break;
            case 3:
                if (gameStatus.gameSaves.currentPlayer == 2)
                {
					tutorialActive3 = true;
                    tutorial3.SetActive(true);
                }
                break;
                
        }
       
    }
    
    public void Update()
    {
        
        if (tutorial == 2)
        {
            // Strictly greater, so money of 1000 does not trigger the hints but 1001 does; the
            // flag is recomputed every frame.
            if (gameStatus.gameSaves.money > 1000)
            {
                checkUpgradeTutorial = true;
            }
            else
            {
                checkUpgradeTutorial = false;
            }


            if (checkUpgradeTutorial && isMenuScene)
            {
                CheckUpgradeTutorial();
            }
        }
    }

    /// <summary>
    /// Guides the selection toward character index 1 while it is unowned: actualPlayer 2 tints the
    /// left arrow yellow, 0 tints the right arrow yellow, and 1 tints the buy button yellow and
    /// both arrows white. Once index 1 is owned, the colors stay as last set.
    /// </summary>
    void CheckUpgradeTutorial()
    {
        if (gameStatus.gameSaves.characterOwned[1] == 0) // not owned
        {
            if (upgradeController.actualPlayer > 1)
            {
                buyButton.GetComponent<Image>().color = Color.white;
                leftButton.GetComponent<Image>().color = Color.yellow;
            }
            if (upgradeController.actualPlayer < 1)
            {
                rightButton.GetComponent<Image>().color = Color.yellow;
                buyButton.GetComponent<Image>().color = Color.white;
            }
            if (upgradeController.actualPlayer == 1)
            {
                buyButton.GetComponent<Image>().color = Color.yellow;
                rightButton.GetComponent<Image>().color = Color.white;
                leftButton.GetComponent<Image>().color = Color.white;
            }
        }
       
    }
    //tutorial 1 = jump, double jump, fly
    //tutorial 2 = holding double jump
    //tutorial 3 = sustained double jump
    public void CheckTutorial(GameObject tutorialCollider)
    {
        // The player is looked up by tag on every call, so a "Player"-tagged object with
        // PlayerControllerGeneric must exist.
        playerControllerGeneric = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControllerGeneric>();

        switch (tutorial)
        {
            case 1:
                if (tutorialCollider.name == "JumpTutorial_1")
                {
                    playerControllerGeneric.Jump();
                    assetsController.LoadPopup(PopupNames.TutorialJumpPopup, inGameInterface);
                }

                if (tutorialCollider.name == "DoubleJumpTutorial_1")
                {
                    playerControllerGeneric.DoubleJump();
                    assetsController.LoadPopup(PopupNames.TutorialDoubleJumpPopup, inGameInterface);
                }

                if (tutorialCollider.name == "FlyTutorial_1")
                {
                    assetsController.LoadPopup(PopupNames.TutorialFlyPopup, inGameInterface);
                    // The stage is incremented before it is written to gameSaves, so the saved
                    // value is the next stage, for example 1 becomes 2.
                    tutorial++;
                    tutorialActive1 = false;
                    gameStatus.gameSaves.tutorial = tutorial;
                    gameStatus.SaveGameStatus();
                }
                break;
            case 2:
                // Stage 2 reuses the stage 1 jump trigger name but has no double-jump trigger.
                if (tutorialCollider.name == "JumpTutorial_1")
                {
                    playerControllerGeneric.Jump();
                    assetsController.LoadPopup(PopupNames.TutorialJumpPopup, inGameInterface);
                }

                if (tutorialCollider.name == "HoldingJump_2")
                {
                    assetsController.LoadPopup(PopupNames.TutorialHoldingPopup, inGameInterface);
                    tutorial++;
                    tutorialActive2 = false;
                    gameStatus.gameSaves.tutorial = tutorial;
                    gameStatus.SaveGameStatus();
                }
                break;
            case 3:
                if (tutorialCollider.name == "JumpTutorial_1")
                {
                    playerControllerGeneric.Jump();
                    assetsController.LoadPopup(PopupNames.TutorialJumpPopup, inGameInterface);
                }

                if (tutorialCollider.name == "DoubleJumpTutorial_1")
                {
                    playerControllerGeneric.DoubleJump();
                    assetsController.LoadPopup(PopupNames.TutorialDoubleJumpPopup, inGameInterface);
                }

                if (tutorialCollider.name == "SustJump_3")
                {
                    assetsController.LoadPopup(PopupNames.TutorialSustainedDoubleJumpPopup, inGameInterface);
                    tutorial++;
                    tutorialActive3 = false;
                    gameStatus.gameSaves.tutorial = tutorial;
                    gameStatus.SaveGameStatus();
                }
                break;
        }
    }
   
}
