// Stand-in for the Unity engine: Renderer, the component that draws with materials (holds them; nothing is drawn).
namespace UnityEngine
{
    public class Renderer : Component
    {
        Material[] mats = new Material[0];
        bool instanced;

        public bool enabled { get; set; } = true;

        // A box of the object's size at its place (no mesh is loaded to measure).
        public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }

        // The renderer's own copies of its materials, made on first use as in the engine.
        public Material material
        {
            get
            {
                Instance();
                return mats.Length > 0 ? mats[0] : null;
            }
            set
            {
                mats = value == null ? new Material[0] : new[] { value };
                instanced = true;
            }
        }

        public Material[] materials
        {
            get
            {
                Instance();
                return (Material[])mats.Clone();
            }
            set
            {
                mats = value == null ? new Material[0] : (Material[])value.Clone();
                instanced = true;
            }
        }

        void Instance()
        {
            if (instanced) return;
            instanced = true;
            for (int i = 0; i < mats.Length; i++)
                if (mats[i] != null) mats[i] = new Material(mats[i]) { name = mats[i].name + " (Instance)" };
        }
    }
}
