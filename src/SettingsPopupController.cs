/*
 * Closes the settings popup when its close button is clicked. All other clicks go to the base
 * popup handling.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsPopupController : GenericPopup {

    // Use this for initialization
    public override void Start()
    {
        base.Start();
    }

    public override void PerformClickActions(GameObject button)
    {
        base.PerformClickActions(button);
        if (button.name == "CloseButton_SettingsPopup")
        {
            ClosePopup();
        }
    }
}
