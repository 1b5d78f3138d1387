/*
 * Declares an abstract grid of nodes that concrete grids fill in with walkability lookup, node
 * access, reset and cloning, and supplies GetNeighbors, which the A* search calls to expand each
 * node it pops. GetNeighbors first tests the four straight neighbors through IsWalkableAt and
 * records which were walkable. It then uses those flags with the DiagonalMovement rule to decide
 * which of the four diagonal cells may be tested. Neighbors are returned as the grid's own Node
 * objects from GetNodeAt, so the search state the finder writes lives in those shared nodes.
 */
using System.Collections.Generic;

namespace EpPathFinding.cs
{
    public abstract class BaseGrid
    {
        /// <summary>
        /// Created empty by the default constructor, copied from the source grid by the copy
        /// constructor, and exposed read-only through gridRect.
        /// </summary>
        protected GridRect m_gridRect;

        public abstract int width { get; protected set; }

        public abstract int height { get; protected set; }

        public BaseGrid()
        {
            m_gridRect = new GridRect();
        }

        /// <summary>
        /// Assigns width and height through the abstract property setters, so a subclass's setter
        /// runs before that subclass's own constructor body has run.
        /// </summary>
        public BaseGrid(BaseGrid b)
        {
            m_gridRect = new GridRect(b.m_gridRect);
            width = b.width;
            height = b.height;
        }

        public GridRect gridRect
        {
            get
            {
                return m_gridRect;
            }
        }
        /// <summary>
        /// The int and GridPos overloads must agree, because GetNeighbors tests walkability with a
        /// GridPos and then fetches the node with that same GridPos.
        /// </summary>
        public abstract Node GetNodeAt(int iX, int iY);

        public abstract bool IsWalkableAt(int iX, int iY);

        public abstract bool SetWalkableAt(int iX, int iY, bool iWalkable);

        public abstract Node GetNodeAt(GridPos iPos);

        public abstract bool IsWalkableAt(GridPos iPos);

        public abstract bool SetWalkableAt(GridPos iPos, bool iWalkable);

        // Reset the states of nodes in grids
        public abstract void Reset();
        public abstract BaseGrid Clone();

        /// <summary>
        /// Get the neighbors of the given node.
        ///
        ///  offsets      diagonalOffsets:
        ///  +---+---+---+    +---+---+---+
        ///  |   | 0 |   |    | 0 |   | 1 |
        ///  +---+---+---+    +---+---+---+
        ///  | 3 |   | 1 |    |   |   |   |
        ///  +---+---+---+    +---+---+---+
        ///  |   | 2 |   |    | 3 |   | 2 |
        ///  +---+---+---+    +---+---+---+
        /// 
        /// With DiagonalMovement.IfAtLeastOneWalkable, if offsets[i] is valid, then
        /// diagonalOffsets[i] and
        /// diagonalOffsets[(i + 1) % 4] is valid.
        /// </summary>
        /// <returns>Neighbors</returns>
        /// <param name="iNode">Node</param>
        /// <param name="diagonalMovement">
        /// Which diagonal adjacent nodes to search for
        /// </param>
        public List<Node> GetNeighbors(Node iNode, DiagonalMovement diagonalMovement)
        {
            int x = iNode.x;
            int y = iNode.y;
            List<Node> neighbors = new List<Node>();

            // sN records whether straight neighbor N (0 up, 1 right, 2 down, 3 left) is walkable;
            // dN records whether diagonal N (0 up-left, 1 up-right, 2 down-right, 3 down-left) may
            // be tried.
            bool s0 = false, d0 = false,
            s1 = false, d1 = false,
            s2 = false, d2 = false,
            s3 = false, d3 = false;

            // Set updates this one gridPos before each test, so the following GetNodeAt(gridPos)
            // fetches the cell that was just tested.
            GridPos gridPos = new GridPos();

            // ↑, →, ↓, ←
            if (IsWalkableAt(gridPos.Set(x, y - 1)))
            {
                neighbors.Add(GetNodeAt(gridPos));
                s0 = true;
            }
            if (IsWalkableAt(gridPos.Set(x + 1, y)))
            {
                neighbors.Add(GetNodeAt(gridPos));
                s1 = true;
            }
            if (IsWalkableAt(gridPos.Set(x, y + 1)))
            {
                neighbors.Add(GetNodeAt(gridPos));
                s2 = true;
            }
            if (IsWalkableAt(gridPos.Set(x - 1, y)))
            {
                neighbors.Add(GetNodeAt(gridPos));
                s3 = true;
            }

            // diagonal
            switch (diagonalMovement)
            {
                // All four diagonals go on to the walkability test, even when both straight cells
                // beside a diagonal are blocked.
                case DiagonalMovement.Always:
                    d0 = true;
                    d1 = true;
                    d2 = true;
                    d3 = true;
                    break;
                case DiagonalMovement.Never:
                    break;
                case DiagonalMovement.IfAtLeastOneWalkable:
                    // A diagonal is allowed when either straight cell beside it is walkable; with
                    // only up (s0) open, d0 and d1 are true, so up-left and up-right are tried and
                    // the lower two are not.
                    d0 = s3 || s0;
                    d1 = s0 || s1;
                    d2 = s1 || s2;
                    d3 = s2 || s3;
                    break;
                case DiagonalMovement.OnlyWhenNoObstacles:
                    // Both straight cells beside a diagonal must be walkable, so no move cuts a
                    // blocked corner; with up open but left blocked, up-left is skipped.
                    d0 = s3 && s0;
                    d1 = s0 && s1;
                    d2 = s1 && s2;
                    d3 = s2 && s3;
                    break;
            }

            // ↖, ↗, ↘, ↙
            if (d0 && IsWalkableAt(gridPos.Set(x - 1, y - 1)))
            {
                // Diagonals are appended after the straight neighbors, and the diagonal cell
                // itself still has to be walkable.
                neighbors.Add(GetNodeAt(gridPos));
            }
            if (d1 && IsWalkableAt(gridPos.Set(x + 1, y - 1)))
            {
                neighbors.Add(GetNodeAt(gridPos));
            }
            if (d2 && IsWalkableAt(gridPos.Set(x + 1, y + 1)))
            {
                neighbors.Add(GetNodeAt(gridPos));
            }
            if (d3 && IsWalkableAt(gridPos.Set(x - 1, y + 1)))
            {
                neighbors.Add(GetNodeAt(gridPos));
            }

            // A new list is built on each call; it is empty when nothing qualifies, and the A*
            // loop then simply moves on to the next open node.
            return neighbors;
        }
    }
}
