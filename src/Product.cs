using UnityEngine;
[System.Serializable]

public class Product  {

	public string productName = string.Empty; //for each product, we need a product name
	public float productPrice = 100; //for each product, we need a product price
	public string productDescription = string.Empty;
	
	/// <summary>
	/// Copies every field of p2 into p1, destination first. Neither may be null.
	/// </summary>
	public static void CopyProduct(Product p1, Product p2)
	{
		p1.productName = p2.productName;
		p1.productPrice = p2.productPrice;
		p1.productDescription = p2.productDescription;
	}
}
