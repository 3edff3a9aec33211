/*
 * Pins an object to a fixed X and to the main camera's Y plus an offset while keeping its own Z.
 * It updates in LateUpdate so it follows the camera after the camera has moved this frame.
 */
using UnityEngine;

public class CameraMove : MonoBehaviour
{
    public bool _DisableCameraMove;
    public float _offsetX;
    public float _offsetY;

    void Start()
    {

    }

    void RefreshPosition()
    {
        this.transform.position = new Vector3(_offsetX, Camera.main.transform.position.y + _offsetY, this.transform.position.z);
    }

    void LateUpdate()
    {
        RefreshPosition();
    }

    void OnEnable()
    {
        // When flagged, enabling clears LevelSelectController.FinishedSetup and snaps into place
        // at once; disabling sets the flag back to true.
        if (_DisableCameraMove)
        {
            LevelSelectController.FinishedSetup = false;
            RefreshPosition();
        }
    }

    void OnDisable()
    {
        if (_DisableCameraMove)
        {
            LevelSelectController.FinishedSetup = true;
        }
    }
}
