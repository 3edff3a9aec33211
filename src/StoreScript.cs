/*
 * Shows the saved global star count in a text label once, when the store starts, and shows zero
 * when no value is saved.
 */
using Assets.Main.TicTacToeGlow.src.app.model;
using I2.Loc;
using Assets.External_Assets.Utils;
using Tetris;
using UnityEngine;
using NotifyStud.MBridge;
using UnityEngine.UI;

public class StoreScript : MonoBehaviour
{
    public Text scoreTxt;
    // Use this for initialization
    private void Start()
    {
        scoreTxt.text = ZPlayerPrefs.GetInt(GameConstants.GLOBALSTARS_STRING, 0, true).ToString();
    }
}
