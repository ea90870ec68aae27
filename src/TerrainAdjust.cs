/*
 * Sets the active terrain's base map distance to customBaseMapDist every frame.
 */
using UnityEngine;

public class TerrainAdjust : MonoBehaviour {
	public float customBaseMapDist = 8000;

	void Start () {
	
	}
	

	void Update () {
		Terrain.activeTerrain.basemapDistance = customBaseMapDist;
	
	}
}
