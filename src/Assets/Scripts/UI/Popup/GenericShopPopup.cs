/*
 * Lists shop items in a popup. Init hides the caption and description, clears earlier rows and
 * creates one _ShopItemPrefab row per ShopItem passed as the first init parameter. SetCaption and
 * SetDescription show the texts again and return the popup for chaining.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.NordeDor.Unity.Framework.Screen.engine.Base;
using Nordedor.Framework.Utils.Extensions;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Assets.Scripts.UI.Popup
{
	public class GenericShopPopup : BasePopupScreen
	{
		public Text _Caption;

		public Text _Description;

		public Transform _ItemsPanel;

		public GameObject _ShopItemPrefab;

		public override void Init(object[] initParams)
		{
			base.Init(initParams);

			if (_Caption)
			{
				_Caption.gameObject.Deactivate();
			}

			if (_Description)
			{
				_Description.gameObject.Deactivate();
			}

			// Children are destroyed so that rows from an earlier opening do not pile up with the
			// new ones.
			foreach (Transform transform in _ItemsPanel)
			{
				Destroy(transform.gameObject);
			}

			var shopItems = new List<ShopItem>();
			if (initParams.Length > 0)
			{
				// initParams[0] must be a List<ShopItem>; an empty params array yields no rows.
				shopItems.AddRange((List<ShopItem>) initParams[0]);
			}

			if (shopItems.Any())
			{
				SetItems(shopItems);
			}
		}

		private void SetItems(List<ShopItem> items)
		{
			foreach (var shopItem in items)
			{
				GenericShopItem shopItemComp = Instantiate(_ShopItemPrefab, _ItemsPanel).GetComponent<GenericShopItem>();
				shopItemComp.transform.localScale = Vector3.one;
				shopItemComp.Init(shopItem);
			}
		}

		public GenericShopPopup SetCaption(string caption)
		{
			if (string.IsNullOrEmpty(caption))
			{
				_Caption.gameObject.Deactivate();
			}
			else
			{
				_Caption.gameObject.Activate();
				_Caption.text = caption;
			}

			return this;
		}

		public GenericShopPopup SetDescription(string description)
		{
			if (string.IsNullOrEmpty(description))
			{
				_Description.gameObject.Deactivate();
			}
			else
			{
				_Description.gameObject.Activate();
				_Description.text = description;
			}

			return this;
		}
	}
}
