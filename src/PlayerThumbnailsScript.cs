/*
 * Fills in the name labels and icons for the player and the opponent. Each side takes either an
 * explicit sprite or a symbol value that picks the sprite from the shared sprite holder. When no
 * sprite is given, the player falls back to the circle symbol and the opponent to the cross
 * symbol.
 */
using Assets.Main.TicTacToeGlow.src.game;
using Nordedor.Framework.UnityComponents.Goals;
using UnityEngine;
using UnityEngine.UI;

public class PlayerThumbnailsScript : MonoBehaviour {


	public Image _PlayerIcon;
	public Image _OponentIcon;

	public Text _PlayerUsername;
	public Text _OponentUsername;

	public void SetPlayer(string username, Sprite icon = null)
	{
		_PlayerUsername.text = username;
		_PlayerIcon.sprite = icon ?? DynamicSpritesHolder._Instance.GetPlaySymbol(Tile.TYPE_CIRCLE);
	}

	public void SetPlayer(string username,int payerSymbol)
	{
		_PlayerUsername.text = username;
		_PlayerIcon.sprite = DynamicSpritesHolder._Instance.GetPlaySymbol(payerSymbol);
	}

	public void SetOponent(string username, Sprite icon = null)
	{
		_OponentUsername.text = username;
		_OponentIcon.sprite = icon ?? DynamicSpritesHolder._Instance.GetPlaySymbol(Tile.TYPE_CROSS);
	}

	public void SetOponent(string username, int payerSymbol)
	{
		_OponentUsername.text = username;
		_OponentIcon.sprite = DynamicSpritesHolder._Instance.GetPlaySymbol(payerSymbol);
	}
}
