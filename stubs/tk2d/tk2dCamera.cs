// Stand-in for 2D Toolkit (tk2d): tk2dCamera, the 2D camera on a Unity Camera.
using UnityEngine;

/// <summary>The tk2d camera; Instance is the last one that woke, else the first found in the scene.</summary>
[RequireComponent(typeof(Camera))]
public class tk2dCamera : MonoBehaviour
{
    static tk2dCamera instance;

    [SerializeField] tk2dCameraSettings cameraSettings = new tk2dCameraSettings();

    public static tk2dCamera Instance
    {
        get
        {
            if (instance == null) instance = FindObjectOfType<tk2dCamera>();
            return instance;
        }
    }

    public Camera ScreenCamera { get { return GetComponent<Camera>(); } }

    public tk2dCameraSettings CameraSettings { get { return cameraSettings; } }

    void Awake() { instance = this; }
}
