using UnityEngine;

// The other half of HintsPopup: the velocity its SmoothDamp keeps between frames.
public partial class HintsPopup
{
    private Vector2 mySpeed;
}
