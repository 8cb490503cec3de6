using UnityEngine;

/// <summary>
/// Saves and loads the game's data as strings through PlayerPrefs.
/// </summary>
public class DataManager {

    // 싱글톤
    private static DataManager m_Instance = null;
    public static DataManager Shared {
        get {
            if (m_Instance == null) {
                m_Instance = new DataManager();
            }
            return m_Instance;
        }
    }

    // Returns null for a key that was never saved.
    public string Load_Data( string _key) {
        if (!PlayerPrefs.HasKey( _key)) {
            return null;
        }
        return PlayerPrefs.GetString( _key);
    }

    public void Save_Data( string _key, string _value) {
        PlayerPrefs.SetString( _key, _value);
        PlayerPrefs.Save();
    }
}
