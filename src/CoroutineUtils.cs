using UnityEngine;

// Runs coroutines for code that is no behaviour; it lives through every scene.
public class CoroutineUtils : MonoBehaviour
{
    private static CoroutineUtils _instance;

    public static CoroutineUtils Instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject go = new GameObject("CoroutineUtils");
                DontDestroyOnLoad(go);
                _instance = go.AddComponent<CoroutineUtils>();
            }
            return _instance;
        }
    }
}
