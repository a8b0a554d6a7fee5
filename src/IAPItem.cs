using UnityEngine;
using UnityEngine.Purchasing;

/// Helper class that maps a purchasable item to its store product ID, type and value.
[System.Serializable]
public class IAPItem
{
	/// <summary>
	/// Compared ordinally, case-sensitive, with the purchased product's definition id.
	/// </summary>
	public string productID;
	/// The type of item.
	public ProductType productType;

	/// Value can be coins or powerups depending upon the purchased product
	public int value;

	public IAPItem() { }
}
