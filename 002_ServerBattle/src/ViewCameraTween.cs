/*
 * Moves this object along x between a row of snap points, itemWidth apart, which are rebuilt each
 * time the component is enabled. MoveLeft, MoveRight and MoveToIdx start a position tween to a
 * point. A coroutine then waits for the tween to end, turns the reached position back into an
 * index and reports it through onFinish. Input on the sibling Camera_Eff UICamera is off for the
 * length of each tween and back on afterwards.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ViewCameraTween : MonoBehaviour {

    public int itemWidth;
    public int itemCnt;
    private int itemHalfWidth;

    private Vector3 lastLocPos;
    private int curIdx;

    public delegate void OnFinish(int curIdx);
    public OnFinish onFinish;

    private List<Vector3> pointList = new List<Vector3>();
   
    private SpringPosition sp;

    private bool isLeft;
    private bool isRight;

    private bool stop;

    private Vector3 lastPoint;
    private Vector3 lastInputPos;

    public void MoveToIdx(int idx)
    {
        idx = Mathf.Clamp(idx, 0, pointList.Count - 1);
        TweenSmooth(this.pointList[idx], 0);
    }

    public void MoveLeft()
    {
        stop = true;
        // Raising the index targets the point with the next larger x; the index is clamped at the
        // ends instead of wrapping.
        curIdx++;
        curIdx = Mathf.Clamp(curIdx, 0, pointList.Count - 1);

        TweenSmooth(pointList[curIdx]);
    }

    public void MoveRight()
    {
        stop = true;
        curIdx--;
        curIdx = Mathf.Clamp(curIdx, 0, pointList.Count - 1);
        
        TweenSmooth(pointList[curIdx]);
    }

    public void EnableEvent(bool isEnable)
    {        
        this.transform.parent.Find("Camera_Eff").GetComponent<UICamera>().useMouse = isEnable;
        this.transform.parent.Find("Camera_Eff").GetComponent<UICamera>().useTouch = isEnable;
    }

    void Awake()
    {


    }

	void OnEnable()
	{
		// For any itemCnt of 2 or more, the loop yields itemCnt minus one points, running from
		// -left to right.
		pointList.Clear();
		
		int left = 0, right = 0;
		// Even counts shift every point by half an item width. For itemCnt 6 and itemWidth 200 the
		// x values are -300,-100,100,300,500. For itemCnt 5 they are -200,0,200,400, with no shift.
		if (itemCnt % 2 == 0) {
			itemHalfWidth = Mathf.FloorToInt (itemWidth * 0.5f);
			left = itemCnt / 2 - 2;
			right = left + 2;
		} else {
			itemHalfWidth = 0;
			left = itemCnt / 2 - 1;
			right = left + 1;
		}
		for (int i = -left; i <= right; i++) {			
			Vector3 po = new Vector3 (i * itemWidth - itemHalfWidth, this.transform.localPosition.y, this.transform.localPosition.z);
			pointList.Add (po);
		}

		lastPoint = pointList[0];

	}

    void Update()
    {

    }


    void Tween(Vector3 pos)
    {
        EnableEvent(false);
        Object.DestroyImmediate(sp);
        // Any previous spring is destroyed first so only one drives the position; its finish
        // callback reports the reached index.
        sp = SpringPosition.Begin(this.gameObject, pos, 35f);
        sp.onFinished = TweenFinish;
    }

    void TweenFinish()
    {
        lastPoint = this.transform.localPosition;
        curIdx = GetIndex(lastPoint);
        curIdx = Mathf.Clamp(curIdx, 0, pointList.Count - 1);
        stop = false;

        EnableEvent(true);

        if (onFinish != null)
        {
            onFinish(curIdx);
        }

    }

    void TweenSmooth(Vector3 pos, float delaytime = 0.5f)
    {
        EnableEvent(false);
        // The same value is both the tween time and the coroutine's first wait; MoveToIdx passes
        // 0, so that coroutine only polls.
        TweenPosition.Begin(this.gameObject, delaytime, pos);
        StartCoroutine(TweenSmoothFinish(delaytime));   
    }

    IEnumerator TweenSmoothFinish(float delaytime)
    {
        // Waits until the tween has finished so the position read is its end point.
        yield return new WaitForSeconds(delaytime);
        TweenPosition tp = GetComponent<TweenPosition>();
        // The polling covers a tween that outlasts the wait.
        while (tp != null && tp.enabled)
        {
            yield return null;
        }
        lastPoint = this.transform.localPosition;
        // An end position more than 0.01 from every point makes GetIndex return -1, which the
        // clamp turns into index 0.
        curIdx = GetIndex(lastPoint);
        curIdx = Mathf.Clamp(curIdx, 0, pointList.Count - 1);
        stop = false;

        EnableEvent(true);
        Object.DestroyImmediate(GetComponent<TweenPosition>());
        Object.DestroyImmediate(GetComponent<SpringPanel>());

        if (onFinish != null)
        {
            onFinish(curIdx);
        }
    }

    int GetIndex(Vector3 pos)
    {
        for (int i = 0; i < pointList.Count; i++)
        {
            Vector3 p = pointList[i];
            if (Vector3.Distance(p, pos) < 0.01)
            {
                return i;
            }
        }
        return -1;
    }

    Vector3 GetNearstPoint(float dot)
    {
        Vector3 goalPoint = Vector3.zero;
        float minDis = float.MaxValue;

        List<Vector3> dirList = new List<Vector3>();
        // A positive dot keeps only points with larger x, otherwise only those with smaller x; the
        // nearest of these is returned, or Vector3.zero when none lie that way.
        if (dot > 0)
        {
            foreach (Vector3 v in pointList)
            {
                if (v.x > this.transform.localPosition.x)
                {
                    dirList.Add(v);
                }
            }
        }
        else
        {
            foreach (Vector3 v in pointList)
            {
                if (v.x < this.transform.localPosition.x)
                {
                    dirList.Add(v);
                }
            }
        }

        foreach (Vector3 p in dirList)
        {
            float tempDis = (p - this.transform.localPosition).magnitude;
            if (tempDis < minDis)
            {
                minDis = tempDis;
                goalPoint = p;
            }
        }

        return goalPoint;

    }

}
