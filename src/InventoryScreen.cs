/*
 * Every frame, rebuilds the bag label from the player's inventory as one "name x count" line per
 * item.
 */
using UnityEngine;
using System.Text;

public class InventoryScreen : MonoBehaviour {
	public UILabel BagLabel;
	Inventory inventory;
	
	void Start () 
	{
		inventory = GameObject.Find("Player").GetComponent<Inventory>();
	}
	
	void Update () 
	{
		StringBuilder sb = new StringBuilder();
		
		foreach (var pair in inventory.Bag) 
		{
			// Counts of zero or less are skipped, so a bag holding only those shows Empty.
			if (pair.Value <= 0) continue;
			sb.Append(pair.Key);
			sb.Append(" x ");
			sb.Append(pair.Value);
			sb.Append("\n");
		}
		if (sb.Length > 0) 
		{
			BagLabel.text = sb.ToString();
		}
		else 
		{
			BagLabel.text = "Empty";
		}
	}
}
