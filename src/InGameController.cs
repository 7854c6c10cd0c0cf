/*
 * Keeps the in-game HUD in step with the player. Awake subscribes four handlers to static events
 * on the player controller, and each handler rewrites one text or the special button's state. The
 * coin and diamond texts are also filled once in Awake, so they show the level totals before any
 * pickup. The pause button pauses the level and opens the pause popup. OnDestroy removes the same
 * four handlers, so the static events keep no handlers of a destroyed HUD.
 */
using UnityEngine;
using UnityEngine.UI;

public class InGameController : GenericInterfaceController
{

public Text distanceRunText;
public Text coinsText;

public Text diamondsText;
public Text coinsMultiplicatorText;

public Button specialButton;


	// Use this for initialization
	public override void Start () {
        base.Start();


	}

    void Awake()
    {
        PlayerControllerGeneric.onDistanceChanged += HandleonDistanceChanged;
        PlayerControllerGeneric.onCoinCollect += HandleonCoinCollect;
        PlayerControllerGeneric.onDiamondCollect += HandleonDiamondCollect;
        PlayerControllerGeneric.onSpecialButtonActive += UpdateSpecialButtonActive;

        HandleonCoinCollect();
        HandleonDiamondCollect();
    }

    void HandleonCoinCollect()
    {
        // Mathf.Floor drops any fraction, so a total of 12.7 shows as " :12".
        coinsText.text = " :" + Mathf.Floor(LevelController.coinsPerLevel).ToString();

    }
    void HandleonDiamondCollect()
    {
        diamondsText.text = " :" + Mathf.Floor(LevelController.diamondsPerLevel).ToString();
    }

    void HandleonDistanceChanged(float currentDistance)
    {

        // The multiplier text is refreshed on each distance change, not on its own event.
        coinsMultiplicatorText.text = PlayerControllerGeneric.coinsMultiplicator.ToString();

        // Mathf.Round gives the nearest whole number, so 104.6 shows as "DIST:105".
        distanceRunText.text = "DIST:" + Mathf.Round(currentDistance).ToString();
    }
    void UpdateSpecialButtonActive(bool value)
    {
        specialButton.interactable = value;
    }



    #region Actions
    public override void PerformClickActions(GameObject button)
    {
        base.PerformClickActions(button);

        if (button.name == "PauseButton_InGame")
        {
            LevelController.instance.PauseGame();

            LoadPopup(PopupNames.PausePopup);
        }
    }

    #endregion



    public override void OnDestroy()
    {
        base.OnDestroy();

        PlayerControllerGeneric.onDistanceChanged -= HandleonDistanceChanged;
        PlayerControllerGeneric.onDiamondCollect -= HandleonDiamondCollect;
        PlayerControllerGeneric.onCoinCollect -= HandleonCoinCollect;
        PlayerControllerGeneric.onSpecialButtonActive -= UpdateSpecialButtonActive;
    }




}
