// Stand-in for the minimap asset package's marker: not the package. It holds the sprite the
// minimap would show; no minimap is drawn.
using UnityEngine;

public class MapMarker : MonoBehaviour {
	public Sprite markerSprite;
}
