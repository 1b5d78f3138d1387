/*
 * A generic node that also keeps head and tail references, so one instance serves as a circular
 * doubly linked list. Append closes the ring, so tail.Next is head and head.Prev is tail. The
 * walking methods (GetLength, IndexOf, GetTimes) stop when they come back round to head rather
 * than at null. Count caches the length, but the insert and remove methods only ever set it back
 * to -1, so GetLength recounts by walking the ring.
 */
using UnityEngine;

public class DbNode <T>{

    private T data;
    private DbNode<T> prev;
    private DbNode<T> next;
    private DbNode<T> head;
    private DbNode<T> tail;
    /// <summary>
    /// -1 means "unknown"; GetLength returns Count only when it holds another value, and every
    /// assignment shown stores -1.
    /// </summary>
    private int Count = -1;

    //点节构造
    public DbNode(T data)
    {
        this.data = data;
        this.next = null;
        this.prev = null;
    }

    //无参构造
    public DbNode()
    {
        next = null;
        prev = null;
    }
    public T Data
    {
        get
        {
            return this.data;

        }
        set
        {
            this.data = value;
        }
    }
    public DbNode<T> Prev
    {
        get
        {
            return this.prev;

        }
        set
        {
            this.prev = value;
        }

    }
    public DbNode<T> Next
    {
        get
        {
            return this.next;

        }
        set
        {
            this.next = value;
        }

    }
    /// <summary>
    /// 获得头节点
    /// </summary>
    public DbNode<T> Head
    {
        get
        {
            return head;
        }
        set
        {
            this.head = value;
            // Setting Head also points the new head's Prev at the current tail, and the Tail
            // setter points tail.Next at head, so setting Tail and then Head links both ends.
            head.Prev = tail;
        }
    }
    /// <summary>
    /// 获得尾节点
    /// </summary>
    public DbNode<T> Tail
    {
        get
        {
            return this.tail;
        }
        set
        {
            this.tail = value;
            this.tail.Next = this.head;
        }
    }

    /// <summary>
    /// 获得双向列表的长度
    /// </summary>
    public int GetLength()
    {
        if (this.head == null)
        {
            return 0;
        }
        else
        {
            if (Count == -1)
            {
                DbNode<T> t;
                t = this.head;
                int i = 0;
                // The i == 0 test lets the walk leave head; it stops on its return. For A→B→C→A: A
                // (i=0), B (1), C (2), then back at A with i=3, so it returns 3.
                for (; t != head || i == 0; i++,t = t.Next) { }
                return i;
            }
            else
            {
                return Count;
            }
        }
    }
    /// <summary>
    /// 清空当前双向列表
    /// </summary>
    public void Clear()
    {
        // Only the end references are dropped; the nodes keep their links, and the list reads as
        // empty because IsEmpty and GetLength test head.
        head = null;
        tail = null;
    }
    /// <summary>
    /// 判断双向列表是否为空
    /// </summary>
    public bool IsEmpty()
    {
        return head == null;
    }
    /// <summary>
    /// 在双向列表的尾部添加节点
    /// </summary>
    public void Append(T item)
    {
        DbNode<T> dbnode = new DbNode<T>(item);
        DbNode<T> newnode = new DbNode<T>();
        // A lone first node is linked to itself in both directions, which forms a one-node ring.
        if (this.head == null)
        {
            this.head = dbnode;
            this.tail = dbnode;
            this.head.Next = this.tail;
            this.tail.Prev = this.head;
            this.tail = this.head;
        }
        else
        {
            // The new node goes after the old tail, becomes tail, and is linked back to head to
            // close the ring.
            newnode = this.tail;
            newnode.Next = dbnode;
            dbnode.Prev = newnode;
            this.tail = dbnode;
            dbnode.Next = this.head;
            this.head.Prev = dbnode;
        }
        Count = -1;
    }

    /// <summary>
    /// 在双向列表的第i个节点之前添加新节点
    /// </summary>
    public void InsertBefore(T item, int i)
    {
        // An empty list or a negative index leaves the list unchanged.
        if (IsEmpty() || i < 0)
        {
            return;
        }
        // Index 0 makes the new node the head, spliced between the old tail and old head.
        if (i == 0)
        {
            DbNode<T> dbnode = new DbNode<T>(item);
            dbnode.Next = this.head;
            dbnode.Prev = this.tail;
            this.tail.Next = dbnode;
            this.head.Prev = dbnode;
            this.head = dbnode;

            Count = -1;
            return;

        }

        DbNode<T> newnod;
        DbNode<T> temp = new DbNode<T>();
        int j = 0;
        newnod = this.head;
        // In a closed ring Next is never null, so this walks exactly i steps with temp trailing
        // one node behind; indices past the end wrap around. For i=2 in A,B,C, temp=B and
        // newnod=C, and the new node lands between them.
        while (newnod.Next != null && j < i)
        {
            temp = newnod;
            newnod = newnod.Next;
            j++;
        }
        //最后一个作为执行数据
        if (newnod.Next == null)
        {
            DbNode<T> dbnode = new DbNode<T>(item);
            newnod.Next = dbnode;
            dbnode.Prev = newnod;
            dbnode.Next = null;

        }
        else if (j == i)
        {
            DbNode<T> dbnode = new DbNode<T>(item);
            temp.Next = dbnode;
            dbnode.Prev = temp;
            dbnode.Next = newnod;
            newnod.Prev = dbnode;

        }
        Count = -1;


    }

    /// <summary>
    /// 在双向列表的第i个节点之后添加新节点
    /// </summary>
    public void InsertAfter(T item, int i)
    {
        if (IsEmpty())
        {
            return;
        }

        // Index 0 inserts right after head; if head is also tail (one node), the new node becomes
        // the tail.
        if (i == 0)
        {
            DbNode<T> dbnode = new DbNode<T>(item);
            dbnode.Next = this.head.Next;
            this.head.Next.Prev = dbnode;
            this.head.Next = dbnode;
            dbnode.Prev = head;
            if (this.head == this.tail) { this.tail = dbnode; }

            Count = -1;
            return;
        }

        DbNode<T> nod = this.head;
        int j = 0;
        // Walks i steps from head; because the list is a ring, large i wraps round.
        while (nod != null && j < i)
        {
            nod = nod.Next;
            j++;
        }
        if (j == i)
        {
            DbNode<T> dbnode = new DbNode<T>(item);
            dbnode.Next = nod.Next;
            if (nod.Next != null)
            {
                nod.Next.Prev = dbnode;
            }

            nod.Next = dbnode;
            dbnode.Prev = nod;
            // Inserting after the tail moves tail onto the new node; its Next was already copied
            // from the old tail, which is head.
            if (nod == this.tail) { this.tail = dbnode; }
        }
        Count = -1;
    }

    /// <summary>
    /// 删除双向列表中值为v的所有节点
    /// </summary>
    public T Remove(T v)
    {
        if (IsEmpty())
        {
            return default(T);
        }
        DbNode<T> pdel = new DbNode<T>();
        DbNode<T> vdel = new DbNode<T>(v);
        DbNode<T> curDel = this.head;
        // The loop runs for the length measured before any removal, so each original node is
        // visited once. An unlinked node keeps its own Next, which is what lets the loop step on
        // from it.
        for (int k = 0, n = GetLength(); k < n; k++, curDel = curDel.Next)
        {
            if (curDel.Data.Equals(v))
            {

                // Removing the only node empties the list.
                if (curDel == head && curDel == tail)
                {
                    //表头表尾特殊处理
                    head = null;
                    tail = null;
                }
                else
                {
                    pdel = curDel.Prev;
                    curDel.Next.Prev = pdel;
                    pdel.Next = curDel.Next;
                    // When the removed node was an end, head or tail moves past it so the ring
                    // stays anchored.
                    if (curDel == head) { head = curDel.Next; }
                    if (curDel == tail) { tail = pdel; }
                }
            }
            pdel = curDel;
        }
        Count = -1;
        return curDel.Data;
    }
    /// <summary>
    /// 按位置删除节点i
    /// </summary>
    public T RemoveAt(int i)
    {
        if (IsEmpty() || i < 0)
        {
            return default(T);
        }
        DbNode<T> vdel = new DbNode<T>();
        DbNode<T> pdel;
        // Removing index 0 moves head to its successor and relinks tail to the new head.
        if (i == 0)
        {
            pdel = new DbNode<T>();
            pdel = this.tail;
            vdel = this.head;
            this.head = this.head.Next;
            pdel.Next = this.head;
            this.head.Prev = pdel;
            Count = -1;
            return vdel.Data;
        }
        DbNode<T> curDel = this.head;
        int j = 0;
        // Stops at tail or after i steps, with vdel one node behind. For i=1 in A,B,C: vdel=A,
        // curDel=B, and B is removed by linking A to C.
        for (; !curDel.Equals(tail) && j < i; curDel = curDel.Next)
        {
            j++;
            vdel = curDel;
        }

        // Reaching tail removes the tail whether or not j equals i, so any index at or past the
        // last position drops the last node.
        if (curDel.Equals(this.tail))
        {
            vdel = this.head;
            curDel.Prev.Next = vdel;
            vdel.Prev = curDel.Prev;
            this.tail = curDel.Prev;
            Count = -1;
            return curDel.Data;
        }
        if (j == i)
        {
            curDel.Next.Prev = vdel;
            vdel.Next = curDel.Next;
            Count = -1;
            return curDel.Data;
        }
        return default(T);
    }
    /// <summary>
    /// 获取双向列表中第i个节点
    /// </summary>
    public T GetItemAt(int i)
    {
        if (IsEmpty())
        {
            return default(T);
        }
        DbNode<T> newnode = new DbNode<T>();

        newnode = this.head;
        if (i == 0)
        {
            return newnode.Data;
        }

        int j = 0;
        // The walk wraps in the ring, so the length check below is what rejects indices past the
        // end. For length 3 and i=3, the walk lands back on head with j=3, and default(T) is
        // returned.
        while (newnode.Next != null && j < i)
        {
            j++;
            newnode = newnode.Next;
        }

        if (j == i && j < this.GetLength())
        {
            return newnode.Data;
        }
        return default(T);
    }
    /// <summary>
    /// 获取双向列表中值为value的节点的位置
    /// </summary>
    public int IndexOf(T value)
    {
        if (IsEmpty())
        {
            return -1;
        }
        DbNode<T> newnode = new DbNode<T>();

        newnode = this.head;
        int i = 0;
        // Compares each node's Data with value and gives -1 once the next step would come back to
        // head.
        while (!newnode.Data.Equals(value))
        {
            if (newnode.Next != head)
            {
                newnode = newnode.Next;
                i++;
            }
            else
            {
                return -1;
            }
        }

        return i;
    }

    public T GetData()
    {
        if (IsEmpty())
        {
            return default(T);
        }
        DbNode<T> curval = new DbNode<T>();

        curval = head;
        int i = 0;
        DbNode<T> pval = new DbNode<T>();
        //表头表尾特殊处理
        for (; curval.Next != this.tail; curval = curval.Next)
        {
            i++;
            pval = curval;
        }
        if (curval.Next == tail)
        {
            curval = curval.Next;
            tail = curval;
        }
        return default(T);
    }

    /// <summary>
    /// 统计节点值为value的节点数
    /// </summary>
    public int GetTimes(T value)
    {
        if (IsEmpty())
        {
            // An empty list gives -1, not 0.
            return -1;
        }
        DbNode<T> newnode = new DbNode<T>();

        newnode = this.head;
        int i = 0;
        int j = 0;
        // i == 0 lets the loop leave head; it counts matches over exactly one lap of the ring.
        while (i == 0 || newnode != head)
        {
            if (newnode.Data.Equals(value))
            {
                j++;
            }
            newnode = newnode.Next;
            i++;

        }

        return j;
    }

}
