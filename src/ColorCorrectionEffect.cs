using UnityEngine;

/// <summary>
/// Color Correction (Ramp) Effect
/// </summary>
[ExecuteInEditMode()]
[AddComponentMenu ("Image Effects/Color Correction (Ramp)")]
public class ColorCorrectionEffect : ImageEffectBase {
	
	public Texture textureRamp;
	

	// Called by camera to apply image effect
	void OnRenderImage (RenderTexture source, RenderTexture destination) {
		
		// The ramp is set every frame, so a texture swapped in the inspector shows at once.
		material.SetTexture ("_RampTex", textureRamp);
		Graphics.Blit (source, destination, material);
	}
}
