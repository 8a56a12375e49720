// Stand-in for 2D Toolkit (tk2d): tk2dCameraSettings, the camera's projection settings.
using System;

/// <summary>Holds the settings the game reads; tk2d's default of 100 pixels per meter.</summary>
[Serializable]
public class tk2dCameraSettings
{
    public float orthographicPixelsPerMeter = 100f;
}
