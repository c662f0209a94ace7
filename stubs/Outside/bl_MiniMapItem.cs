// Stand-in for the minimap asset's item (not its code): the marker an object shows on the minimap.
using UnityEngine;

public class bl_MiniMapItem : MonoBehaviour
{
	public bool markerShown = true;

	// Takes the marker off the map and keeps the item; a second call does nothing.
	public void DestroyItem(bool inmediate)
	{
		if (!markerShown) return;
		markerShown = false;
		Engine.Print(name + " marker removed from the minimap");
	}
}
