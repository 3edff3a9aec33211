/*
 * Each frame, rotates the launcher around Z to point at the pointer and clamps the angle to an
 * upward arc. It also tints the launcher to the loaded bubble's colour and hides it until the game
 * starts. InAllowedZone is reset to true every frame and cleared whenever clamping happens.
 */
using UnityEngine;

public class RotationToMouse : MonoBehaviour {


    public SpriteRenderer m_Render;

    public DynamicMaterial m_RenderDinamic;


    public static float minLeft = 165f;
    public static float minRight = 15f;

    public static bool InAllowedZone = true;

    void Start () {
	
	}

    // Update is called once per frame
    void Update()
    {
        InAllowedZone = true;

        Vector3 mousePos = Input.mousePosition;
        Vector3 screenPoint = Camera.main.WorldToScreenPoint(transform.position);
        Vector2 offset = new Vector2(mousePos.x - screenPoint.x, mousePos.y - screenPoint.y);
        float angle = Mathf.Atan2(offset.y, offset.x) * Mathf.Rad2Deg;

        m_Render.enabled = GameplayController.Instance.gameStarted;

        Bubble loaded = GameplayController.Instance._loadedBubble;

        if (loaded != null)
        {
            SpriteRenderer render = loaded.GetComponentInChildren<SpriteRenderer>();
            m_RenderDinamic.SetColor(render.sprite.texture.GetPixelBilinear(0.6f, 0.6f));
        }

        // Atan2 gives -180 to 180 degrees. On the left, aims past minLeft or below horizontal snap
        // to minLeft, so an offset of (-10, 1) gives about 174 degrees and becomes 165.
        if (offset.x < 0)
        {

            if (angle > minLeft || angle < 0)
            {
                angle = minLeft;
                InAllowedZone = false;
            }
        }
        else
        {

            // On the right, any aim under minRight, including downward ones, snaps to minRight.
            if (angle < minRight || angle < 0)
            {
                InAllowedZone = false;
                angle = minRight; 
            }
        }

        transform.rotation = Quaternion.Euler(0, 0, angle);
    }
}
