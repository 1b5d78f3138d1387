// Stand-in for the Unity engine: RenderTexture, a texture a camera draws into (holds its settings; nothing is drawn in this host).
namespace UnityEngine
{
    public sealed class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth)
        {
            texWidth = width;
            texHeight = height;
            this.depth = depth;
        }

        public int depth { get; set; }
        public bool released { get; private set; }

        public static RenderTexture GetTemporary(int width, int height, int depthBuffer)
        {
            return new RenderTexture(width, height, depthBuffer);
        }

        public void Release() { released = true; }
    }
}
