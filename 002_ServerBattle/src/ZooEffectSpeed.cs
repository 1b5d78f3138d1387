/*
 * Keeps every Animator under this object playing at a root Animator's speed, copying it once in
 * Init and again every frame.
 */
using UnityEngine;

/// <summary>
/// 只改动物身上特效的速度， 不能改ui上的特效
/// </summary>
public class ZooEffectSpeed : MonoBehaviour {
    Animator rootAnimator;
    Animator[] animators;

    internal void Init(Animator _rootAnimator) {
        rootAnimator = _rootAnimator;
        animators = GetComponentsInChildren<Animator>();
        ZALVEROUtil.ForEach(animators, delegate (Animator animator) {
            animator.speed = rootAnimator.speed;
        });
    }

    void Update() {
        ZALVEROUtil.ForEach(animators, delegate (Animator animator) {
            // Skips child Animators destroyed since Init, which Unity's null check reports as
            // null.
            if (animator != null) {
                animator.speed = rootAnimator.speed;
            }
        });
    }
}
