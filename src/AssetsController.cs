using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads scenes, screens and popups. With autotransition the loading screen shows until the new
/// scene's screens have started; then onInterfaceWasLoaded is raised, after every scene load.
/// </summary>
public class AssetsController : MonoBehaviour
{
    public static GenericInterfaceController currentInterface;

    public event InterfaceWasLoaded onInterfaceWasLoaded;
    public event PopupWasClosed onPopupWasClosed;

    GameObject loadingScreen;
    InterfacesName screenToLoad = InterfacesName.TitleScreen;

    void Awake()
    {
        SceneManager.sceneLoaded += SceneWasLoaded;
    }

    void OnDestroy()
    {
        SceneManager.sceneLoaded -= SceneWasLoaded;
    }

    public void LoadNewScene(SceneNames scene, bool autotransition = true)
    {
        LoadInterfaceInNewScene(scene, scene == SceneNames.Game ? InterfacesName.InGameInterface : InterfacesName.Upgrade, autotransition);
    }

    public void LoadInterfaceInNewScene(SceneNames scene, InterfacesName screen, bool autotransition = true)
    {
        // A new scene starts with time running, whatever paused the last one.
        Time.timeScale = 1;
        if (autotransition && loadingScreen == null)
        {
            loadingScreen = Instantiate(Resources.Load<GameObject>("Interfaces/LoadingInterface"));
            DontDestroyOnLoad(loadingScreen);
        }
        screenToLoad = screen;
        SceneManager.LoadScene(scene == SceneNames.Game ? "2_Game" : scene.ToString());
    }

    public void LoadNewInterface(InterfacesName screen, GameObject interfaceToDestroy, bool autotransition = true)
    {
        Destroy(interfaceToDestroy);
        Instantiate(Resources.Load<GameObject>("Interfaces/" + screen));
        StartCoroutine(InterfaceLoaded(screen));
    }

    public void LoadPopup(PopupNames popup, GameObject parent)
    {
        Instantiate(Resources.Load<GameObject>("Popups/" + popup), parent.transform);
    }

    /// <summary>
    /// Removes the popup; onPopupWasClosed follows on the next frame, after the caller has returned.
    /// </summary>
    public void ClosePopup(GameObject popup, GameObject parent)
    {
        Destroy(popup);
        StartCoroutine(PopupClosed(parent));
    }

    void SceneWasLoaded(Scene scene, LoadSceneMode mode)
    {
        StartCoroutine(InterfaceLoaded(screenToLoad));
    }

    IEnumerator InterfaceLoaded(InterfacesName screen)
    {
        // One frame, so that the new screens have started and listen.
        yield return null;
        if (loadingScreen != null)
        {
            Destroy(loadingScreen);
        }
        if (onInterfaceWasLoaded != null)
        {
            onInterfaceWasLoaded(screen);
        }
    }

    IEnumerator PopupClosed(GameObject parent)
    {
        yield return null;
        if (onPopupWasClosed != null)
        {
            onPopupWasClosed(parent);
        }
    }
}
