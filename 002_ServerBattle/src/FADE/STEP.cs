/*
 * Four fade phases: hidden, fading in, shown, fading out.
 */
namespace FADE
{
    internal enum STEP
    {
        Hide,
        FadeIn,
        Show,
        FadeOut
    }
}
