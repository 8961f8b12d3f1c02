// Stand-in for Unity's Standard Assets image effects (not the real product): the blur that the game
// puts on a camera before it renders; it holds its settings and, as nothing is drawn, blurs nothing.
namespace UnityStandardAssets.ImageEffects
{
	public class BlurModified : UnityEngine.MonoBehaviour
	{
		public int iterations = 3;
		public float blurSpread = 0.6f;
		public UnityEngine.Shader blurShader;
		public int SmallTextureDivider = 1;
	}
}
