// Stand-in for the asset-store UnityEngine.UI.ProceduralImage.ProceduralImage: an Image whose
// edge softness (FalloffDistance) is kept as a plain value.
namespace UnityEngine.UI.ProceduralImage
{
    public class ProceduralImage : Image
    {
        [SerializeField] private float falloffDistance = 1f;

        public float FalloffDistance { get { return falloffDistance; } set { falloffDistance = value; } }
    }
}
