using UnityEngine;

/// <summary>
/// Stores string values through Unity PlayerPrefs with static helpers; both getters read the same
/// local store and return defValue when the key is missing. Start keeps the component's GameObject
/// alive across scene loads.
/// </summary>
public class SharedPrefHandler : MonoBehaviour {


    void Awake() {

    }
    void Start() {
        DontDestroyOnLoad(gameObject);

    }

    public static string GetValueTarget(string tag, string defValue) {
        return PlayerPrefs.GetString(tag, defValue);
    }

    public static string GetValueSelf(string tag, string defValue) { 
        return PlayerPrefs.GetString(tag, defValue);
    }

    public static void SetValue(string tag, string val) {
        PlayerPrefs.SetString(tag, val);
    }

    public static void SetTargetPackage(string package) {
    }

    public static bool CheckIfTargetExists() {
        return false;
    }

    public static void StartTargetApplication() {
    }


    void OnApplicationQuit() {

    }
}//END OF CLASS
