using UnityEngine;

// zoom out as player goes higher
public class CameraPerspectiveZom : MonoBehaviour 
{
    GameObject Player;
    public float minZoom = 50f; // min zoom
    public float maxZoom = 80.0f; // max zoom
    public float maxJumpZoom = 160.0f; // max zoom while jumping
    public float heightFactor = 10f; // how responsive camera is to players height
    float newFoV;
    float fovClamped;

    float basePos;
    public float timeBeforeZoomIn; // delay after game over before zooming in
    float heightTimer = 1f;
    float curHeight;
    private float zoomFactor = 1f; // factor for zoom in
    private float minZoomFactor = 1f;
    private float maxZoomFactor = 2f;

    private bool zoomInFurthur;
    private float zoomTimer = 0f;
    bool stopFollow;

    void Start ()
    {
        Player = GameObject.FindGameObjectWithTag("Player");
        // Starting height; the zoom grows from this baseline.
        basePos = Player.transform.position.y;
        curHeight = basePos;
        PlayerControllerGeneric.onPlayerRevive += Revive;
        PlayerControllerGeneric.onPlayerDeath += GameOver;
      
    }
	
	// Update is called once per frame
	void Update () 
    {
        // While following, the countdown is reset every frame. After death it counts down.
        if (!stopFollow) {
            heightTimer = timeBeforeZoomIn;
            zoomFactor = 1f;
            zoomInFurthur = false;
        }
        else {
            // Counts frames, not seconds, so timeBeforeZoomIn is a number of frames.
            heightTimer--;
            if (heightTimer < 0 && !zoomInFurthur)
            {
                zoomTimer = 0f;
                zoomInFurthur = true;
            }
            
        }

        if (Camera.main.fieldOfView > 140)
        {
            Debug.Log("fsdfsd");
        }

        // zoom out as player jumps higher
        float maxZoomClamped = maxZoom; //use max zoom normally
        float fov = minZoom;
        
        // Example: with heightFactor 10, a player 4 units above the start gives 50 + 40 = 90,
        // which is then held to maxZoom 80.
        fov += heightFactor * (Player.transform.position.y - basePos);

        if (maxZoomClamped > maxJumpZoom)
        {
            maxZoomClamped = maxJumpZoom; // zoom when falling/jumping
        }

        if (fov > maxJumpZoom)
        {
            fov = maxJumpZoom;
        }

        fovClamped = Mathf.Clamp(fov, 16, maxZoomClamped);

        if (zoomInFurthur)
        {   
            zoomTimer += Time.deltaTime;
            fovClamped = Mathf.Lerp(fovClamped, fov, zoomTimer);
        }

        // Moves 2% of the remaining gap each frame, so changes in height ease in instead of
        // snapping.
        Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, fovClamped, 0.02f);
       
    

    }

    void GameOver()
    {
        stopFollow = true;
        PlayerControllerGeneric.onPlayerDeath -= GameOver;
    }

    void Revive()
    {
        Debug.Log("camera");
        stopFollow = false;
        PlayerControllerGeneric.onPlayerDeath += GameOver;
    }

    /// <summary>
    /// The events are static, so a destroyed camera must unsubscribe or it would still be called.
    /// </summary>
    void OnDestroy()
    {
        PlayerControllerGeneric.onPlayerDeath -= GameOver;
        PlayerControllerGeneric.onPlayerRevive -= Revive;
    }
}
