using UnityEngine;

/// <summary>
/// Where the weather pieces register: the screen fade used for rain, the rain-fall camera, the rain
/// ripple tiles, and the rain's sound.
/// </summary>
public class WeatherMgr
{
    public const string k_rainSound = "sfx_amb_rain";

    public static ScreenFade RainFadeControl;
    public static CameraCloud RainFallControl;
    public static CreateRainTile RainTile;
    /// <summary>
    /// Set once the rain tiles are built, so the ocean grid moves them with the camera.
    /// </summary>
    public static bool needInitWeather;

    private static WeatherMgr s_instance;

    /// <summary>
    /// The weather whose rain sound plays, if any.
    /// </summary>
    public static WeatherMgr RainControl;

    public bool m_hasPlayRainSound;

    public static WeatherMgr getInstance()
    {
        if (s_instance == null)
        {
            s_instance = new WeatherMgr();
        }
        return s_instance;
    }

    public void StopAllSound()
    {
        if (m_hasPlayRainSound)
        {
            SoundManager.StopSound(k_rainSound);
            m_hasPlayRainSound = false;
        }
    }
}
