namespace EpPathFinding.cs
{
    /**
    * @namespace PathFinding.core
    * @description Indicate what type heuristic function to use
    */
    public delegate float HeuristicDelegate(int iDx, int iDy);
}
