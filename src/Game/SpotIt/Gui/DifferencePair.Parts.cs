using System;
using UnityEngine;

// The other half of DifferencePair: the level's callback for a revealed difference.
public partial class DifferencePair
{
    private Action<Vector3> m_OnRevelaed;
}
