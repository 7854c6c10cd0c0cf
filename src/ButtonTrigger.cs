using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Forwards this button's pointer down, pointer up and click to the ButtonsController, and plays a
/// click sound if enabled.
/// </summary>
[RequireComponent(typeof(Button))]
public class ButtonTrigger : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler
{ //We need to monitor both if the pointer is hovering or NOT over the button

    // An object that receives actions from the button
    private ButtonsController buttonsController;
    // To check if the buttion is pressed
    public bool pressedButton = false;
    public bool jumpButton = false;
    //To check if the button has sound on pressed.
    public bool buttonWithSound = true;
    // On Start...
    void Start()
    {
        // The ButtonsController may not exist yet at Start, so setup runs as a coroutine that can
        // wait for it.
        StartCoroutine(IntitializeButtonTrigger());
    }
    IEnumerator IntitializeButtonTrigger()
    {
        // We get the ButtonsController
        buttonsController = GameController.current.GetButtonsController();
        // Polls once per frame, logging each frame, until the controller is returned.
        while (buttonsController == null)
        {
            buttonsController = GameController.current.GetButtonsController();
            Debug.Log("INPUT MANAGER Not Found");
            yield return null;
        }

        // The click listener is added only after the controller is found, so ButtonPress always
        // has one.
        Button btn = GetComponent<Button>();
        btn.onClick.AddListener(ButtonPress);
    }

    // On Pointer Enter...
    public void OnPointerEnter(PointerEventData data)
    {
    }

    // On Pointer Exit...
    public void OnPointerExit(PointerEventData data)
    {
    }

    private void OnDestroy()
    {
        // This clears every onClick listener on the Button, not only ButtonPress.
        GetComponent<Button>().onClick.RemoveAllListeners();
    }

    public void ButtonPress()
    {
        
            if (buttonWithSound)
            {
            GameController.current.GetSoundController().AddFxSound(GameController.soundHolder, "ButtonSound", false);    
        }
        

        // Jump buttons skip the click report; they still send pressed and up through the pointer
        // events.
        if (!jumpButton)
        { 
            buttonsController.TriggerButtonDown(gameObject);
        }

            

    }

    // On Pointer DOWN...
    public void OnPointerDown(PointerEventData eventData)
    {
        // Tell the ButtonsController that this button is pressed, once the coroutine has found it
        if (buttonsController != null)
        {
            buttonsController.TriggerButtonPressed(gameObject);
        }
    }

    // On Pointer UP...
    public void OnPointerUp(PointerEventData eventData)
    {
        // Tell the ButtonsController that this button is no longer pressed
        if (buttonsController != null)
        {
            buttonsController.TriggerButtonUp(gameObject);
        }
    }
}
