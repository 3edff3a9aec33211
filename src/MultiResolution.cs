/*
 * Stretches the object's horizontal scale once at start by how much wider the screen is than a
 * 480:800 portrait reference.
 */
using UnityEngine;

public class MultiResolution : MonoBehaviour {

    private static float BASE_WIDTH = 480f;
    private static float BASE_HEIGHT = 800f;

    private Transform m_tranform;

    private float baseRatio;
    private float percentScale;

    // Use this for initialization
    void Start () {
        
        m_tranform = this.transform;
        setScale();
    }

    private void setScale() {

        baseRatio = (BASE_WIDTH / BASE_HEIGHT) * Screen.height;
        // For 720x1280, baseRatio is 768 and percentScale is 0.9375, so the x scale shrinks while
        // y and z are kept.
        percentScale = Screen.width / baseRatio;
        

        m_tranform.localScale = new Vector3(m_tranform.localScale.x * percentScale, m_tranform.localScale.y, m_tranform.localScale.z);
    }
}
