// Stand-in for the Unity engine: Texture, the base of images (holds its size and sampling).
namespace UnityEngine
{
    public class Texture : Object
    {
        protected int texWidth, texHeight;

        public virtual int width { get { return texWidth; } set { texWidth = value; } }
        public virtual int height { get { return texHeight; } set { texHeight = value; } }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
    }
}
