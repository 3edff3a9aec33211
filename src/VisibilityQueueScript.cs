/*
 * Turns a list of scene objects, set in the Inspector, off with Hide or on with Show, visiting
 * them in list order.
 */
using Assets.Main.TicTacToeGlow.src.app.model;
using System.Collections.Generic;
using Nordedor.Framework.Utils.Extensions;
using UnityEngine;

public class VisibilityQueueScript : MonoBehaviour
{
    public List<GameObject> _VisibilityShiftObjects;

    public void Hide()
    {        
        _VisibilityShiftObjects.ForEach(x => x.Deactivate());        
    }

    public void Show()
    {
        _VisibilityShiftObjects.ForEach(x => x.Activate());	
    }
}
