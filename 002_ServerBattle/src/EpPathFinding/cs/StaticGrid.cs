/*
 * Keeps a fixed grid of Node objects in a jagged array indexed [x][y], built once from a walkable
 * matrix or as all walkable. Every lookup goes through IsInside, so cells out of range read as
 * null or not walkable, and writes to them are refused. Reset clears each node's search state
 * between searches, and Clone copies only walkability into new nodes.
 */
namespace EpPathFinding.cs
{
    /// <summary>
    /// A fixed-size grid of nodes built from a walkable matrix ([x][y]); cells outside the grid
    /// are not walkable.
    /// </summary>
    public class StaticGrid : BaseGrid
    {
        private Node[][] m_nodes;

        public override int width { get; protected set; }

        public override int height { get; protected set; }

        /// <summary>
        /// With no matrix every cell is walkable. A given matrix is read as iMatrix[x][y] and must
        /// be at least iWidth by iHeight. For example, a 3 by 2 grid gets a rect from (0,0) to
        /// (2,1).
        /// </summary>
        public StaticGrid(int iWidth, int iHeight, bool[][] iMatrix = null)
        {
            width = iWidth;
            height = iHeight;
            m_gridRect.minX = 0;
            m_gridRect.minY = 0;
            m_gridRect.maxX = iWidth - 1;
            m_gridRect.maxY = iHeight - 1;
            m_nodes = new Node[iWidth][];
            for (int x = 0; x < iWidth; x++)
            {
                m_nodes[x] = new Node[iHeight];
                for (int y = 0; y < iHeight; y++)
                    m_nodes[x][y] = new Node(x, y, iMatrix == null || iMatrix[x][y]);
            }
        }

        /// <summary>
        /// Builds fresh nodes that carry only b's walkable flags, so the copy shares no Node
        /// objects or search state with b.
        /// </summary>
        public StaticGrid(StaticGrid b)
            : base(b)
        {
            m_nodes = new Node[b.width][];
            for (int x = 0; x < b.width; x++)
            {
                m_nodes[x] = new Node[b.height];
                for (int y = 0; y < b.height; y++)
                    m_nodes[x][y] = new Node(x, y, b.m_nodes[x][y].walkable);
            }
        }

        private bool IsInside(int iX, int iY)
        {
            return iX >= 0 && iX < width && iY >= 0 && iY < height;
        }

        public override Node GetNodeAt(int iX, int iY)
        {
            return IsInside(iX, iY) ? m_nodes[iX][iY] : null;
        }

        public override bool IsWalkableAt(int iX, int iY)
        {
            return IsInside(iX, iY) && m_nodes[iX][iY].walkable;
        }

        /// <summary>
        /// A cell outside the grid returns false and changes nothing.
        /// </summary>
        public override bool SetWalkableAt(int iX, int iY, bool iWalkable)
        {
            if (!IsInside(iX, iY))
                return false;
            m_nodes[iX][iY].walkable = iWalkable;
            return true;
        }

        public override Node GetNodeAt(GridPos iPos)
        {
            return GetNodeAt(iPos.x, iPos.y);
        }

        public override bool IsWalkableAt(GridPos iPos)
        {
            return IsWalkableAt(iPos.x, iPos.y);
        }

        public override bool SetWalkableAt(GridPos iPos, bool iWalkable)
        {
            return SetWalkableAt(iPos.x, iPos.y, iWalkable);
        }

        /// <summary>
        /// Node.Reset is called with no argument, so walkability stays and only the search state is
        /// cleared.
        /// </summary>
        public override void Reset()
        {
            for (int x = 0; x < width; x++)
                for (int y = 0; y < height; y++)
                    m_nodes[x][y].Reset();
        }

        public override BaseGrid Clone()
        {
            return new StaticGrid(this);
        }
    }
}
