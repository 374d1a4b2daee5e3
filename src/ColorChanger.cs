/*
 * Repaints the parts of this object that use one of the paint materials, with either a random
 * colour or the set one, once at Start.
 */
using UnityEngine;

public class ColorChanger : MonoBehaviour {
	public Material[] paintMat;
	public bool randomcolor = true;
	public Color wantedColor = Color.red;
	
	public void Change () {
		if (randomcolor)
		{
			//generate a random color
			float r = Random.Range(0f, 1f);
			float g = Random.Range(0f, 1f);
			float b = Random.Range(0f, 1f);
			
			// Alpha is left as it was.
			wantedColor.r = r;
			wantedColor.g = g;
			wantedColor.b = b;
		}
		
		MeshRenderer[] renderers = gameObject.GetComponentsInChildren<MeshRenderer>();
		foreach (MeshRenderer r in renderers)
		{
			for (int i = 0; i < paintMat.Length; i++)
			{
				if (paintMat[i] != null)
				{
					// Matches on the shared asset, then sets the colour through r.material, which
					// gives that renderer its own copy so the shared asset stays unchanged.
					if (r.sharedMaterial == paintMat[i])
					{
						//Dynamically Instance the Color Mat
						r.material.color = wantedColor;
					}
				}
			}
		}
	}

	void Start () {
		Change();
	}
	
	void Update () {
		
	}
}
