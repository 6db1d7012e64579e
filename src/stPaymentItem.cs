/*
 * Because this is a struct, each assignment copies the amount, name and id together.
 */
using UnityEngine;

public struct stPaymentItem
{
	public double amount;
	public string itemname;
	public string itemid;
}
