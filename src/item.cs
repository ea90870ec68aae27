using UnityEngine;

/// <summary>
/// Holds a name for a collectible item; no behaviour of its own.
/// </summary>
public class Item : MonoBehaviour {
	
	public string itemName;

	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}
