using System;
using System.Collections.Generic;
using C5;

namespace EpPathFinding.cs
{
    /// <summary>
    /// One cell of a grid with the search state that AStarFinder writes into it: g
    /// (startToCurNodeLen), h (heuristicCurNodeToEndLen), f (heuristicStartToEndLen), parent and
    /// the open/closed flags. Nodes order by f for the open list.
    /// </summary>
    public class Node : IComparable<Node>
    {
        public int x;
        public int y;
        public bool walkable;
        public float heuristicStartToEndLen;
        public float startToCurNodeLen;
        public float? heuristicCurNodeToEndLen;
        public bool isOpened;
        public bool isClosed;
        public Node parent;
        public IPriorityQueueHandle<Node> openListHandle;

        public Node(int iX, int iY, bool? iWalkable = null)
        {
            x = iX;
            y = iY;
            walkable = iWalkable ?? false;
        }

        public void Reset(bool? iWalkable = null)
        {
            if (iWalkable.HasValue)
                walkable = iWalkable.Value;
            heuristicStartToEndLen = 0;
            startToCurNodeLen = 0;
            heuristicCurNodeToEndLen = null;
            isOpened = false;
            isClosed = false;
            parent = null;
            openListHandle = null;
        }

        public int CompareTo(Node iObj)
        {
            float result = heuristicStartToEndLen - iObj.heuristicStartToEndLen;
            if (result > 0.0f)
                return 1;
            if (result == 0.0f)
                return 0;
            return -1;
        }

        /// <summary>
        /// The path from the start to iNode, following the parents back and reversing.
        /// </summary>
        public static List<GridPos> Backtrace(Node iNode)
        {
            List<GridPos> path = new List<GridPos>();
            path.Add(new GridPos(iNode.x, iNode.y));
            while (iNode.parent != null)
            {
                iNode = iNode.parent;
                path.Add(new GridPos(iNode.x, iNode.y));
            }
            path.Reverse();
            return path;
        }
    }
}
