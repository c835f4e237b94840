/*
 * Full-screen image effect that draws each frame through the hidden black-and-white shader,
 * thresholded by the public threshold value.
 */
using UnityEngine;

namespace Aubergine{
    [ExecuteInEditMode]
	[AddComponentMenu ("Aubergine/Image Effects/BlackAndWhite")]
	public sealed class PP_BlackAndWhite : PostProcessBase {
		
        public float threshold = 0.5f;
		
		void Awake () {
			shader = Shader.Find ("Hidden/Aubergine/ImageEffects/BlackAndWhite");
		}
		
        void Start () {
            material.SetFloat("_Threshold", threshold);
        }
		
        void OnRenderImage (RenderTexture source, RenderTexture destination)
		{
            // Resent every frame so inspector changes apply without restarting.
            material.SetFloat("_Threshold", threshold);
			Graphics.Blit (source, destination, material);
		}

	}

}
