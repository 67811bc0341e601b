using UnityEngine;

// PlayerPrefs are written to disk at most every SaveInterval seconds, and at once when the game is left.
public static class PlayerPrefsUtils
{
    private const float SaveInterval = 2f;
    private static bool _dirty;
    private static float _lastSaveTime;

    public static void Save()
    {
        _dirty = true;
    }

    public static void Update()
    {
        if (_dirty && Time.realtimeSinceStartup - _lastSaveTime >= SaveInterval)
        {
            ForceSave();
        }
    }

    public static void ForceSave()
    {
        _dirty = false;
        _lastSaveTime = Time.realtimeSinceStartup;
        PlayerPrefs.Save();
    }
}
