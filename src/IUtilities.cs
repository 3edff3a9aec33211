/*
 * Exposes the Type of Utilities.PlayerPrefs through a single static method.
 */
using UnityEngine;
using System;
using Utilities;

public class IUtilities {  

    public static Type GetPlayerPref() {
        return typeof(Utilities.PlayerPrefs);
    }
}
