/*
 * Gathers player input from the on-screen buttons and the keyboard into one UserInput object. Its
 * six flags are true while the matching control is held, and GetInput returns that same object, so
 * callers see each change as it happens. Button handlers are hooked up only after the assets
 * controller reports an interface loaded. Presses count only while the interface is enabled, but
 * keyboard releases are always handled. DisableInterface removes the button handlers and clears
 * every flag. Releasing jump, by button or Space, also raises the player's jump-released event.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerInputController : MonoBehaviour
{
    #region Variables

    /// <summary>
    /// Gates keyboard presses; button presses are gated by whether the handlers are subscribed.
    /// </summary>
    bool playerInputViewIsActive;
    ButtonsController buttonsController;
    AssetsController assetsController;

    /// <summary>
    /// Created once and never replaced, so a reference taken from GetInput stays current.
    /// </summary>
    UserInput input = new UserInput();

    #endregion

    #region Standard Functions

    void Start()
    {

        buttonsController = GameController.current.GetButtonsController();
        assetsController = GameController.current.GetAssetsController();

        // If the interface-loaded event has already fired before this subscription, input stays
        // off until EnableInterface is called some other way.
        assetsController.onInterfaceWasLoaded += AllWasLoaded;

    }
    void AllWasLoaded(InterfacesName screen)
    {
        // Unsubscribing first means a later interface load doesn't subscribe the button handlers a
        // second time.
        assetsController.onInterfaceWasLoaded -= AllWasLoaded;
        EnableInterface();
    }

    void OnDisable()
    {
        // Runs whenever this component or its object is disabled, so flags can't stay set while it
        // is off.
        DisableInterface();
    }

    public void EnableInterface()
    {
        playerInputViewIsActive = true;
        buttonsController.onButtonPressed += PerformButtonPressedActions;
        buttonsController.onButtonUp += PerformButtonUpActions;
    }
    public void DisableInterface()
    {
        playerInputViewIsActive = false;
        buttonsController.onButtonPressed -= PerformButtonPressedActions;
        buttonsController.onButtonUp -= PerformButtonUpActions;
        // A button held now sends its release to no one, so nothing stays held.
        input.up = input.down = input.left = input.right = input.jump = input.special = false;
    }

    #endregion

    #region Buttons Pressed/Release

    /// <summary>
    /// Matches the pressed object's name against the enum member names, so the button names must
    /// match them exactly; any other name is ignored.
    /// </summary>
    void PerformButtonPressedActions(GameObject button)
    {

        if (button.name == Buttons.UpButton_InGameInterface.ToString())
        {
            ButtonPressedActions(Keys.up);
        }

        if (button.name == Buttons.DownButton_InGameInterface.ToString())
        {
            ButtonPressedActions(Keys.down);
        }
        if (button.name == Buttons.LeftButton_InGameInterface.ToString())
        {
            ButtonPressedActions(Keys.left);
        }
        if (button.name == Buttons.RightButton_InGameInterface.ToString())
        {
            ButtonPressedActions(Keys.right);
        }
        if (button.name == Buttons.JumpButton_InGameInterface.ToString())
        {
            ButtonPressedActions(Keys.jump);
        }
        if (button.name == Buttons.SpecialButton_InGameInterface.ToString())
        {
            ButtonPressedActions(Keys.special);
        }
    }

    void PerformButtonUpActions(GameObject button)
    {
        if (button.name == Buttons.UpButton_InGameInterface.ToString())
        {
            ButtonReleasedActions(Keys.up);
        }

        if (button.name == Buttons.DownButton_InGameInterface.ToString())
        {
            ButtonReleasedActions(Keys.down);

        }
        if (button.name == Buttons.LeftButton_InGameInterface.ToString())
        {
            ButtonReleasedActions(Keys.left);
        }
        if (button.name == Buttons.RightButton_InGameInterface.ToString())
        {

            ButtonReleasedActions(Keys.right);
        }
        if (button.name == Buttons.JumpButton_InGameInterface.ToString())
        {

            // The flag is cleared before the event is raised.
            ButtonReleasedActions(Keys.jump);
            // The jump button release also raises the jump-released event, as the Space key
            // release in Update does.
            PlayerControllerGeneric.TriggerJumpButtonReleasedEvent();
        }
        if (button.name == Buttons.SpecialButton_InGameInterface.ToString())
        {

            ButtonReleasedActions(Keys.special);
        }

    }

    #endregion

    #region Input Actions

    /// <summary>
    /// Each key clears only its own flag, so keys held together are tracked separately. For
    /// example, left and jump both stay true until each is released.
    /// </summary>
    void ButtonReleasedActions(Keys key)
    {
        switch (key)
        {
            case (Keys.up):
                input.up = false;
                break;
            case (Keys.down):
                input.down = false;

                break;
            case (Keys.left):
                input.left = false;

                break;
            case (Keys.right):
                input.right = false;

                break;
            case (Keys.jump):
                input.jump = false;

                break;
            case (Keys.special):
                input.special = false;

                break;

        }

    }

    void ButtonPressedActions(Keys key)
    {
        switch (key)
        {
            case (Keys.up):
                input.up = true;
                break;
            case (Keys.down):
                input.down = true;
                break;
            case (Keys.left):
                input.left = true;
                break;
            case (Keys.right):
                input.right = true;
                break;
            case (Keys.jump):
                input.jump = true;
                break;
            case (Keys.special):
                input.special = true;
                break;

        }
    }

    public UserInput GetInput()
    {
        return input;
    }

#endregion

    void FixedUpdate()
    {

        

        // Both FixedUpdate and Update only assign the special flag, so a LeftControl press caught
        // by both still leaves it set just once.
        if (playerInputViewIsActive && Input.GetKeyDown (KeyCode.LeftControl)) {

            ButtonPressedActions (Keys.special);

        }
        // Not gated by playerInputViewIsActive, so a release always clears the flag.
        if ( Input.GetKeyUp (KeyCode.LeftControl)) {
            
            ButtonReleasedActions (Keys.special);
        }
    }
  


    void Update()
    {

        // Only presses are gated. Releases below run even while disabled, so a key let go after
        // disabling still clears its flag.
        if (playerInputViewIsActive)
        {

            #region Pressed

            if (Input.GetKeyDown(KeyCode.UpArrow))
            {
                ButtonPressedActions(Keys.up);
            }
            if (Input.GetKeyDown(KeyCode.DownArrow))
            {
                ButtonPressedActions(Keys.down);
            }
            if (Input.GetKeyDown(KeyCode.LeftArrow))
            {
                ButtonPressedActions(Keys.left);
            }
            if (Input.GetKeyDown(KeyCode.RightArrow))
            {
                ButtonPressedActions(Keys.right);
            }
            if (Input.GetKeyDown(KeyCode.Space))
            {
                ButtonPressedActions(Keys.jump);
            }
            if (Input.GetKeyDown(KeyCode.LeftControl))
            {
                ButtonPressedActions(Keys.special);
            }



            #endregion
        }
           
            #region Release

        if (Input.GetKeyUp(KeyCode.UpArrow))
            {
                ButtonReleasedActions(Keys.up);
            }
            if (Input.GetKeyUp(KeyCode.DownArrow))
            {
                ButtonReleasedActions(Keys.down);

            }
            if (Input.GetKeyUp(KeyCode.LeftArrow))
            {
                ButtonReleasedActions(Keys.left);
            }
            if (Input.GetKeyUp(KeyCode.RightArrow))
            {

                ButtonReleasedActions(Keys.right);
            }
            if (Input.GetKeyUp(KeyCode.Space))
            {

                ButtonReleasedActions(Keys.jump);
                // Raised on every Space release, including while the interface is disabled,
                // because the release block isn't gated.
                PlayerControllerGeneric.TriggerJumpButtonReleasedEvent();
            }
            if (Input.GetKeyUp(KeyCode.LeftControl))
            {

                ButtonReleasedActions(Keys.special);
            }
        
            #endregion
        
    }
}

#region Support Classes
/// <summary>
/// Plain holder of the six input flags; all start false.
/// </summary>
public class UserInput
{
    public bool up, down, left, right, jump, special;
}

#endregion
