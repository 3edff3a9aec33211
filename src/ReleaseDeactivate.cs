using UnityEngine;

public class ReleaseDeactivate : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
#if UNITY_EDITOR
        return;
#endif
        gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
