using UnityEngine;

public class ScenePersistenObject : MonoBehaviour
{
    public static ScenePersistenObject _Instance;

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        _Instance = this;
    }
}
