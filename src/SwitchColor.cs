/*
 * Each frame, shows the indicator only while the game has started and tints it to a colour sampled
 * from the waiting bubble's sprite texture.
 */
using UnityEngine;

public class SwitchColor : MonoBehaviour {

    public SpriteRenderer m_Render;

    public DynamicMaterial m_RenderDinamic;


    void Start () {

    }

    // Update is called once per frame
    void Update()
    {
        m_Render.enabled = GameplayController.Instance.gameStarted;

        Bubble waiting = GameplayController.Instance._waitingBubble;

        if (waiting != null)
        {
            SpriteRenderer render = waiting.GetComponentInChildren<SpriteRenderer>();
            // Sampling with GetPixelBilinear needs the texture to be readable.
            m_RenderDinamic.SetColor(render.sprite.texture.GetPixelBilinear(0.6f, 0.6f));
        }
    }
}
