/*
 * Plays random cheering animations on an NPC. After a random idle of 0 to 5 whole seconds plus the
 * length of the clip just started, Update cross-fades to a randomly chosen state named "HuanHu"
 * followed by a number, reads that clip's length from the override controller and restarts the
 * timer. Each random number comes from a new System.Random seeded with four bytes from a
 * cryptographic generator.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;

public class JJCNPC : MonoBehaviour
{
    private Animator mAnimator;
    private int curIdx = 0;
    private float lastTime;
    private int waitTimeMin = 0;
    private int waitTimeMax = 5;
    private int waitTime = 2;
    private float curAnimLen = 0f;

    public AnimClipPath animClips = null;
    public AnimatorOverrideController overrideController = null;

    void Start()
    {
        mAnimator = GetComponent<Animator>();
        waitTime = GetRandomInt(waitTimeMin, waitTimeMax);
        lastTime = Time.time;
    }

    void Update()
    {
        float deltaTime = Time.time - lastTime;
        // The idle time is added to the previous clip's length, so a new clip starts only after
        // the last one has played. curAnimLen is 0 before the first clip.
        if (deltaTime > waitTime + curAnimLen)
        {
            // The upper bound is inclusive, so curIdx runs from 1 to anims.Length and anims[curIdx
            // - 1] stays in bounds.
            curIdx = GetRandomInt(1,animClips.anims.Length);
            mAnimator.CrossFade("HuanHu" + curIdx, 0.03f, 0, 0f);
            curAnimLen = overrideController[animClips.anims[curIdx - 1].name].length;
            waitTime = GetRandomInt(waitTimeMin, waitTimeMax);
            lastTime = Time.time;
        }
    }

    private Transform FindTransform(Transform node,string name)
    {
        if (node != null)
        {
            if (node.gameObject.name == name)
            {
                return node;
            }
            for (int i=0,cnt=node.childCount;i<cnt;++i)
            {
                Transform subNode = node.GetChild(i);
                Transform findNode = FindTransform(subNode, name);
                if (findNode != null)
                {
                    return findNode;
                }
            }
        }
        return null;
    }

    private int GetRandomInt(int min, int max) {
		System.Random random = new System.Random(GetRandomSeed ());
		return random.Next(min, max+1);
	}

	
	private int GetRandomSeed() {
		byte[] bytes = new byte[4];
		RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider();
		rng.GetBytes(bytes);
		return BitConverter.ToInt32(bytes, 0);
	}
}
