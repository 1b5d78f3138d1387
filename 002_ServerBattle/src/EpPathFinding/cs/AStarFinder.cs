using System;
using UnityEngine;
using System.Collections.Generic;

using C5;

namespace EpPathFinding.cs
{
    public static class AStarFinder
    {
        /// <summary>
        /// Writes g, h, f, parent and the open/closed flags into the grid's own nodes, so the grid
        /// needs Reset between searches. h is computed only while heuristicCurNodeToEndLen is null,
        /// so Reset must clear it too. When start equals end the path returns at once. An
        /// unreachable end yields an empty list.
        /// </summary>
        public static List<GridPos> FindPath(AStarParam iParam)
        {
            object syncObj = new object();
            IntervalHeap<Node> openList = new IntervalHeap<Node>();
            Node startNode = iParam.StartNode;
            Node endNode = iParam.EndNode;
            HeuristicDelegate heuristicFunc = iParam.HeuristicFunc;
            BaseGrid searchGrid = iParam.SearchGrid;
            DiagonalMovement diagonalMovement = iParam.DiagonalMovement;

            float weight = iParam.Weight;

            // set the `g` and `f` value of the start node to be 0
            startNode.startToCurNodeLen = 0;
            startNode.heuristicStartToEndLen = 0;

            // push the start node into the open list
            openList.Add(startNode);
            startNode.isOpened = true;

            // while the open list is not empty
            while (openList.Count != 0)
            {
                // pop the position of node which has the minimum `f` value.
                Node node = openList.DeleteMin();
                node.isClosed = true;

                // if reached the end position, construct the path and return it
                if (node == endNode)
                    return Node.Backtrace(endNode);

                //// get neigbours of the current node
                List<Node> neighbors = searchGrid.GetNeighbors(node, diagonalMovement);
                foreach (Node neighbor in neighbors)
                {
                    if (neighbor.isClosed) continue;

                    int x = neighbor.x;
                    int y = neighbor.y;

                    // get the distance between current node and the neighbor
                    // and calculate the next g score
                    float ng = node.startToCurNodeLen + (((x - node.x != 0) && (y - node.y != 0)) ? (float)Math.Sqrt(2.0) : (float)1);

                    // check if the neighbor has not been inspected yet, or
                    // can be reached with smaller cost from the current node
                    if (!neighbor.isOpened || ng < neighbor.startToCurNodeLen)
                    {
                        // ng adds 1 for a straight step and √2 ≈ 1.414 for a diagonal, so three
                        // diagonal steps cost about 4.243.
                        neighbor.startToCurNodeLen = ng;
                        // Weight scales h; above 1 the search favours speed over the shortest
                        // path.
                        if (neighbor.heuristicCurNodeToEndLen == null)
                            neighbor.heuristicCurNodeToEndLen = weight * heuristicFunc(Math.Abs(x - endNode.x), Math.Abs(y - endNode.y));
                        neighbor.heuristicStartToEndLen = neighbor.startToCurNodeLen + neighbor.heuristicCurNodeToEndLen.Value;
                        neighbor.parent = node;

                        if (!neighbor.isOpened)
                        {
                            lock (syncObj)
                            {
                                openList.Add(ref neighbor.openListHandle, neighbor);
                            }
                            neighbor.isOpened = true;
                        }
                        else
                        {
                            openList.Replace(neighbor.openListHandle, neighbor);
                        }
                    }
                }
            } // end while not open list empty

            // fail to find the path
            return new List<GridPos>();
        }
    }
}
