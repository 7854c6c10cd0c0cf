/*
 * Runs the character upgrade screen. The player browses characters with a moving camera, buys
 * characters, armor upgrades and skins, trades hard currency for coins, and opens the shop, social
 * and game-service panels. Saved progress comes from GameController's GameStatus, and prices and
 * stats come from GameConfig, both indexed by the same character index as the playerProperties
 * scene array. Arrow clicks change actualPlayer and start iTween moves. TweenDone, called when
 * those moves complete, refreshes the stats and then either makes an owned character current and
 * saves it, or shows the lock overlay with the character's price. Skin buttons report through the
 * static onSkinSelect event, which Start subscribes to and OnDestroy removes.
 */
using SA.Common.Pattern;
using UnityEngine;
using UnityEngine.UI;

public class UpgradeController : GenericInterfaceController
{
	/// <summary>
	/// Scene objects for one character, read by the same index used for gameConfig.playerProperties
	/// and the saved playerProperties.
	/// </summary>
	[System.Serializable]
	public struct PlayerProperties
	{
		public Transform trans;

		public Animator animator;

		/// <summary>
		/// Despite its name this is a Renderer; skins are shown by replacing its sharedMaterial.
		/// </summary>
		public Renderer material;
	}

	[System.Serializable]
	public struct Infos
	{
		public Text armorName;

		public Text armorLevel;

		public Text bestDistance;

		public Text bestScore;

		public Text upgradePrice;
	}

	/// <summary>
	/// A stat bar: indicatorImage fills to the current level's value and indicatorNextImage to the
	/// next level's value, so the gap between them previews an upgrade.
	/// </summary>
	[System.Serializable]
	public struct StatsIndicator
	{
		public GameObject indicatorObject;

		public Image indicatorImage;

		public Image indicatorNextImage;
	}

	private GameStatus gameStatus;

	private GameConfig gameConfig;

	/// <summary>
	/// Index of the character the save treats as selected; it only changes to an owned character,
	/// in BuyPlayer or TweenDone.
	/// </summary>
	private int currentPlayer;

	public Text totalCoinsText;

	public Text totalDiamondsText;

	public Infos infos;

	public StatsIndicator jumpIndicator;

	public StatsIndicator doubleJumpIndicator;

	public StatsIndicator speedIndicator;

	public StatsIndicator boostIndicator;

	public GameObject buyUpgradeButton;

	public GameObject buyCharacterButton;

	public GameObject buySkinButton;

	public Transform skinHolder;

	public GameObject skinPrefab;

	public Text skinPriceText;

	public GameObject leftArrowButton;

	public GameObject rightArrowButton;

	public GameObject leftPanel;

	public GameObject leftSocialPanel;

	public GameObject lockPlayer;

	public Text playerPrice;

	public Transform cameraTransform;

	public Transform[] cameraPoints;

	public PlayerProperties[] playerProperties;

	public GameObject backButton;

	public GameObject shopPanel;

	public GameObject shopButton;

	private PlayerProperties currentPlayerProperties;

	/// <summary>
	/// The character shown before the last SetCurrentCharacter call, so it can be sent back to its
	/// menu idle animation.
	/// </summary>
	private PlayerProperties lastPlayerProperties;

	/// <summary>
	/// Index of the skin last chosen in the skin list; it persists across character changes until a
	/// new skin is chosen.
	/// </summary>
	private int skinIndex;

	/// <summary>
	/// True from the start of an arrow move until TweenDone runs; while set, arrow and buy clicks
	/// are ignored.
	/// </summary>
	private bool tweenRun;

	/// <summary>
	/// Index of the character the camera is showing, which may not be owned; public so other
	/// scripts can read it.
	/// </summary>
	public int actualPlayer;

	private Vector3 shopPanelInitialPosition;

	/// <summary>
	/// Start keeps these positions so panels can be tweened between their on-screen and hidden
	/// places.
	/// </summary>
	private Vector3 panelLeftInitialPosition;

	private Vector3 panelLeftSocialInitialPosition;

	private Vector3 backButtonInitialPosition;

	/// <summary>
	/// Each stat value is divided by its max to get an image fill amount between 0 and 1, e.g. a
	/// jump power of 20 gives 20 / 25 = 0.8.
	/// </summary>
	private float jumpMaxValue = 25f;

	private float doubleJumpMaxValue = 25f;

	private float speedMaxValue = 12f;

	private float boostMaxValue = 2f;

	private float timeForTween = 0.5f;

	/// <summary>
	/// When true, TweenDone leaves the left panel where it is instead of sliding it back on screen.
	/// </summary>
	private bool socialState = true;

	public string price1;

	public string price2;

	public Text price1Text;

	public Text price2Text;

	/// <summary>
	/// Set by the arrow moves and consumed by the next SetCurrentCharacter call, which swaps the
	/// characters' idle animations only once per move.
	/// </summary>
	private bool idleAnimationOn;

	private bool shopActive;

	[SerializeField]
	private Image googlePlayImage;

	[SerializeField]
	private Text playerNameText;

	/// <summary>
	/// Static, so every listening controller receives each selection; OnDestroy removes this
	/// instance's handler.
	/// </summary>
	public static event SkinSelect onSkinSelect;

	/// <summary>
	/// Called by skin list entries; it checks for null first so raising the event with no
	/// subscribers does nothing.
	/// </summary>
	public static void TriggerSkinSelectEvent(SkinProperties script)
	{
		if (UpgradeController.onSkinSelect != null)
		{
			UpgradeController.onSkinSelect(script);
		}
	}

	public override void Start()
	{
		base.Start();
		// The back button and shop panel start hidden: the back button 3 units to the left and the
		// shop panel 15 units down. Their original positions are kept so later tweens can return
		// them.
		backButtonInitialPosition = backButton.transform.position;
		backButton.transform.position = backButton.transform.position - new Vector3(3f, 0f, 0f);
		shopPanelInitialPosition = shopPanel.transform.position;
		shopPanel.transform.position = shopPanel.transform.position - new Vector3(0f, 15f, 0f);
		gameStatus = GameController.current.GetGameStatus();
		gameConfig = GameController.current.GetGameConfig();
		currentPlayer = gameStatus.gameSaves.currentPlayer;
		actualPlayer = currentPlayer;
		panelLeftInitialPosition = leftPanel.transform.position;
		// The social panel is placed 15 units left of the left panel; that hidden spot is saved
		// and reused as the off-screen target for both left panels.
		leftSocialPanel.transform.position = leftPanel.transform.position - new Vector3(15f, 0f, 0f);
		panelLeftSocialInitialPosition = leftSocialPanel.transform.position;
		SetArrowButtons();
		// Must run before UpdatePlayerStats, because SetCurrentCharacter copies this value into
		// lastPlayerProperties.
		currentPlayerProperties = playerProperties[currentPlayer];
		buyCharacterButton.SetActive(false);
		lockPlayer.SetActive(false);
		UpdateCurrencies();
		UpdatePlayerStats(currentPlayer);
		// Subscribed after the stats and skin list are built, so a selection is only handled once
		// the data fields are set.
		UpgradeController.onSkinSelect += HandleSkinSelect;
		buySkinButton.GetComponent<Button>().onClick.AddListener(BuySkin);
		buySkinButton.gameObject.SetActive(false);
		// The camera jumps straight to the saved character's point; only the arrow moves tween it.
		cameraTransform.position = cameraPoints[actualPlayer].position;
		SetPlayerSkin();
		UpdateGooglePlayImageAndName();
		// Characters 1 to 3, except the current one, are put into their menu idle animation.
		for (int i = 1; i < 4; i++)
		{
			if (i != currentPlayer)
			{
				playerProperties[i].animator.SetTrigger("EnterMenuIdle");
			}
		}
	}

	/// <summary>
	/// Hides the arrow that would step past either end of playerProperties; the move methods rely
	/// on this and do no bounds check of their own.
	/// </summary>
	private void SetArrowButtons()
	{
		if (actualPlayer == 0)
		{
			leftArrowButton.SetActive(false);
			rightArrowButton.SetActive(true);
		}
		else if (actualPlayer == playerProperties.Length - 1)
		{
			leftArrowButton.SetActive(true);
			rightArrowButton.SetActive(false);
		}
		else
		{
			leftArrowButton.SetActive(true);
			rightArrowButton.SetActive(true);
		}
	}

	private void UpdateCurrencies()
	{
		totalCoinsText.text = gameStatus.gameSaves.money.ToString();
		totalDiamondsText.text = gameStatus.gameSaves.hardCurrency.ToString();
	}

	private void Update()
	{
		if (gameStatus.gameSaves.playerProperties[1].skinOwned[1] == 0 && gameStatus.gameSaves.playerProperties[1].skinOwned[2] == 0 && gameStatus.gameSaves.playerProperties[1].skinOwned[3] == 0 && gameStatus.gameSaves.playerProperties[4].skinOwned[2] == 0)
		{
			return;
		}
	}

	/// <summary>
	/// Rebuilds the skin list and all info and stat displays for one character index. Prices and
	/// stats come from the config arrays at the saved armor level; the "next" bars use level + 1.
	/// </summary>
	private void UpdatePlayerStats(int _currentPlayer)
	{
		UpdatePlayerSkins(_currentPlayer);
		SetCurrentCharacter(_currentPlayer);
		infos.upgradePrice.gameObject.SetActive(true);
		infos.armorName.text = gameConfig.playerProperties[_currentPlayer].name;
		// The shown level is the saved level plus one. For example, with 6 upgrade prices, level 4
		// shows "5" and costs upgradePrice[5], while level 5 gives 6 >= 6 and shows MAX with the
		// price and buy button hidden.
		if (gameStatus.gameSaves.playerProperties[_currentPlayer].armorLevel.level + 1 >= gameConfig.playerProperties[_currentPlayer].upgradePrice.Length)
		{
			infos.armorLevel.text = "MAX";
			infos.upgradePrice.gameObject.SetActive(false);
			buyUpgradeButton.gameObject.SetActive(false);
		}
		else
		{
			infos.armorLevel.text = (gameStatus.gameSaves.playerProperties[_currentPlayer].armorLevel.level + 1).ToString();
			infos.upgradePrice.text = gameConfig.playerProperties[_currentPlayer].upgradePrice[gameStatus.gameSaves.playerProperties[_currentPlayer].armorLevel.level + 1].ToString();
			buyUpgradeButton.gameObject.SetActive(true);
			infos.upgradePrice.gameObject.SetActive(true);
		}
		infos.bestDistance.text = gameStatus.gameSaves.playerProperties[_currentPlayer].bestDistance.ToString();
		// The boost bar appears only if the character has jump or double-jump boost values; jump
		// boost wins when both exist, and the value is divided by 2.
		if (gameConfig.playerProperties[_currentPlayer].jumpPowerBoostUpgrade.Length > 0 || gameConfig.playerProperties[_currentPlayer].doubleJumpPowerBoostUpgrade.Length > 0)
		{
			boostIndicator.indicatorObject.SetActive(true);
			if (gameConfig.playerProperties[_currentPlayer].jumpPowerBoostUpgrade.Length > 0)
			{
				boostIndicator.indicatorImage.fillAmount = gameConfig.playerProperties[_currentPlayer].jumpPowerBoostUpgrade[gameStatus.gameSaves.playerProperties[_currentPlayer].armorLevel.level] / boostMaxValue;
			}
			else if (gameConfig.playerProperties[_currentPlayer].doubleJumpPowerBoostUpgrade.Length > 0)
			{
				boostIndicator.indicatorImage.fillAmount = gameConfig.playerProperties[_currentPlayer].doubleJumpPowerBoostUpgrade[gameStatus.gameSaves.playerProperties[_currentPlayer].armorLevel.level] / boostMaxValue;
			}
			// Ownership here is read for actualPlayer; an unowned character gets an empty next bar
			// so no upgrade is previewed.
			if (gameStatus.gameSaves.characterOwned[actualPlayer] == 1)
			{
				if (gameConfig.playerProperties[_currentPlayer].jumpPowerBoostUpgrade.Length > 0)
				{
					if (gameConfig.playerProperties[_currentPlayer].jumpPowerBoostUpgrade.Length > gameStatus.gameSaves.playerProperties[_currentPlayer].armorLevel.level + 1)
					{
						boostIndicator.indicatorNextImage.fillAmount = gameConfig.playerProperties[_currentPlayer].jumpPowerBoostUpgrade[gameStatus.gameSaves.playerProperties[_currentPlayer].armorLevel.level + 1] / boostMaxValue;
					}
				}
				else if (gameConfig.playerProperties[_currentPlayer].doubleJumpPowerBoostUpgrade.Length > 0 && gameConfig.playerProperties[_currentPlayer].doubleJumpPowerBoostUpgrade.Length > gameStatus.gameSaves.playerProperties[_currentPlayer].armorLevel.level + 1)
				{
					boostIndicator.indicatorNextImage.fillAmount = gameConfig.playerProperties[_currentPlayer].doubleJumpPowerBoostUpgrade[gameStatus.gameSaves.playerProperties[_currentPlayer].armorLevel.level + 1] / boostMaxValue;
				}
			}
			else
			{
				boostIndicator.indicatorNextImage.fillAmount = 0f;
			}
		}
		else
		{
			boostIndicator.indicatorObject.SetActive(false);
		}
		// The jump bar has no length check, so every character's jumpPowerUpgrade must have an
		// entry at the saved level.
		jumpIndicator.indicatorImage.fillAmount = gameConfig.playerProperties[_currentPlayer].jumpPowerUpgrade[gameStatus.gameSaves.playerProperties[_currentPlayer].armorLevel.level] / jumpMaxValue;
		if (gameStatus.gameSaves.characterOwned[actualPlayer] == 1)
		{
			if (gameConfig.playerProperties[_currentPlayer].jumpPowerUpgrade.Length > gameStatus.gameSaves.playerProperties[_currentPlayer].armorLevel.level + 1)
			{
				jumpIndicator.indicatorNextImage.fillAmount = gameConfig.playerProperties[_currentPlayer].jumpPowerUpgrade[gameStatus.gameSaves.playerProperties[_currentPlayer].armorLevel.level + 1] / jumpMaxValue;
			}
		}
		else
		{
			jumpIndicator.indicatorNextImage.fillAmount = 0f;
		}
		if (gameConfig.playerProperties[_currentPlayer].doubleJumpPowerUpgrade.Length > 0)
		{
			doubleJumpIndicator.indicatorImage.fillAmount = gameConfig.playerProperties[_currentPlayer].doubleJumpPowerUpgrade[gameStatus.gameSaves.playerProperties[_currentPlayer].armorLevel.level] / doubleJumpMaxValue;
			if (gameStatus.gameSaves.characterOwned[actualPlayer] == 1)
			{
				if (gameConfig.playerProperties[_currentPlayer].doubleJumpPowerUpgrade.Length > gameStatus.gameSaves.playerProperties[_currentPlayer].armorLevel.level + 1)
				{
					doubleJumpIndicator.indicatorNextImage.fillAmount = gameConfig.playerProperties[_currentPlayer].doubleJumpPowerUpgrade[gameStatus.gameSaves.playerProperties[_currentPlayer].armorLevel.level + 1] / doubleJumpMaxValue;
				}
			}
			else
			{
				doubleJumpIndicator.indicatorNextImage.fillAmount = 0f;
			}
			doubleJumpIndicator.indicatorObject.SetActive(true);
		}
		else
		{
			doubleJumpIndicator.indicatorObject.SetActive(false);
		}
		// Speed has no per-level array; for example, a speed of 6 fills 6 / 12 = 0.5.
		speedIndicator.indicatorImage.fillAmount = gameConfig.playerProperties[_currentPlayer].speed / speedMaxValue;
	}

	/// <summary>
	/// The buy-skin button is decided first, using the old list's child count and the last chosen
	/// skinIndex. After that the old entries are destroyed and one entry per configured skin is
	/// created.
	/// </summary>
	private void UpdatePlayerSkins(int _currentPlayer)
	{
		skinHolder.gameObject.SetActive(true);
		if (skinHolder.childCount == 0 || gameStatus.gameSaves.playerProperties[_currentPlayer].skinOwned[skinIndex] == 1 || gameStatus.gameSaves.characterOwned[_currentPlayer] == 0)
		{
			buySkinButton.SetActive(false);
		}
		else
		{
			buySkinButton.SetActive(true);
		}
		for (int i = 0; i < skinHolder.childCount; i++)
		{
			// Unity's Destroy is deferred to the end of the frame, so the children remain during
			// this loop and indexing by i visits each one.
			Object.Destroy(skinHolder.GetChild(i).gameObject);
		}
		if (gameConfig.playerProperties[_currentPlayer].skinProperties.Length <= 0)
		{
			return;
		}
		for (int j = 0; j < gameConfig.playerProperties[_currentPlayer].skinProperties.Length; j++)
		{
			GameObject obj = Object.Instantiate(skinPrefab);
			obj.transform.SetParent(skinHolder);
			// Reset after reparenting so the entry keeps its prefab size inside the layout.
			obj.transform.localScale = Vector3.one;
			obj.GetComponent<Image>().sprite = gameConfig.playerProperties[_currentPlayer].skinProperties[j].skinSprite;
			// This index is what onSkinSelect passes back to HandleSkinSelect.
			obj.GetComponent<SkinProperties>().index = j;
		}
	}

	/// <summary>
	/// Records the previous character and, once per arrow move, swaps animations. The newly shown
	/// character exits idle if it is owned, and the previous one re-enters idle. Later calls from
	/// UpdatePlayerStats only copy the properties.
	/// </summary>
	private void SetCurrentCharacter(int _currentPlayer)
	{
		lastPlayerProperties = currentPlayerProperties;
		currentPlayerProperties = playerProperties[_currentPlayer];
		if (idleAnimationOn)
		{
			if (gameStatus.gameSaves.characterOwned[_currentPlayer] == 1 || lockPlayer.activeSelf)
			{
				Debug.Log("plm");
				playerProperties[_currentPlayer].animator.SetTrigger("ExitMenuIdle");
			}
			lastPlayerProperties.animator.SetTrigger("EnterMenuIdle");
			idleAnimationOn = false;
		}
	}

	/// <summary>
	/// An owned skin is equipped and saved. An unowned one is only previewed on the renderer, with
	/// its hard-currency price shown and the buy button enabled.
	/// </summary>
	private void HandleSkinSelect(SkinProperties script)
	{
		skinIndex = script.index;
		if (gameStatus.gameSaves.playerProperties[currentPlayer].skinOwned[skinIndex] == 1)
		{
			Debug.Log(playerProperties[actualPlayer].animator.ToString());
			EquipSkin();
			buySkinButton.gameObject.SetActive(false);
		}
		else
		{
			playerProperties[currentPlayer].material.sharedMaterial = gameConfig.playerProperties[currentPlayer].skinProperties[skinIndex].skinMaterial;
			SetSkinPrice();
			buySkinButton.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// The skin choice is written to the save only when the character has a renderer.
	/// </summary>
	private void EquipSkin()
	{
		if (playerProperties[currentPlayer].material != null)
		{
			playerProperties[currentPlayer].material.sharedMaterial = gameConfig.playerProperties[currentPlayer].skinProperties[skinIndex].skinMaterial;
			gameStatus.gameSaves.playerProperties[currentPlayer].currentSkin.level = skinIndex;
			gameStatus.SaveGameStatus();
		}
	}

	/// <summary>
	/// Applies the saved skin at start; it is skipped for characters with no renderer or no
	/// configured skins.
	/// </summary>
	private void SetPlayerSkin()
	{
		if (playerProperties[currentPlayer].material != null && gameConfig.playerProperties[currentPlayer].skinProperties.Length > 0)
		{
			playerProperties[currentPlayer].material.sharedMaterial = gameConfig.playerProperties[currentPlayer].skinProperties[gameStatus.gameSaves.playerProperties[currentPlayer].currentSkin.level].skinMaterial;
		}
	}

	private void SetSkinPrice()
	{
		skinPriceText.text = gameConfig.playerProperties[currentPlayer].skinProperties[skinIndex].hardCurrencyPrice.ToString();
	}

	/// <summary>
	/// Stops silently if the hard currency is short. Otherwise it deducts the price, marks the skin
	/// owned, and equips it, which also saves. For example, a price of 50 with 60 held leaves 10.
	/// </summary>
	private void BuySkin()
	{
		if (gameConfig.playerProperties[currentPlayer].skinProperties[skinIndex].hardCurrencyPrice > gameStatus.gameSaves.hardCurrency)
		{
			return;
		}
		Singleton<UM_GameServiceManager>.Instance.UnlockAchievement("beautifull");
		gameStatus.gameSaves.hardCurrency -= gameConfig.playerProperties[currentPlayer].skinProperties[skinIndex].hardCurrencyPrice;
		gameStatus.gameSaves.playerProperties[currentPlayer].skinOwned[skinIndex] = 1;
		buySkinButton.gameObject.SetActive(false);
		EquipSkin();
		UpdateCurrencies();
	}

	/// <summary>
	/// Dispatches clicks by the GameObject name of the button; arrow and buy actions are dropped
	/// while a camera tween runs.
	/// </summary>
	public override void PerformClickActions(GameObject button)
	{
		base.PerformClickActions(button);
		if (button.name == "PlayButton_Upgrade")
		{
			LoadNewScene(SceneNames.Game, true);
		}
		if (button.name == "BackButton_Upgrade")
		{
			LoadNewScene(SceneNames.Menus, true);
		}
		if (button.name == "LeftArrow")
		{
			if (!tweenRun)
			{
				MoveLeft();
			}
		}
		if (button.name == "RightArrow")
		{
			if (!tweenRun)
			{
				MoveRight();
			}
		}
		if (button.name == "BuyUpgradeButton")
		{
			if (!tweenRun)
			{
				BuyUpgradeButton();
			}
		}
		if (button.name == "BuyPlayerButton")
		{
			if (!tweenRun)
			{
				BuyPlayer();
			}
		}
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
	}

	/// <summary>
	/// Order: charge the next level's price, as shown, raise the level, save, then refresh the UI
	/// from the saved values.
	/// </summary>
	private void BuyUpgradeButton()
	{
		if (gameStatus.gameSaves.money < gameConfig.playerProperties[currentPlayer].upgradePrice[gameStatus.gameSaves.playerProperties[currentPlayer].armorLevel.level + 1] )
		{
			return;
		}
		gameStatus.gameSaves.money -= gameConfig.playerProperties[currentPlayer].upgradePrice[gameStatus.gameSaves.playerProperties[currentPlayer].armorLevel.level + 1];
		gameStatus.gameSaves.playerProperties[currentPlayer].armorLevel.level++;
		gameStatus.SaveGameStatus();
		UpdatePlayerStats(currentPlayer);
		UpdateCurrencies();
		// After each purchase every character is checked for level 5, with characters 0 and 3
		// sharing one achievement.
		if (gameStatus.gameSaves.playerProperties[0].armorLevel.level == 5 || gameStatus.gameSaves.playerProperties[3].armorLevel.level == 5)
		{
			Singleton<UM_GameServiceManager>.Instance.UnlockAchievement("maxOutAssault");
		}
		if (gameStatus.gameSaves.playerProperties[1].armorLevel.level == 5)
		{
			Singleton<UM_GameServiceManager>.Instance.UnlockAchievement("maxOutTank");
		}
		if (gameStatus.gameSaves.playerProperties[2].armorLevel.level == 5)
		{
			Singleton<UM_GameServiceManager>.Instance.UnlockAchievement("maxOutRecon");
		}
	}

	/// <summary>
	/// Buys the character the camera shows: charges its price, makes it current and owned, saves,
	/// and swaps the lock overlay and buy button for the upgrade button.
	/// </summary>
	private void BuyPlayer()
	{
		if (gameStatus.gameSaves.money < gameConfig.playerProperties[actualPlayer].price)
		{
			return;
		}
		gameStatus.gameSaves.money -= gameConfig.playerProperties[actualPlayer].price;
		playerProperties[actualPlayer].animator.SetTrigger("ExitMenuIdle");
		currentPlayer = actualPlayer;
		gameStatus.gameSaves.currentPlayer = currentPlayer;
		gameStatus.gameSaves.characterOwned[currentPlayer] = 1;
		gameStatus.SaveGameStatus();
		UpdateCurrencies();
		UpdatePlayerStats(currentPlayer);
		buyCharacterButton.SetActive(false);
		buyUpgradeButton.SetActive(true);
		lockPlayer.SetActive(false);
		switch (currentPlayer)
		{
		case 1:
			Singleton<UM_GameServiceManager>.Instance.UnlockAchievement("tankDriver");
			break;
		case 2:
			Singleton<UM_GameServiceManager>.Instance.UnlockAchievement("reconMission");
			break;
		case 3:
			Singleton<UM_GameServiceManager>.Instance.UnlockAchievement("advancedAssault");
			break;
		}
	}

	/// <summary>
	/// socialState and idleAnimationOn are set even when a tween is running and the move is
	/// refused.
	/// </summary>
	public void MoveLeft()
	{
		socialState = false;
		idleAnimationOn = true;
		if (!tweenRun)
		{
			actualPlayer--;
			SetArrowButtons();
			tweenRun = true;
			lockPlayer.SetActive(false);
			SetCurrentCharacter(actualPlayer);
			iTween.RotateTo(cameraTransform.gameObject, cameraPoints[actualPlayer].rotation.eulerAngles, timeForTween);
			// Each tween names TweenDone as its completion callback, so TweenDone is called once
			// per finished tween, not once per move.
			iTween.MoveTo(cameraTransform.gameObject, iTween.Hash("position", cameraPoints[actualPlayer].position, "time", timeForTween, "easetype", iTween.EaseType.easeInOutQuad, "oncomplete", "TweenDone", "oncompletetarget", gameObject));
			// The left panel slides to the hidden spot during the move; TweenDone slides it back
			// unless the social or shop panel is open.
			iTween.MoveTo(leftPanel, iTween.Hash("position", panelLeftSocialInitialPosition, "time", timeForTween, "easetype", iTween.EaseType.easeInOutQuad, "oncomplete", "TweenDone", "oncompletetarget", gameObject));
			iTween.MoveTo(leftSocialPanel, iTween.Hash("position", panelLeftSocialInitialPosition, "time", timeForTween, "easetype", iTween.EaseType.easeInOutQuad, "oncomplete", "TweenDone", "oncompletetarget", gameObject));
			iTween.MoveTo(backButton, iTween.Hash("position", backButtonInitialPosition - new Vector3(3f, 0f, 0f), "time", timeForTween, "easetype", iTween.EaseType.easeInOutQuad, "oncomplete", "TweenDone", "oncompletetarget", gameObject));
		}
	}

	public void MoveRight()
	{
		socialState = false;
		idleAnimationOn = true;
		if (!tweenRun)
		{
			actualPlayer++;
			SetArrowButtons();
			tweenRun = true;
			lockPlayer.SetActive(false);
			SetCurrentCharacter(actualPlayer);
			iTween.RotateTo(cameraTransform.gameObject, cameraPoints[actualPlayer].rotation.eulerAngles, timeForTween);
			iTween.MoveTo(cameraTransform.gameObject, iTween.Hash("position", cameraPoints[actualPlayer].position, "time", timeForTween, "easetype", iTween.EaseType.easeInOutQuad, "oncomplete", "TweenDone", "oncompletetarget", gameObject));
			iTween.MoveTo(leftSocialPanel, iTween.Hash("position", panelLeftSocialInitialPosition, "time", timeForTween, "easetype", iTween.EaseType.easeInOutQuad, "oncomplete", "TweenDone", "oncompletetarget", gameObject));
			iTween.MoveTo(leftPanel, iTween.Hash("position", panelLeftSocialInitialPosition, "time", timeForTween, "easetype", iTween.EaseType.easeInOutQuad, "oncomplete", "TweenDone", "oncompletetarget", gameObject));
			iTween.MoveTo(backButton, iTween.Hash("position", backButtonInitialPosition - new Vector3(3f, 0f, 0f), "time", timeForTween, "easetype", iTween.EaseType.easeInOutQuad, "oncomplete", "TweenDone", "oncompletetarget", gameObject));
		}
	}

	/// <summary>
	/// Closes the shop: the left panel returns on screen, the social panel and back button go to
	/// their hidden spots, and the shop panel drops 15 units.
	/// </summary>
	public void BackButton()
	{
		iTween.MoveTo(backButton, iTween.Hash("position", backButtonInitialPosition - new Vector3(3f, 0f, 0f), "time", timeForTween, "easetype", iTween.EaseType.easeInOutQuad, "oncomplete", "TweenDone", "oncompletetarget", gameObject));
		iTween.MoveTo(leftSocialPanel, iTween.Hash("position", panelLeftSocialInitialPosition, "time", timeForTween, "easetype", iTween.EaseType.easeInOutQuad, "oncomplete", "TweenDone", "oncompletetarget", gameObject));
		iTween.MoveTo(leftPanel, iTween.Hash("position", panelLeftInitialPosition, "time", timeForTween, "easetype", iTween.EaseType.easeInOutQuad, "oncomplete", "TweenDone", "oncompletetarget", gameObject));
		iTween.MoveTo(shopPanel, iTween.Hash("position", shopPanelInitialPosition - new Vector3(0f, 15f, 0f), "time", timeForTween, "easetype", iTween.EaseType.easeInOutQuad, "oncomplete", "TweenDone", "oncompletetarget", gameObject));
		shopActive = false;
	}

	/// <summary>
	/// Opens the shop by copying the two price strings into their labels, sliding both left panels
	/// to the hidden spot, and raising the shop panel and back button to their original positions.
	/// </summary>
	public void ShopButton()
	{
		shopActive = true;
		Debug.Log("Updatepreturiiap");
		price1Text.text = price1;
		price2Text.text = price2;
		iTween.MoveTo(leftPanel, iTween.Hash("position", panelLeftSocialInitialPosition, "time", timeForTween, "easetype", iTween.EaseType.easeInOutQuad, "oncomplete", "TweenDone", "oncompletetarget", gameObject));
		iTween.MoveTo(leftSocialPanel, iTween.Hash("position", panelLeftSocialInitialPosition, "time", timeForTween, "easetype", iTween.EaseType.easeInOutQuad, "oncomplete", "TweenDone", "oncompletetarget", gameObject));
		iTween.MoveTo(shopPanel, iTween.Hash("position", shopPanelInitialPosition, "time", timeForTween, "easetype", iTween.EaseType.easeInOutQuad, "oncomplete", "TweenDone", "oncompletetarget", gameObject));
		iTween.MoveTo(backButton, iTween.Hash("position", backButtonInitialPosition, "time", timeForTween, "easetype", iTween.EaseType.easeInOutQuad, "oncomplete", "TweenDone", "oncompletetarget", gameObject));
	}

	/// <summary>
	/// Fetches the game status again and forwards the purchase to the Purchaser on the object named
	/// "iAP", then redraws the currency texts.
	/// </summary>
	public void ShopBuyDiamond1Button()
	{
		gameStatus = GameController.current.GetGameStatus();
		GameObject.Find("iAP").GetComponent<CompleteProject.Purchaser>().Buy100Diamonds();
		UpdateCurrencies();
	}

	public void ShopBuyDiamond2Button()
	{
		gameStatus = GameController.current.GetGameStatus();
		GameObject.Find("iAP").GetComponent<CompleteProject.Purchaser>().Buy300Diamonds();
		UpdateCurrencies();
	}

	/// <summary>
	/// Trades hard currency for coins only when enough is held; otherwise only the labels are
	/// redrawn.
	/// </summary>
	public void ShopBuyCoins1()
	{
		if (gameStatus.gameSaves.hardCurrency >= 1)
		{
			gameStatus.gameSaves.hardCurrency--;
			gameStatus.gameSaves.money += 100;
		}
		UpdateCurrencies();
	}

	/// <summary>
	/// For example, 15 hard currency becomes 5, and 1100 coins are added.
	/// </summary>
	public void ShopBuyCoins2()
	{
		if (gameStatus.gameSaves.hardCurrency >= 10)
		{
			gameStatus.gameSaves.hardCurrency -= 10;
			gameStatus.gameSaves.money += 1100;
		}
		UpdateCurrencies();
	}

	public void ShopBuyCoins3()
	{
		if (gameStatus.gameSaves.hardCurrency >= 100)
		{
			gameStatus.gameSaves.hardCurrency -= 100;
			gameStatus.gameSaves.money += 12000;
		}
		UpdateCurrencies();
	}

	/// <summary>
	/// Moves the social panel into the left panel's place and the left panel out. socialState keeps
	/// TweenDone from bringing the left panel back. The social panel's tween names no completion
	/// callback.
	/// </summary>
	public void SocialButton()
	{
		socialState = true;
		iTween.MoveTo(leftSocialPanel, iTween.Hash("position", panelLeftInitialPosition, "time", timeForTween, "easetype", iTween.EaseType.easeInOutQuad, "oncompletetarget", gameObject));
		iTween.MoveTo(backButton, iTween.Hash("position", backButtonInitialPosition, "time", timeForTween, "easetype", iTween.EaseType.easeInOutQuad, "oncomplete", "TweenDone", "oncompletetarget", gameObject));
		iTween.MoveTo(leftPanel, iTween.Hash("position", panelLeftSocialInitialPosition, "time", timeForTween, "easetype", iTween.EaseType.easeInOutQuad, "oncomplete", "TweenDone", "oncompletetarget", gameObject));
		iTween.MoveTo(shopPanel, iTween.Hash("position", shopPanelInitialPosition - new Vector3(0f, 15f, 0f), "time", timeForTween, "easetype", iTween.EaseType.easeInOutQuad, "oncomplete", "TweenDone", "oncompletetarget", gameObject));
	}

	/// <summary>
	/// Finishes an arrow move. The left panel comes back unless the social or shop panel is open.
	/// An owned character then becomes current, and its upgrade button shows only below the max
	/// level. An unowned one gets the lock overlay, its price and the buy button, with the skins
	/// and upgrade price hidden.
	/// </summary>
	private void TweenDone()
	{
		if (!socialState && !shopActive)
		{
			iTween.MoveTo(leftPanel, iTween.Hash("position", panelLeftInitialPosition, "time", timeForTween, "easetype", iTween.EaseType.easeInOutQuad, "oncomplete", "TweenDone", "oncompletetarget", gameObject));
		}
		tweenRun = false;
		if (gameStatus.gameSaves.characterOwned[actualPlayer] == 1)
		{
			currentPlayer = actualPlayer;
			UpdatePlayerStats(currentPlayer);
			buyCharacterButton.SetActive(false);
			if (gameStatus.gameSaves.playerProperties[actualPlayer].armorLevel.level + 1 < gameConfig.playerProperties[actualPlayer].upgradePrice.Length)
			{
				buyUpgradeButton.SetActive(true);
			}
			// Browsing to an owned character is enough to save it as the selected character.
			gameStatus.gameSaves.currentPlayer = currentPlayer;
			gameStatus.SaveGameStatus();
		}
		else
		{
			UpdatePlayerStats(actualPlayer);
			skinHolder.gameObject.SetActive(false);
			infos.upgradePrice.gameObject.SetActive(false);
			lockPlayer.SetActive(true);
			playerPrice.text = gameConfig.playerProperties[actualPlayer].price.ToString();
			buyCharacterButton.SetActive(true);
			buyUpgradeButton.SetActive(false);
		}
	}

	/// <summary>
	/// When signed in to the game service, shows the player's small photo as a sprite covering the
	/// whole texture, with a centered pivot and 100 pixels per unit, plus the player's name;
	/// otherwise it hides the image.
	/// </summary>
	public void UpdateGooglePlayImageAndName()
	{
		if (Singleton<UM_GameServiceManager>.Instance.IsConnected)
		{
			Texture2D smallPhoto = Singleton<UM_GameServiceManager>.Instance.Player.SmallPhoto;
			Rect rect = new Rect(0f, 0f, smallPhoto.width, smallPhoto.height);
			googlePlayImage.sprite = Sprite.Create(smallPhoto, rect, new Vector2(0.5f, 0.5f), 100f);
			playerNameText.text = Singleton<UM_GameServiceManager>.Instance.Player.Name;
			googlePlayImage.gameObject.SetActive(true);
		}
		else
		{
			googlePlayImage.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Requests a connection if needed, then immediately asks for the achievements UI.
	/// </summary>
	public void AchievementsButton()
	{
		if (!Singleton<UM_GameServiceManager>.Instance.IsConnected)
		{
			Singleton<UM_GameServiceManager>.Instance.Connect();
		}
		Singleton<UM_GameServiceManager>.Instance.ShowAchievementsUI();
	}

	public void LeaderboardButton()
	{
		if (!Singleton<UM_GameServiceManager>.Instance.IsConnected)
		{
			Singleton<UM_GameServiceManager>.Instance.Connect();
		}
		// Shows the leaderboard with the id "bestScore".
		Singleton<UM_GameServiceManager>.Instance.ShowLeaderBoardUI("bestScore");
	}

	public void SignInButton()
	{
		if (!Singleton<UM_GameServiceManager>.Instance.IsConnected)
		{
			Singleton<UM_GameServiceManager>.Instance.Connect();
		}
	}

	public void SignOutButton()
	{
		if (Singleton<UM_GameServiceManager>.Instance.IsConnected)
		{
			Singleton<UM_GameServiceManager>.Instance.Disconnect();
		}
	}

	/// <summary>
	/// Opens a page through Application.OpenURL and records a named analytics event.
	/// </summary>
	public void LikeButton()
	{
		Application.OpenURL("fb://page/100000000000000");
		UnityEngine.Analytics.Analytics.CustomEvent("likeButton");
	}

	public void RateButton()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=ro.Elvatra.ironsuit");
		UnityEngine.Analytics.Analytics.CustomEvent("rateButton");
	}

	/// <summary>
	/// Removes the handler from the static event so that skin selections after this controller is
	/// destroyed no longer call it.
	/// </summary>
	public override void OnDestroy()
	{
		base.OnDestroy();
		UpgradeController.onSkinSelect -= HandleSkinSelect;
	}
}
