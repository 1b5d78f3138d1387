// Stand-in for the Unity engine: Texture, the base of images (holds its size and sampling settings).
namespace UnityEngine
{
    public class Texture : Object
    {
        protected int texWidth, texHeight;

        public virtual int width { get { return texWidth; } set { texWidth = value; } }
        public virtual int height { get { return texHeight; } set { texHeight = value; } }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
        public TextureWrapMode wrapMode { get; set; }
        public int anisoLevel { get; set; } = 1;
        public float mipMapBias { get; set; }
    }
}
