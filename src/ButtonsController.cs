using UnityEngine;

/// <summary>
/// Passes the buttons' clicks, presses and releases on to whoever listens.
/// </summary>
public class ButtonsController
{
    public event ButtonDown onButtonDown;
    public event ButtonPressed onButtonPressed;
    public event ButtonUp onButtonUp;

    public void TriggerButtonDown(GameObject button)
    {
        if (onButtonDown != null)
        {
            onButtonDown(button);
        }
    }

    public void TriggerButtonPressed(GameObject button)
    {
        if (onButtonPressed != null)
        {
            onButtonPressed(button);
        }
    }

    public void TriggerButtonUp(GameObject button)
    {
        if (onButtonUp != null)
        {
            onButtonUp(button);
        }
    }
}
