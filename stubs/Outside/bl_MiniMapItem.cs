// Stand-in for the minimap asset's item (not its code): the marker an object shows on the minimap.
using UnityEngine;

public class bl_MiniMapItem : MonoBehaviour
{
	// Removes the marker from the map, that is, this item.
	public void DestroyItem(bool inmediate)
	{
		Destroy(this);
	}
}
