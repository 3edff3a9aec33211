/*
 * Credits stars for a consumable shop purchase through the game manager. When the main menu is on
 * screen, it also plays the menu's star animation.
 */
using Assets.Nordedor.Framework.UnityComponents.Shop;
using Tetris;
using UnityEngine;

namespace Assets.External_Assets.Utils.BuyActions
{
	[CreateAssetMenu(fileName = "AddStarsBuy",
			menuName = "Shop/BuyActions/AddStarsBuy", order = 2)]
	public class AddStarsBuyAction : BuyAction
	{
		public override void ProcessPurchase ( ShopProduct product )
		{
			if ( product.GetType ().IsAssignableFrom ( typeof ( ConsumableShopProduct ) ) )
			{
				var consumableProduct = ( ConsumableShopProduct )product;
				GameManager.Instance.addStars( consumableProduct._ConsumableValue );
			    Debug.Log ( "product bought. Rewarding player..." );
			    // The canvas is looked up by name. Outside the main menu it is absent, and only
			    // the star credit happens.
			    if( GameObject.Find( "MainMenuCanvas" ) != null )
			    {
			        GameObject.Find( "MainMenuCanvas" ).GetComponent<MainMenuScript>().StarAnimSet();
			    }
			}
		}
	}
}
