/*
 * Runs a side-scrolling runner character. Each physics step it eases horizontal speed toward a
 * distance-dependent target, applies jump input and gravity, runs a timed flight powerup and a
 * timed coin magnet, and moves the CharacterController. Start reads the save data and config to
 * set speed, jump forces and skin, then starts a coroutine that keeps spawning enemy bullets aimed
 * just ahead of the player. Trigger contacts collect coins, diamonds and powerups, pause for
 * tutorials, or explode the player; an explosion schedules PlayerDeath two seconds later, which
 * saves score and best distance and raises the static death event. Update only counts timers down,
 * and FixedUpdate acts on the resulting flags and counters.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SA.Common.Pattern;
using EZCameraShake;
using UnityEngine.Analytics;
using Random = UnityEngine.Random;


/// <summary>
/// Static fields such as coinsMultiplicator, distancePlayerRun, score and landedAnimValue, and the
/// static events, are shared with other components rather than per instance.
/// </summary>
public class PlayerControllerGeneric : MonoBehaviour
{
    /// <summary>
    /// Velocity in units per second. It is multiplied by fixedDeltaTime and passed to
    /// CharacterController.Move; x eases toward maxSpeed, and y is changed by jumps, flight and
    /// gravity and clamped to ±25 each step.
    /// </summary>
    public Vector3 moveDirection;

    /// <summary>
    /// Subtracted from moveDirection.y on every airborne physics step. FixedUpdate overwrites it
    /// with 0.7 while flying and 1 otherwise, so an inspector value only lasts until the first
    /// physics step.
    /// </summary>
    public float gravity;
	/// <summary>
	/// Added to moveDirection.y on every physics step in which jump input is set while flying.
	/// </summary>
	public float flyUpPower;

	/// <summary>
	/// Replaced in Start with the level's starting speed, then by CalculatingNewSpeed as distance
	/// grows.
	/// </summary>
	public float maxSpeed = 10f;

	public Animator anim;

	public CharacterController playerCharacterController;

	float radiusCheck = 0.2f;
	/// <summary>
	/// blocked and footBlocked hold the previous step's ray results, so FixedUpdate can detect the
	/// step on which a ray first hits or stops hitting.
	/// </summary>
	bool grounded, blocked, footBlocked;
	public Transform groundCheckPosition;
	public LayerMask whatIsGround;

	/// <summary>
	/// Both jump forces are chosen in Start from upgrade arrays indexed by the saved armor level.
	/// </summary>
	float jumpForce;
    float doubleJumpForce;
    bool doubleJump;
    int currentLevel = 1;
    int currentStage = 1;

	bool jump;
	bool resetJump;

	/// <summary>
	/// Column into the level's speed-change distance table; it advances by at most one per call to
	/// CalculatingNewSpeed.
	/// </summary>
	int indexForSpeed;
	int indexForGraphics;
	int indexForCoinsMultiplicator;

	bool stopChangeSpeed;
	bool stopChangeCoinsMultiplicator;
	public static float coinsMultiplicator;
	/// <summary>
	/// The player's x at the moment of a fatal contact; PlayerDeath uses it for score and best
	/// distance.
	/// </summary>
	public static float distancePlayerRun;

    /// <summary>
    /// Initialised with empty lambdas so Jump and DoubleJump can invoke them without a null check.
    /// </summary>
    public event Action OnJump = () => { };
    public event Action OnDJump = () => { };

    bool checkGround = true;

    /// <summary>
    /// Raised through the static Trigger helpers below, which skip the call when nothing is
    /// subscribed.
    /// </summary>
    public static event LifeChanged onLifeChanged;
    public static event PlayerDeath onPlayerDeath;
    public static event PlayerRevive onPlayerRevive;
    public static event CoinCollect onCoinCollect;
    public static event DiamondCollect onDiamondCollect;
    public static event DistanceChanged onDistanceChanged;
    public static event UseSpecialPower onUseSpecialPower;
    public static event SpecialButtonActive onSpecialButtonActive;
    public static event JumpButtonReleased onJumpButtonReleased;

    internal GameStatus gameStatus;
    public Renderer playerMaterial;
    internal PlayerInputController playerInputController;
    public GameObject[] jetsHolder;
    public GameObject[] boostJetsHolder;
    public static float totalTimeForSpecialPower;
    public int reviveCounter = 1;
    public GameObject explodeParticle;
    public GameObject enemyBulletPrefab;
    public GameObject enemyBulletExplosionPrefab;
    public Transform blockCheckPosition;
    public Transform footCheckPosition;

    /// <summary>
    /// Gates that allow each kind of jump once per airborne period; cleared when the
    /// CharacterController reports grounded, and forced true when a flight powerup starts.
    /// </summary>
    bool doubleJumpActive;
    bool jumpActive;
    /// <summary>
    /// Animator full-path hashes computed in Start; fallHash is compared with the current state in
    /// PlayerControl.
    /// </summary>
    int jumpHash;
    int runHash;
    int fallHash;
    int vaultHash;
    internal GameConfig gameConfig;
    bool magnetActive;
    public float magnetTime;
    /// <summary>
    /// Starts large and only counts down while magnetActive is set.
    /// </summary>
    float magnetTimeCounter = 9999f;
    bool flyPowerup;
    /// <summary>
    /// Decreases every Update. Large values mean no flight is pending; the stretch between 0 and -2
    /// lets FixedUpdate still finish an expired flight with a landing.
    /// </summary>
    float flyTimeCounter;
    public float flyTime;
    /// <summary>
    /// Written by LandingEvent; while it equals 1, CalculatingNewSpeed sets maxSpeed to 0.
    /// </summary>
    public static int landedAnimValue;
    ParticleSystem speedParticles;
    RocketController rocketController;
    public TutorialController tutorialController;

	/// <summary>
	/// Order matters: gameStatus and gameConfig must be fetched before currentPlayer and
	/// currentLevel are used as array indexes below.
	/// </summary>
	public virtual void Start () {
		gameStatus = GameController.current.GetGameStatus();
		tutorialController = GameObject.Find ("TutorialController").GetComponent<TutorialController> ();
		speedParticles = GameObject.FindGameObjectWithTag ("SpeedParticles").GetComponent<ParticleSystem> ();
		rocketController = GameObject.Find ("LevelController").GetComponent<RocketController> ();
		// The input component is added at runtime, and FixedUpdate polls its GetInput every step.
		playerInputController = this.gameObject.AddComponent<PlayerInputController>();
		jumpHash = Animator.StringToHash ("default.Jump");
		vaultHash = Animator.StringToHash("default.Vault");
		runHash = Animator.StringToHash ("default.Run");
		fallHash = Animator.StringToHash ("default.Fall");
		gameConfig = GameController.current.GetGameConfig ();
		currentPlayer = gameStatus.gameSaves.currentPlayer;
		currentLevel = gameStatus.gameSaves.currentLevel;
		tutorialInput = false;
		indexForSpeed = 0;
		indexForGraphics = 0;
		indexForCoinsMultiplicator = 0;
		coinsMultiplicator = 1f;
		distancePlayerRun = 0f;
		stopChangeSpeed = false;
		stopChangeCoinsMultiplicator = false;
		resetJump = false;
		maxSpeed = gameConfig.playerProperties [currentPlayer].speed;
        // The per-player config speed from the line above is replaced at once by the level's
        // starting speed, which is also handed to PlayerChaser through its static field.
        PlayerChaser.maxSpeedForChaser = maxSpeed = LevelsSettings.speedPlayerStart[currentLevel];

		// Throws if the armor level is outside the upgrade array.
		jumpForce = gameConfig.playerProperties [currentPlayer].jumpPowerUpgrade[gameStatus.gameSaves.playerProperties [currentPlayer].armorLevel.level];
        // doubleJumpForce is only set when the armor level is a valid index. Otherwise it stays 0,
        // and DoubleJump then sets vertical speed to 0 with no boost.
        if (gameConfig.playerProperties[currentPlayer].doubleJumpPowerUpgrade.Length >= gameStatus.gameSaves.playerProperties[currentPlayer].armorLevel.level && gameConfig.playerProperties[currentPlayer].doubleJumpPowerUpgrade.Length > gameStatus.gameSaves.playerProperties[currentPlayer].armorLevel.level)
        {
            doubleJumpForce = gameConfig.playerProperties[currentPlayer].doubleJumpPowerUpgrade[gameStatus.gameSaves.playerProperties[currentPlayer].armorLevel.level];
        }
		if (gameConfig.playerProperties [currentPlayer].skinProperties.Length > 0) {
			playerMaterial.material = gameConfig.playerProperties [currentPlayer].skinProperties [gameStatus.gameSaves.playerProperties[currentPlayer].currentSkin.level].skinMaterial;
		}

		// Keeps the flight-expiry branches in Update from firing until a flight powerup sets a
		// real duration.
		flyTimeCounter = 99999f;
		// Applies the chosen skin to the nested SkinnedMeshRenderer only when the saved skin level
		// indexes the skin array.
		if (gameConfig.playerProperties[currentPlayer].skinProperties.Length > gameStatus.gameSaves.playerProperties[currentPlayer].currentSkin.level)
        {
			transform.GetChild(1).GetChild(1).GetComponent<SkinnedMeshRenderer>().sharedMaterial = gameConfig.playerProperties[currentPlayer].skinProperties[gameStatus.gameSaves.playerProperties[currentPlayer].currentSkin.level].skinMaterial;
		}
		// The handle is kept so FixedUpdate can stop and restart the bullet loop when the player
		// first becomes blocked.
		bulletCoroutine = StartCoroutine(EnemyBullet());
		Analytics.CustomEvent ("gameStart", new Dictionary<string, object>{
			{"level", currentLevel }
		});

        // Jets stay hidden until a double jump or a flight shows them.
        for (int i = 0; i < jetsHolder.Length; i++)
        {
            jetsHolder[i].SetActive(false);
        }
        for (int i = 0; i < boostJetsHolder.Length; i++)
        {
            boostJetsHolder[i].SetActive(false);
        }
        GameController.current.GetSoundController().AddSpecialSound(GameController.soundHolder, "FootstepSound");
        GameController.current.GetSoundController().AddSpecialPowerSound(GameController.soundHolder, "hoverSound");
        // The hover sound starts muted.
        GameController.current.GetSoundController().SetVolumeOnSpecialPowerSound(0.0f);

        // GetInt returns 0 for a missing key, so the interstitial loads unless the flag was saved
        // as 1.
        if (PlayerPrefs.GetInt("adsRemoved")!=1)
        {
            UM_AdManager.LoadInterstitialAd();
        }
    }

    void Awake()
    {
        // These handlers are removed again in OnDestroy, so the static ad manager stops calling
        // into this object once it is destroyed.
        UM_AdManager.OnInterstitialLoaded += HandleOnInterstitialLoaded;
        UM_AdManager.OnInterstitialLoadFail += HandleOnInterstitialLoadFail;
        AUXSummer.ShadowUtil.SetGlobalShadow(3.0f, new Vector3(1000, 50, 0), 0.6f);
    }

    void OnDestroy()
    {
        UM_AdManager.OnInterstitialLoaded -= HandleOnInterstitialLoaded;
        UM_AdManager.OnInterstitialLoadFail -= HandleOnInterstitialLoadFail;
    }

    void HandleOnInterstitialLoadFail()
    {
        Debug.Log("Interstitial is failed to load");
    }
    public bool adLoaded = false;
    void HandleOnInterstitialLoaded()
    {
        adLoaded = true;
        Debug.Log("Interstitial ad content ready");
    }

    void OnEnable()
    {
        // Pairs with the removal in OnDisable, so each enable leaves exactly one subscription.
        onJumpButtonReleased += ButtonReleased;
    }

    void OnDisable()
    {
        onJumpButtonReleased -= ButtonReleased;
    }

    internal int currentPlayer;
    #region Events

    /// <summary>
    /// GetComponents only returns colliders on this GameObject, not on its children. ExplodePlayer
    /// calls this, and PlayerRevive calls the enabling counterpart.
    /// </summary>
    public void DisableAllColliders()
    {
        Collider[] colliders = GetComponents<Collider>();
        foreach (var col in colliders)
        {
            col.enabled = false;
        }
    }
    public void EnableAllColliders()
    {
        Collider[] colliders = GetComponents<Collider>();
        foreach (var col in colliders)
        {
            col.enabled = true;
        }
    }

    public static void TriggerLifeChangedEvent(float currentLife)
    {
        if (onLifeChanged != null)
        {
            onLifeChanged(currentLife);
        }
    }
    public static void TriggerPlayerDeathEvent()
    {
        if (onPlayerDeath != null)
        {
            onPlayerDeath();
        }
    }

    public static void TriggerPlayerReviveEvent()
    {
        if (onPlayerRevive != null)
        {
            onPlayerRevive();
        }
    }

    public static void TriggerCoinCollectEvent()
    {
        if (onCoinCollect != null)
        {
            onCoinCollect();
        }
    }

    public static void TriggerDiamondCollectEvent()
    {
        if (onDiamondCollect != null)
        {
            onDiamondCollect();
        }
    }

    public static void TriggerDistanceChangeddEvent(float currentDistance)
    {
        if (onDistanceChanged != null)
        {
            onDistanceChanged(currentDistance);
        }
    }

    public static void TriggerUseSpecialPowerEvent(float value)
    {
        if (onUseSpecialPower != null)
        {
            onUseSpecialPower(value);
        }
    }
    public static void TriggerSpecialButtonActiveEvent(bool value)
    {
        if (onSpecialButtonActive != null)
        {
            onSpecialButtonActive(value);
        }
    }

    public static void TriggerJumpButtonReleasedEvent()
    {
        if (onJumpButtonReleased != null)
        {
            onJumpButtonReleased();
        }
    }

    #endregion Events

    /// <summary>
    /// Static hook that stores the value CalculatingNewSpeed checks.
    /// </summary>
    public static void LandingEvent(int value)
    {
        landedAnimValue = value;
    }

	/// <summary>
	/// Row currentLevel of speedChangeDistances defines bands of x. Inside band indexForSpeed,
	/// maxSpeed comes from speedChangeValues[currentPlayer, indexForSpeed], and the animator speed
	/// is maxSpeed/10 (15 gives 1.5). Outside the band the index moves up by one per call, so
	/// skipping several bands takes several physics steps.
	/// </summary>
	void CalculatingNewSpeed(float distance) {

		// Example: with a row starting 0, 100, 250, x = 120 fails band 0, so the index becomes 1;
		// on the next step 100 ≤ 120 < 250 matches and the band-1 speed applies.
		if (distance >= LevelsSettings.speedChangeDistances[currentLevel,indexForSpeed] && distance < LevelsSettings.speedChangeDistances[currentLevel,indexForSpeed+1]) {
			
			maxSpeed = LevelsSettings.speedChangeValues [currentPlayer,indexForSpeed];
            PlayerChaser.maxSpeedForChaser = maxSpeed;
			anim.speed = maxSpeed / 10f;
		} else
			indexForSpeed++;
		// Runs after the band logic, so it overrides the band speed on every call while the value
		// is 1.
		if (PlayerControllerGeneric.landedAnimValue == 1)
		{
			maxSpeed = 0;
		}
		// Stops further calls once the index reaches the last column, before index+1 could read
		// past the end of the row.
		if (indexForSpeed >= LevelsSettings.speedChangeDistances.GetLength (1) - 1) {
			stopChangeSpeed = true;
		}

		ParticleSystem.MainModule main = speedParticles.main;
		// Particle streaks stretch with speed (x velocity 25 gives 5) and are hidden below 20.
		main.startSizeY = playerCharacterController.velocity.x*0.2f;
		if(playerCharacterController.velocity.x < 20)
		    speedParticles.gameObject.SetActive (false);
		else
		{
			if(!speedParticles.gameObject.activeInHierarchy)
				speedParticles.gameObject.SetActive (true);
		}
	}
    /// <summary>
    /// Set in PlayerDeath from distance and coins.
    /// </summary>
    public static long score = 0;

	void Update () {
		flyTimeCounter -= Time.deltaTime;
		// Flight expires when the counter reaches 0: play Fall, stop the rockets and hide boost
		// jets. The counter keeps falling, and below -2 it is parked at 99999 again.
		if (flyPowerup && flyTimeCounter <= 0) {
			anim.SetTrigger ("Fall");
			flyPowerup = false;
			rocketController.readyToShoot = false;
            for (int i = 0; i < boostJetsHolder.Length; i++)
            {
                boostJetsHolder[i].SetActive(false);
            }
        }
		if (flyTimeCounter < -2f) {
			flyPowerup = false;
            for (int i = 0; i < boostJetsHolder.Length; i++)
            {
                boostJetsHolder[i].SetActive(false);
            }
            flyTimeCounter = 99999;
        }
		if (magnetActive) {
			magnetTimeCounter -= Time.deltaTime;
			if (magnetTimeCounter <= 0f) {
				DeactivateMagnet ();
			}
		}
		// Reset to 0 each time EnemyBullet runs.
		bulletTimeCounter += Time.deltaTime;
	}

    public float maxHeightPowerup;
    float currentMaxHeightPowerup;
    /// <summary>
    /// Length of the downward ray for IsSemiLanding; IsLanding uses a ray 2.5 shorter.
    /// </summary>
    public float landingDistance;
    /// <summary>
    /// Still holds the previous step's result when the flight checks at the start of FixedUpdate
    /// read it; it is refreshed later in the step.
    /// </summary>
    bool landed;

	void FixedUpdate () {

        // x position doubles as distance run.
        TriggerDistanceChangeddEvent(transform.position.x);
        if (!stopChangeSpeed)
            CalculatingNewSpeed (transform.position.x);

		anim.SetFloat ("SpeedRun", playerCharacterController.velocity.x );
        // While flying with ground newly within landingDistance, a descent faster than -10 is
        // cancelled.
        if (!landed && flyPowerup)
        {
            if (IsSemiLanding())
            {
                if(moveDirection.y < -10f)
                    moveDirection.y = 0;
            }
        }
        // Near the ground while flying, gravity is added instead of subtracted, pushing the player
        // up and keeping them hovering above the floor.
        if (landed && flyPowerup)
        {
            moveDirection.y += gravity;
        }

        if (flyPowerup)
        {
            // Pitches the model against vertical speed; rising at 10 tilts it by -10 degrees.
            moveDirection.y = Mathf.Clamp(moveDirection.y, -13f, 13f);
            gravity = 0.7f;
            transform.GetChild(1).eulerAngles = new Vector3(playerCharacterController.velocity.y * -1, transform.GetChild(1).eulerAngles.y, transform.GetChild(1).eulerAngles.z);
        }
        else
            gravity = 1;

        if (magnetActive) {
			RaycastHit[] hit;
			// Sphere of radius 8 cast along +z with no distance limit. Tagged coins it hits are
			// pulled toward the player at 20 units per second.
			hit = Physics.SphereCastAll(transform.position, 8, new Vector3(0, 0, 1));
			for (int i = 0;  i < hit.Length; i++) {
				if (hit [i].collider.gameObject.CompareTag ("Coin") || hit [i].collider.gameObject.CompareTag ("Coin5") || hit [i].collider.gameObject.CompareTag ("Coin10") || hit [i].collider.gameObject.CompareTag ("Coin50") || hit [i].collider.gameObject.CompareTag ("Coin100")) {
					hit [i].transform.position = Vector3.MoveTowards (hit [i].transform.position, transform.position, 20*Time.fixedDeltaTime);
				}
			}
		}
		landed = IsSemiLanding();
		anim.SetBool ("Grounded", grounded);
		if (IsLanding ()) {
			// Ends the flight with a landing if it is still active, or if it expired within the
			// last two seconds.
			if (flyTimeCounter > -2f && flyTimeCounter < 0f || flyPowerup) {
				Land ();
                moveDirection.y = 0;
                for (int i = 0; i < boostJetsHolder.Length; i++)
                {
                    boostJetsHolder[i].SetActive(false);
                }
                flyPowerup = false;
				rocketController.readyToShoot = false;
            }
		}
		// Vaults when the foot ray hit last step, is clear now, and the player is moving up faster
		// than 0.5, which is when climbing past a ledge edge.
		if (footBlocked && !IsFootBlocked ()) {
			if (playerCharacterController.velocity.y > 0.5f) {
                if (!isVaulting)
                {
                    Vault();
                }
			}
		}
		footBlocked = IsFootBlocked ();
		// While Vault is the next animator state, vertical speed is held at 0 and gravity is
		// skipped below.
		if (anim.GetNextAnimatorStateInfo(0).IsName("Vault")){
            
            moveDirection.y = 0f;
            isVaulting = true;
        }
        else {
            isVaulting = false;
        }
        // On the step the front ray first hits, the player is nudged back by 0.1 and the bullet
        // loop restarts. That fires a bullet at once and, because the player is blocked, waits
        // only 0.3 s before the next one.
        if (!blocked && IsBlocked()) {
            transform.position -= new Vector3(0.1f, 0, 0);
            StopCoroutine(bulletCoroutine);
            bulletCoroutine = StartCoroutine(EnemyBullet());
        }
        blocked = IsBlocked();
		// Touching ground re-arms both jumps.
		if (playerCharacterController.isGrounded) {
			anim.ResetTrigger ("Vault");
            anim.SetBool("Grounded", true);
            doubleJumpActive = false;
            jumpActive = false;
        }

		if (!IsBlocked ()) {
            // Lerp with t = 1.2·dt: at dt 0.02 it closes 2.4% of the gap per step, so x goes from
            // 0 to 0.24 toward a target of 10.
            moveDirection.x = Vector3.Lerp(moveDirection, new Vector3(maxSpeed, 0, 0), 1.2f * Time.fixedDeltaTime).x;
			anim.SetBool ("Blocked", false);
		} else {
			anim.SetBool ("Blocked", true);
            moveDirection.x = 0;
		}
        // Input is read only when no tutorial is showing, or when a tutorial trigger has set
        // tutorialInput.
        if (tutorialController.tutorialActive1 == false && tutorialController.tutorialActive2 == false && tutorialController.tutorialActive3 == false)
        {
            PlayerControl(playerInputController.GetInput());
        }
        if (tutorialInput)
        {
            PlayerControl(playerInputController.GetInput());
        }
		//Gravity on gameplay and falling
		if (playerCharacterController.isGrounded == false) {
            // Gravity is skipped while vaulting, so the vault is not pulled down.
            if (!isVaulting)
				moveDirection.y -= gravity;
		} else if (IsBlocked() == false) {
			anim.SetBool ("Blocked", false);
		}

        //limit y
        moveDirection.y = Mathf.Clamp(moveDirection.y, -25f, 25f);

        // During the Land animation, horizontal motion is dropped, the chaser stops and the player
        // sinks at a steady 4 units per second.
        if (anim.GetCurrentAnimatorStateInfo(0).IsName("Land"))
        {
            PlayerChaser.maxSpeedForChaser = 0;
            moveDirection.y = -4;
            playerCharacterController.Move(new Vector3(0, moveDirection.y, moveDirection.z) * Time.fixedDeltaTime);
        } else if (playerCharacterController.enabled)
        {
            playerCharacterController.Move(moveDirection * Time.fixedDeltaTime);
        }

        // After moving, y is clamped to [-3, 24] and z is forced to 0, keeping the player inside
        // the play plane.
        float lastYPos = transform.position.y;
        lastYPos = Mathf.Clamp(lastYPos, -3f, 24f);
        transform.position = new Vector3(transform.position.x, lastYPos, 0);
	}

	/// <summary>
	/// Casts one unit down from the ground check point when checkGround is set, and returns false
	/// otherwise.
	/// </summary>
	bool IsGrounded() {
        if (checkGround)
        {
            Debug.DrawLine(groundCheckPosition.position, groundCheckPosition.position - new Vector3(0, 1f, 0), Color.green);
            return Physics.Linecast(groundCheckPosition.position, groundCheckPosition.position - new Vector3(0, 1f, 0), whatIsGround);
        }
        else
        {
            return false;
        }
	}

	bool IsSemiLanding() {
		Debug.DrawLine(groundCheckPosition.position, groundCheckPosition.position - new Vector3(0, landingDistance, 0), Color.green);
		return Physics.Linecast(groundCheckPosition.position, groundCheckPosition.position - new Vector3(0, landingDistance, 0), whatIsGround);
	}

	/// <summary>
	/// With landingDistance 4, this ray reaches 1.5 units down, so it hits only after IsSemiLanding
	/// already has.
	/// </summary>
	bool IsLanding() {
		Debug.DrawLine(groundCheckPosition.position, groundCheckPosition.position - new Vector3(0, landingDistance - 2.5f, 0), Color.green);
		return Physics.Linecast(groundCheckPosition.position, groundCheckPosition.position - new Vector3(0, landingDistance - 2.5f, 0), whatIsGround);
	}

	/// <summary>
	/// Subtracting (-0.6, 0, 0) points the ray 0.6 units along +x, the run direction.
	/// </summary>
	bool IsBlocked() {
		Debug.DrawLine(blockCheckPosition.position, blockCheckPosition.position - new Vector3(-0.6f, 0, 0), Color.green);
        return Physics.Linecast(blockCheckPosition.position, blockCheckPosition.position - new Vector3(-0.6f, 0, 0), whatIsGround);
	}

	/// <summary>
	/// The same idea at foot height with a 1-unit reach; FixedUpdate uses it to detect ledges for
	/// vaulting.
	/// </summary>
	bool IsFootBlocked() {
		Debug.DrawLine(footCheckPosition.position, footCheckPosition.position - new Vector3(-1f, 0, 0), Color.green);
		return Physics.Linecast(footCheckPosition.position, footCheckPosition.position - new Vector3(-1f, 0, 0), whatIsGround);
	}

    #region jump
    /// <summary>
    /// Sets vertical speed to jumpForce rather than adding to it, so any fall speed is discarded.
    /// The jump is refused while a vault is the next animator state.
    /// </summary>
    public virtual void Jump()
    {
        if (!jumpActive)
        {
            if (!anim.GetNextAnimatorStateInfo(0).IsName("Vault"))
            {
                anim.SetTrigger("Jump");
                GameController.current.GetSoundController().AddFxSound(GameController.soundHolder, "JumpSound");
                moveDirection.y = jumpForce;
                jumpActive = true;
                OnJump();
            }
        }
    }
    /// <summary>
    /// The player with index 1 has no double jump. Each jet is deactivated and reactivated, so it
    /// goes through a fresh enable even when it was already showing.
    /// </summary>
    public virtual void DoubleJump()
    {
        if (gameStatus.gameSaves.currentPlayer != 1)
        {
            if (!doubleJumpActive)
            {
                if (!anim.GetNextAnimatorStateInfo(0).IsName("Vault"))
                {
                    doubleJumpActive = true;
                    anim.SetTrigger("Double Jump");
                    GameController.current.GetSoundController().AddFxSound(GameController.soundHolder, "DJumpSound");
                    for (int i = 0; i < jetsHolder.Length; i++)
                    {
                        jetsHolder[i].SetActive(false);
                        jetsHolder[i].SetActive(true);
                    }
                    OnDJump();
                    moveDirection.y = doubleJumpForce;
                    // Positive forces get 50% more, so 10 becomes 15.
                    if (moveDirection.y > 0)
                    {
                        moveDirection.y += moveDirection.y / 2f;
                    }
                }
            }
        }
    }
    #endregion jump

    bool isVaulting;
    /// <summary>
    /// Zeroes vertical speed and sets isVaulting at once, so the vault does not wait for the
    /// animator to report the state.
    /// </summary>
    void Vault()
    {
        moveDirection.y = 0;
        isVaulting = true;
        anim.SetTrigger("Vault");
    }

    /// <summary>
    /// Moving the fly counter far out keeps Update's expiry branches from firing again after the
    /// landing.
    /// </summary>
    void Land()
    {
        if (EZCameraShake.CameraShaker.Instance != null)
            EZCameraShake.CameraShaker.Instance.ShakeOnce(1.0f, 1f, 1f, 1f);
        transform.GetChild(1).eulerAngles = new Vector3(0, transform.GetChild(1).eulerAngles.y, transform.GetChild(1).eulerAngles.z);
        for (int i = 0; i < boostJetsHolder.Length; i++) {
            boostJetsHolder[i].SetActive(false);
        }
        flyTimeCounter = 999999;
        anim.SetTrigger ("Land");
        flyPowerup = false;
    }

	/// <summary>
	/// Calling this again restarts the full countdown even if the magnet is already on.
	/// </summary>
	void ActivateMagnet() {
		magnetActive = true;
		magnetTimeCounter = magnetTime;
	}
	
	void DeactivateMagnet() {
		magnetActive = false;
	}

    /// <summary>
    /// While flying, every step with jump held adds flyUpPower, and the flag is not cleared.
    /// Otherwise the first available of Jump or DoubleJump takes the press; clearing the flag first
    /// stops the second check from also seeing it in the same step.
    /// </summary>
    void PlayerControl(UserInput _inputReader)
    {
        AnimatorStateInfo currentState = anim.GetCurrentAnimatorStateInfo(0);
        if (flyPowerup && _inputReader.jump)
        {
            moveDirection.y += flyUpPower;
        }
        if (!flyPowerup && _inputReader.jump && !jumpActive)
        {
            _inputReader.jump = false;
            Jump();
        }
        if (!flyPowerup && _inputReader.jump && !doubleJumpActive)
        {
            _inputReader.jump = false;
            DoubleJump();
        }
        // Entering the Fall state turns the ground ray back on.
        if (currentState.fullPathHash == fallHash)
        {
            checkGround = true;
        }
    }

    #region collision with player
	/// <summary>
	/// Each tag is tested separately. For fatal tags, the x position is recorded as
	/// distancePlayerRun right after the explosion starts. DeathFly is fatal only during flight.
	/// </summary>
	void OnTriggerEnter(Collider col) {
		if (col.tag == "Elice") {
            ExplodePlayer();
            distancePlayerRun = transform.position.x;
            SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.UnlockAchievement("heliDeath");
        }
        if (col.tag == "DeathZone")
        {
            print("Ating");
            ExplodePlayer();
            distancePlayerRun = transform.position.x;
        }
        if (col.tag == "DeathFly") {
			if (flyPowerup == true) {
				ExplodePlayer();
                distancePlayerRun = transform.position.x;
            }
		}
		// Coin tags add 1, 5, 10, 50 or 100 to both the saved total and the per-level count, and
		// each plays the same sound and event.
		if (col.tag == "Coin") {
			Destroy (col.gameObject);
            CheckMoneyAchievement();
            LevelController.coinsPerLevel += 1;
            gameStatus.gameSaves.collectedMoney += 1;
            TriggerCoinCollectEvent();
            GameController.current.GetSoundController().AddFxSound(GameController.soundHolder, "CoinCollect");
        }
		if(col.tag == "Coin5") {
			Destroy (col.gameObject);
            CheckMoneyAchievement();
            gameStatus.gameSaves.collectedMoney += 5;
            LevelController.coinsPerLevel += 5;
            TriggerCoinCollectEvent();
            GameController.current.GetSoundController().AddFxSound(GameController.soundHolder, "CoinCollect");
        }
		if(col.tag == "Coin10") {
			Destroy (col.gameObject);
            CheckMoneyAchievement();
            gameStatus.gameSaves.collectedMoney += 10;
            LevelController.coinsPerLevel += 10;
            TriggerCoinCollectEvent();
            GameController.current.GetSoundController().AddFxSound(GameController.soundHolder, "CoinCollect");
        }
		if(col.tag == "Coin50") {
            CheckMoneyAchievement();
            Destroy (col.gameObject);
            gameStatus.gameSaves.collectedMoney += 50;
            LevelController.coinsPerLevel += 50;
            TriggerCoinCollectEvent();
            GameController.current.GetSoundController().AddFxSound(GameController.soundHolder, "CoinCollect");
        }
        if (col.tag == "Coin100") {
            CheckMoneyAchievement();
            gameStatus.gameSaves.collectedMoney += 100;
            Destroy (col.gameObject);
            LevelController.coinsPerLevel += 100;
            TriggerCoinCollectEvent();
            GameController.current.GetSoundController().AddFxSound(GameController.soundHolder, "CoinCollect");
        }
		if (col.tag == "PlayerChaser") {
			ExplodePlayer ();
            distancePlayerRun = transform.position.x;
        }
		if (col.tag == "Rocket") {
			ExplodePlayer ();
            distancePlayerRun = transform.position.x;
            Destroy(col.gameObject);
		}
		// Pauses the game and hands the trigger object to the tutorial controller.
		if (col.tag == "Tutorial") {
            LevelController.instance.PauseGame();
            tutorialController.CheckTutorial(col.gameObject);
		}

		// Projectiles are destroyed with an explosion effect and do no harm here.
		if (col.tag == "Projectile") {
			Instantiate(enemyBulletExplosionPrefab, col.transform.position, Quaternion.identity);
			Destroy (col.gameObject);
		}
		// Destroy takes effect at the end of the frame, so the GetComponent on the next line still
		// finds the controller.
		if (col.gameObject.GetComponent<PowerupController>() != null) {
			Destroy (col.gameObject);
			switch (col.gameObject.GetComponent<PowerupController>().id) {

			// Flight: both jumps are locked and a large upward speed is set, which the ±25 clamp
			// limits before moving. Flying itself begins in EnterFlyingState 0.2 s later.
			case 2:
				flyTimeCounter = flyTime;
                    jumpActive = true;
                    doubleJumpActive = true;
                    moveDirection.y = 560;
				anim.SetTrigger ("FlightStart");
				Invoke ("EnterFlyingState", 0.2f);
				break;
			case 1:
				ActivateMagnet ();
				break;
			case 0:
                LevelController.diamondsPerLevel += 1;
                gameStatus.gameSaves.hardCurrency += 1;
                TriggerDiamondCollectEvent();
                break;
            default:
                break;
            }
		}

		// ActivateInput enables tutorial input except for players 0 and 3, while
		// ActivateInputPlayer1 enables it for any player.
		if (col.tag == "ActivateInput" && gameStatus.gameSaves.currentPlayer != 0 && gameStatus.gameSaves.currentPlayer != 3) {
			tutorialInput = true;
		}
		if (col.tag == "DeactivateInput") {
			tutorialInput = false;
		}
		if (col.tag == "ActivateInputPlayer1") {
			tutorialInput = true;
		}
	}

    /// <summary>
    /// Sets the flight flag that FixedUpdate, PlayerControl and Update check, arms the rockets and
    /// shows the boost jets.
    /// </summary>
    void EnterFlyingState()
    {
        flyPowerup = true;
        rocketController.readyToShoot = true;
        doubleJumpActive = true;
        jumpActive = true;
        for (int i = 0; i < boostJetsHolder.Length; i++)
        {
            boostJetsHolder[i].SetActive(true);
        }
    }

	/// <summary>
	/// Forwards the release to Player2Controller or Player3Controller when either is on this
	/// object.
	/// </summary>
	void ButtonReleased() {
		if (GetComponent<Player3Controller>() != null) {
			GetComponent<Player3Controller> ().ButtonReleased ();
		}
		if (GetComponent<Player2Controller>() != null) {
			GetComponent<Player2Controller> ().ButtonReleased ();
		}
	}

    /// <summary>
    /// Hides the model and disables this object's colliders so no further triggers arrive, removes
    /// RocketAlert objects, spawns the explosion and calls PlayerDeath after 2 s. Disabling the
    /// skinned renderer also ends the bullet loop, which only restarts while that renderer is
    /// enabled.
    /// </summary>
    void ExplodePlayer()
    {
        if (CameraShaker.Instance != null)
            CameraShaker.Instance.ShakeOnce(1.0f, 1f, 1f, 1f);
        GameController.current.GetSoundController().AddFxSound(GameController.soundHolder, "DeathSound");
        for (int i = 0; i < jetsHolder.Length; i++)
        {
            jetsHolder[i].SetActive(false);
        }
        for (int i = 0; i < boostJetsHolder.Length; i++)
        {
            boostJetsHolder[i].SetActive(false);
        }
        GameObject[] rockets = GameObject.FindGameObjectsWithTag("RocketAlert");
        foreach(GameObject rocket in rockets)
        {
            Destroy(rocket);
        }
        GameObject explode = Instantiate(explodeParticle);
        explode.transform.position = transform.position;
        explode.transform.rotation = Quaternion.identity;
        playerMaterial.gameObject.SetActive(false);
        DisableAllColliders();
        transform.GetChild(1).GetChild(1).GetComponent<SkinnedMeshRenderer>().enabled = false;
        Invoke("PlayerDeath", 2.0f);
    }
    #endregion collision with player

    float bulletTimeCounter = 0;
    Coroutine bulletCoroutine;
    float waitingTime = 0;
    public bool tutorialInput = false;
    /// <summary>
    /// Unless flying, each run spawns a bullet at offset (-5, 2, 0.5) aimed a tenth of a second
    /// ahead, so x velocity 20 aims 2 units in front. It then waits 2–3 s (0.3 s if blocked) and
    /// restarts itself, storing the new handle so StopCoroutine hits the live run.
    /// </summary>
    IEnumerator EnemyBullet()
    {
        bulletTimeCounter = 0;
        waitingTime = Random.Range(2f, 3f);
        if (!flyPowerup)
        {
            GameObject enemyBullet = Instantiate(enemyBulletPrefab, this.transform.position + new Vector3(-5, 2f, 0.5f), Quaternion.identity);
            enemyBullet.GetComponent<EnemyBulletController>().playerPos = this.transform.position + new Vector3(playerCharacterController.velocity.x, 0, 0) * (1f/10f);
        }

        if (IsBlocked())
        {
            waitingTime = 0.3f;
        }
        yield return new WaitForSeconds(waitingTime);
        if(transform.GetChild(1).GetChild(1).GetComponent<SkinnedMeshRenderer>().enabled)
        bulletCoroutine = StartCoroutine(EnemyBullet());
    }

    /// <summary>
    /// Score is (distance + floor(coins)) cast to long, then integer-halved: 305.7 + 40 gives 345
    /// and then 172. The best score and ceiled best distance are updated before saving.
    /// </summary>
    void PlayerDeath(){

        flyTimeCounter = 999999;
        flyPowerup = false;
        for (int i = 0; i < boostJetsHolder.Length; i++)
        {
            boostJetsHolder[i].SetActive(false);
        }

        //Check for best distance
        score = (long)(distancePlayerRun + Mathf.Floor(LevelController.coinsPerLevel))/2;
		if (score >  gameStatus.gameSaves.playerProperties[currentPlayer].bestScore) {
			gameStatus.gameSaves.playerProperties[currentPlayer].bestScore = score;
            
        }
		if (distancePlayerRun > gameStatus.gameSaves.playerProperties[currentPlayer].bestDistance) {
			gameStatus.gameSaves.playerProperties[currentPlayer].bestDistance = Mathf.Ceil(distancePlayerRun);
		}

        gameStatus.SaveGameStatus();

        string eventName = "gameOver";
        Dictionary<string, object> analiticsData =
            new Dictionary<string, object>{
            { "coinsCollected", LevelController.coinsPerLevel},
            { "distance", distancePlayerRun}
            };
        Analytics.CustomEvent(eventName, analiticsData);

        TriggerPlayerDeathEvent();
    }

	/// <summary>
	/// Moves the chaser 130 units behind, resets the animator, timers and magnet, re-enables the
	/// colliders and controller, and removes Rocket-tagged objects.
	/// </summary>
	public void PlayerRevive(){
        TriggerPlayerReviveEvent();
        rocketController.readyToShoot = false;
		GameObject.Find ("PlayerChaser").transform.position = gameObject.transform.position - new Vector3 (130, 0, 0);
		moveDirection.y = 0f;
        transform.GetChild(1).GetChild(1).GetComponent<SkinnedMeshRenderer>().enabled = true;
        anim.Rebind();
		flyTimeCounter = 99999;
		DeactivateMagnet ();
		magnetTimeCounter = 999999;
        EnableAllColliders();
        playerCharacterController.enabled = true;
        GameObject[] rockets = GameObject.FindGameObjectsWithTag("Rocket");
        foreach (GameObject rocket in rockets)
        {
            Destroy(rocket);
        }
   }

    /// <summary>
    /// The thresholds are compared with the saved total before this coin's value is added; each
    /// unlock call repeats on every later coin.
    /// </summary>
    void CheckMoneyAchievement() {
        if (gameStatus.gameSaves.collectedMoney > 5000)
        {
            Singleton<UM_GameServiceManager>.Instance.UnlockAchievement("moneyIsPowerI");
        }
        if (gameStatus.gameSaves.collectedMoney > 30000)
        {
            Singleton<UM_GameServiceManager>.Instance.UnlockAchievement("moneyIsPowerII");
        }
        if (gameStatus.gameSaves.collectedMoney > 90000)
        {
            Singleton<UM_GameServiceManager>.Instance.UnlockAchievement("moneyIsPowerIII");
        }
    }
}
