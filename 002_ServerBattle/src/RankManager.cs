/*
 * Builds a two-level category tree from the "Rank" data table: rows with childIndex 0 define top
 * categories, and all other rows become children of the category named in their parent column. The
 * tree is built lazily on the first RankDic read, or again whenever InitRankNode is called, which
 * replaces the whole dictionary. Rows may come in any order: a child seen before its top row
 * creates a placeholder top, and the later top row takes over that placeholder's children through
 * AddTop.
 */
using System;
using System.Collections.Generic;

using DataProperty;

public class RankTop
{
    public string Name;
	public string CNName;
    public string GridName;
    public int Index;
    public Dictionary<string, RankNode> Children = new Dictionary<string, RankNode>();
}

public class RankNode
{
    public string Name;
	public string CNName;
    public RankTop Parent;
    public string GridName;
    public int Index;
}

public class RankManager
{
    private static RankManager mInst = null;
    private Dictionary<string, RankTop> mRankDic = null;
    public Dictionary<string, RankTop> RankDic
    {
        get
        {
            if (mRankDic == null)
            {
                InitRankNode();
            }
            return mRankDic;
        }
    }

    public static RankManager Inst
    {
        get
        {
            if (mInst == null)
            {
                mInst = new RankManager();
            }
            return mInst;
        }
    }

    public void InitRankNode()
    {
        mRankDic = new Dictionary<string, RankTop>();

        DataList rankList = DataListManager.inst.GetDataList("Rank");
        foreach (var item in rankList.AllData.Values)
        {
            if (item.GetInt("childIndex") == 0)
            {
                RankTop top = new RankTop();
                top.Name = item.GetString("parent");
				top.CNName = item.GetString("parentName");
                top.Index = item.GetInt("parentIndex");
                top.GridName = item.GetString("grid");
                AddTop(top);
            }
            else
            {
                RankNode node = new RankNode();
                string parent = item.GetString("parent");
                // Children are keyed by the row's own name; a repeated name under the same parent
                // makes Dictionary.Add throw.
                node.Name = item.Name;
				node.CNName = item.GetString("childName");
                node.Index = item.GetInt("childIndex");
                node.GridName = item.GetString("grid");
                if (mRankDic.ContainsKey(parent))
                {
                    mRankDic[parent].Children.Add(node.Name,node);
                }
                else
                {
                    RankTop top = new RankTop();
                    top.Name = parent;
					top.CNName = item.GetString("parentName");
                    top.Index = item.GetInt("parentIndex");
                    top.Children.Add(node.Name, node);
                    // Placeholder values; if a top row for this parent comes later, AddTop
                    // replaces this object with that row's grid and index.
                    top.GridName = string.Empty;
                    AddTop(top);
                }
            }
        }
    }

    private void AddTop(RankTop top)
    {
        // A second category with the same name replaces the stored one and takes over its entries.
        if (mRankDic.ContainsKey(top.Name))
        {
            foreach (var child in mRankDic[top.Name].Children)
            {
                // Uses index assignment, so a child the new top already has is overwritten instead
                // of throwing.
                top.Children[child.Key] = child.Value;
            }
            mRankDic[top.Name] = top;
        }
        else
        {
            mRankDic.Add(top.Name, top);
        }
    }
}
