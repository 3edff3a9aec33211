/*
 * Shop list entry: Init takes a ShopItem, wires its BuyAction to the button click, and fills the
 * name, description, price and icon, hiding each assigned view whose value is empty.
 */
using Nordedor.Framework.Utils.Extensions;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class GenericShopItem : MonoBehaviour {
    public Text _ProductName;
    public Text _ProductDescription;
    public Text _ProductPrice;
    public Image _ProductIcon;
    public Button _ItemButton;

    private ShopItem m_product;
    private UnityAction m_BuyAction;
    public void Init(ShopItem item) {

        m_BuyAction = item.BuyAction;
        m_product = item;

        // The listener is added only when both the button and the action exist, so an item without
        // an action leaves the button unwired.
        if (_ItemButton && m_BuyAction != null) {
            _ItemButton.onClick.AddListener(m_BuyAction);
        }


        if (_ProductName) {
            // Null or empty text hides the label with Deactivate; otherwise the label is activated
            // and filled, and description and price follow the same rule.
            if (string.IsNullOrEmpty(m_product.ProductName))
                _ProductName.gameObject.Deactivate();
            else {
                _ProductName.gameObject.Activate();
                _ProductName.text = m_product.ProductName;
            }
        }
        if (_ProductDescription) {
            if (string.IsNullOrEmpty(m_product.ProductDescription))
                _ProductDescription.gameObject.Deactivate();
            else {
                _ProductDescription.gameObject.Activate();
                _ProductDescription.text = m_product.ProductDescription;
            }
        }

        if (_ProductPrice) {
            if (string.IsNullOrEmpty(m_product.ProductPrice))
                _ProductPrice.gameObject.Deactivate();
            else {
                _ProductPrice.gameObject.Activate();
                _ProductPrice.text = m_product.ProductPrice;
            }
        }

        if (_ProductIcon) {
            // The icon is shown only when a sprite is set.
            if (m_product.ProductIcon) {
                _ProductIcon.gameObject.Activate();
                _ProductIcon.sprite = m_product.ProductIcon;
            }
            else
                _ProductIcon.gameObject.Deactivate();

        }


    }
}
