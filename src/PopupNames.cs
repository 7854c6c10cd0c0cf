/// <summary>
/// Twelve popup identifiers, five of them tutorial popups, valued 0 to 11 in declaration order.
/// </summary>
public enum PopupNames 
{
    ExitPopup,
    SettingsPopup,
    PausePopup,
    LevelCompletedPopup,
    GameCompletedPopup,
    GameOverPopup,
    RevivePopup,
	TutorialJumpPopup,
	TutorialDoubleJumpPopup,
	TutorialFlyPopup,
	TutorialHoldingPopup,
	TutorialSustainedDoubleJumpPopup
}
