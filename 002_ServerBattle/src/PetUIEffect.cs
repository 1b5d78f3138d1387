using UnityEngine;

/// <summary>
/// A particle effect shown on a pet book in the UI: each time it is shown it sits just in front
/// of its book (local z -1) at the book's scale, so the panel does not hide it.
/// </summary>
public class PetUIEffect : MonoBehaviour
{
    void OnEnable()
    {
        Vector3 pos = transform.localPosition;
        transform.localPosition = new Vector3(pos.x, pos.y, -1f);
        transform.localScale = Vector3.one;
    }
}
