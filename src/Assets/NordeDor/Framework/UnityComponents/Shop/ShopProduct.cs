using Assets.Scripts.Utils.Shop;
using Nordedor.Framework.Utils.Helpers;
using UnityEngine;
using UnityEngine.Purchasing;

namespace Assets.Nordedor.Framework.UnityComponents.Shop
{
	/// <summary>
	/// Scriptable object of a shop product
	/// </summary>
	[CreateAssetMenu(fileName = "ShopProduct", menuName = "Shop/Product", order = 1)]
	public class ShopProduct : ScriptableObject
	{
		/// <summary>
		/// The Id of the product.
		/// </summary>
		public string _ProductId;
		public string _ProductName;
		public string _ProductDescription;
		public string _ProductPrice;

		/// <summary>
		/// The icon to be shown in the shop for the product
		/// </summary>
		public Sprite _ProductIcon;

		public BuyAction _BuyAction;

		/// <summary>
		/// Fill the scriptable object with retrived data from purchaser
		/// </summary>
		/// <param name="controller">Ref to purchaser</param>
		public void FillDetails(IPurchaser controller)
		{
			var product = controller.GetProductInfo(_ProductId);
			_ProductName = product.metadata.localizedTitle.TrimParenthesisText();
			_ProductDescription = product.metadata.localizedDescription;
			_ProductPrice = product.metadata.localizedPriceString;
		}

		/// <summary>
		/// Called after a sucssful purchase
		/// </summary>
		public void Purchased()
		{
			_BuyAction.ProcessPurchase(this);
		}
	}
}
