/*
 * Bundles the inputs of one A* search. The constructor resolves the start and end positions to the
 * grid's nodes once and turns the heuristic mode into a function of dx and dy. Weight and
 * DiagonalMovement stay settable after construction.
 */
using System;

namespace EpPathFinding.cs
{
    /// <summary>
    /// What one AStarFinder.FindPath call searches: the grid, its start and end nodes, the
    /// heuristic, the diagonal rule and the weight of h.
    /// </summary>
    public class AStarParam
    {
        public BaseGrid SearchGrid { get; private set; }
        public Node StartNode { get; private set; }
        public Node EndNode { get; private set; }
        public HeuristicDelegate HeuristicFunc { get; private set; }
        public DiagonalMovement DiagonalMovement { get; set; }
        public float Weight { get; set; }

        public AStarParam(BaseGrid iGrid, GridPos iStartPos, GridPos iEndPos, float iWeight = 1.0f, DiagonalMovement iDiagonalMovement = DiagonalMovement.Always, HeuristicMode iMode = HeuristicMode.EUCLIDEAN)
        {
            SearchGrid = iGrid;
            // GetNodeAt is called once here, so later searches use these node objects.
            StartNode = iGrid.GetNodeAt(iStartPos);
            EndNode = iGrid.GetNodeAt(iEndPos);
            Weight = iWeight;
            DiagonalMovement = iDiagonalMovement;
            SetHeuristic(iMode);
        }

        public void SetHeuristic(HeuristicMode iMode)
        {
            switch (iMode)
            {
                case HeuristicMode.MANHATTAN:
                    // With dx 3 and dy 4, Manhattan gives 7, Chebyshev gives 4 and Euclidean gives
                    // 5.
                    HeuristicFunc = (dx, dy) => dx + dy;
                    break;
                case HeuristicMode.CHEBYSHEV:
                    HeuristicFunc = (dx, dy) => Math.Max(dx, dy);
                    break;
                // EUCLIDEAN and any other unlisted mode both take this branch.
                default:
                    HeuristicFunc = (dx, dy) => (float)Math.Sqrt(dx * dx + dy * dy);
                    break;
            }
        }
    }
}
