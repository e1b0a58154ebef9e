/*
 * Holds one store product: an id, a title, a description, a display price string and a numeric
 * price.
 */
using UnityEngine;

public class inAppProduct {

	public string id;
	public string title;
	public string description;
	public string price_formatted;
	public float price;

	/// <summary>
	/// Sets all five fields in one call. The numeric price and the formatted string are stored
	/// separately and not checked against each other.
	/// </summary>
	public void initProduct (string _id, string _title, string _des, string _price_formatted, float _price){
		id = _id;
		title = _title;
		description = _des;
		price_formatted = _price_formatted;
		price = _price;
	}

}
