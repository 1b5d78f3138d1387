// Stands for the ParticleScaler effect script: a component on an effect prefab that scales the
// effect's particle systems by particleScale. No particles are simulated here, so the scale is
// only kept.
using UnityEngine;

public class ParticleScaler : MonoBehaviour
{
    public float particleScale = 1.0f;
}
