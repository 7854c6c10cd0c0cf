/*
 * Forwards a click on this skin's button to UpgradeController's skin-select event, passing this
 * component and its index.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkinProperties : MonoBehaviour {

    public int index;

    private void Awake()
    {
        GetComponent<Button>().onClick.AddListener(Click);
    }

    private void Click()
    {
        UpgradeController.TriggerSkinSelectEvent(GetComponent<SkinProperties>());
    }
}
