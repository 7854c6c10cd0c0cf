/*
 * Serves as the base for UI screens, turning a screen's buttons on or off once the global buttons
 * and assets controllers exist. On Start, a coroutine polls every frame until it finds both
 * controllers, then hooks the assets controller's events and registers this screen as the current
 * interface. Clicks reach the overridable PerformClickActions only while viewIsEnabled is true.
 * Loading screens, scenes and popups is passed straight to the assets controller.
 */
using System.Collections;

using UnityEngine;

public abstract class GenericInterfaceController : MonoBehaviour
{
    #region Propiedades

    protected AssetsController assetsController;
    /// <summary>
    /// Guards the onButtonDown subscription, so repeated enable or disable calls add or remove the
    /// handler at most once.
    /// </summary>
    protected bool viewIsEnabled = false;
    private bool allWasLoaded = false;
    private ButtonsController buttonsController;

    #endregion Propiedades

    #region Unity behaviors

    public virtual void Start()
    {
        StartCoroutine(InitializeGenericInterfaceController());
    }

    /// <summary>
    /// Yields one frame after each failed lookup, so the screen stays inert until both controllers
    /// are registered; the events are hooked only after both are found.
    /// </summary>
    public virtual IEnumerator InitializeGenericInterfaceController()
    {
        buttonsController = GameController.current.GetButtonsController();
        assetsController = GameController.current.GetAssetsController();

        while (buttonsController == null)
        {
            buttonsController = GameController.current.GetButtonsController();
            if (buttonsController == null)
            {
                buttonsController = GameController.current.GetButtonsController();
                yield return null;
            }
        }

        while (assetsController == null)
        {
            assetsController = GameController.current.GetAssetsController();
            if (assetsController == null)
            {
                assetsController = GameController.current.GetAssetsController();
                yield return null;
            }
        }

        assetsController.onInterfaceWasLoaded += AllWasLoaded;
        assetsController.onPopupWasClosed += EnableInterface;
        AssetsController.currentInterface = this;
    }

    public void Enable()
    {
        EnableInterface(gameObject);
    }

    /// <summary>
    /// Called by Enable with this GameObject and by onPopupWasClosed with whatever GameObject the
    /// assets controller passes; only a match with this screen enables the buttons, and any other
    /// value does nothing.
    /// </summary>
    private void EnableInterface(GameObject lastInterface)
    {
        Debug.Log(lastInterface + " " + gameObject);
        if (lastInterface == gameObject)
        {
            EnableButtons();
        } else
        {

        }
    }

    public void DisableInterface()
    {
        DisableButtons();
    }

    /// <summary>
    /// Unsubscribes itself first, so only the first interface-loaded event after initialization
    /// enables the buttons.
    /// </summary>
    private void AllWasLoaded(InterfacesName currentScreen)
    {
        assetsController.onInterfaceWasLoaded -= AllWasLoaded;
        EnableButtons();
    }

    public virtual void EnableButtons()
    {
        if (!viewIsEnabled)
        {
            // Needs a CanvasGroup on this GameObject; without one, GetComponent returns null and
            // this line throws.
            transform.GetComponent<CanvasGroup>().interactable = true;
            buttonsController.onButtonDown += PerformClickActions;
            viewIsEnabled = true;
        }
    }

    public void Disable()
    {
        DisableButtons();
    }

    public virtual void DisableButtons()
    {
        if (viewIsEnabled)
        {
            buttonsController.onButtonDown -= PerformClickActions;
            transform.GetComponent<CanvasGroup>().interactable = false;
            viewIsEnabled = false;
        }
    }

    public virtual void OnDestroy()
    {
        assetsController.onInterfaceWasLoaded -= AllWasLoaded;
        assetsController.onPopupWasClosed -= EnableInterface;
        DisableInterface();
    }

    #endregion Unity behaviors

    #region Click Actions
    public virtual void PerformClickActions(GameObject button)
    {

    }

    #endregion Click Actions

    #region carga de interfaz

    public virtual void LoadNewInterface(InterfacesName screen, GameObject interfaceToDestroy, bool autotransition = true)
    {
        assetsController.LoadNewInterface(screen, interfaceToDestroy, autotransition);
    }

    public virtual void LoadNewScene(SceneNames scene, bool autotransition = true)
    {
        assetsController.LoadNewScene(scene, autotransition);
    }

    public virtual void LoadInterfaceInNewScene(SceneNames scene, InterfacesName screen, bool autotransition = true)
    {
        assetsController.LoadInterfaceInNewScene(scene, screen, autotransition);
    }

    /// <summary>
    /// Disables this screen before loading and passes its own GameObject with the popup;
    /// EnableInterface re-enables the screen only when onPopupWasClosed reports that same
    /// GameObject.
    /// </summary>
    public virtual void LoadPopup(PopupNames popUp)
    {
        DisableButtons();
        assetsController.LoadPopup(popUp, gameObject);
    }
    #endregion carga de interfaz
}
