using UnityEngine;

// The other half of LevelScreen: the finished panel's resting position.
public partial class LevelScreen
{
    public partial class LevelFinishedGUI
    {
        // where the finished panel sits before it slides in; put back when the screen closes
        private Vector2 m_DefaultFinishPanelPos;
    }
}
