/*
 * Plain data for one shop entry, including the action run on purchase.
 */
using UnityEngine;
using UnityEngine.Events;

public class ShopItem
{
	public string ProductId;

	public string ProductName;

	public string ProductDescription;

	public string ProductPrice;

	public Sprite ProductIcon;

	public UnityAction BuyAction;
}
