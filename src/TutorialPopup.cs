/*
 * A tutorial popup that closes itself and resumes the level when the ContinueButton_TutorialPopup
 * is clicked, after GenericPopup's own click handling.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialPopup : GenericPopup 
{

    public override void Start()
    {
        base.Start();
    }

    public override void PerformClickActions(GameObject button)
    {
        base.PerformClickActions(button);

        if (button.name == "ContinueButton_TutorialPopup")
        {
            ClosePopup();
            LevelController.instance.ResumeGame();
        }
    }
}
