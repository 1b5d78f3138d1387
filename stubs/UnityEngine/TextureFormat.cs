// Stand-in for the Unity engine: the pixel formats of a texture (those the game names).
namespace UnityEngine
{
    public enum TextureFormat { RGBA32 = 4 }
}
