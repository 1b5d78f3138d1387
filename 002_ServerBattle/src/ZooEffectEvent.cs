/*
 * Gives the effect object methods that hide or destroy it.
 */
using UnityEngine;

public class ZooEffectEvent : MonoBehaviour {
    void SetActiveFalse() {
        gameObject.SetActive(false);
    }

    public void DeleteEffect() {
        Destroy(gameObject);
    }
}
