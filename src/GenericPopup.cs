/// <summary>
/// Base for popups: its own buttons take clicks once it has started, and closing it tells the
/// screen that opened it (its parent) to take clicks again.
/// </summary>
public class GenericPopup : GenericInterfaceController
{
    public override void Start()
    {
        base.Start();
        EnableButtons();
    }

    public void ClosePopup()
    {
        assetsController.ClosePopup(gameObject, transform.parent.gameObject);
    }
}
