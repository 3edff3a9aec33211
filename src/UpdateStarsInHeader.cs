/*
 * On start, logs a character-shop-opened analytics event and writes the saved global star count
 * into the header label.
 */
using Assets.Main.TicTacToeGlow.src.app.model;
using UnityEngine;
using UnityEngine.UI;
using GameAnalyticsSDK;

public class UpdateStarsInHeader : MonoBehaviour {
    public Text starText;
	// Use this for initialization
	void Start () {

        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("CharacterShopOpened");
        // This reads the key without the default and flag that StoreScript passes.
        int number = ZPlayerPrefs.GetInt(Tetris.GameConstants.GLOBALSTARS_STRING);

        starText.text = string.Empty + number;
	}

}
