// Stand-in for the A* Pathfinding Project (Pathfinding, AstarPath): plain; no graph is built, every node is walkable.
using Pathfinding;
using UnityEngine;

/// <summary>
/// The scene's pathfinding object. `active` is the last one created (set on creation, so it is
/// there even while its object is inactive). Scan does nothing; GetNearest gives a walkable node at
/// the asked position.
/// </summary>
public class AstarPath : MonoBehaviour
{
    private static AstarPath _active;

    public AstarData astarData = new AstarData();

    public static AstarPath active
    {
        get { return _active != null ? _active : null; }
    }

    public AstarPath()
    {
        _active = this;
    }

    private void Awake()
    {
        _active = this;
    }

    public void Scan()
    {
    }

    public NNInfo GetNearest(Vector3 position)
    {
        return new NNInfo(new GraphNode());
    }
}

namespace Pathfinding
{
    [System.Serializable]
    public class AstarData
    {
        public GridGraph gridGraph = new GridGraph();
    }

    [System.Serializable]
    public class GridGraph
    {
        public Vector3 center;
    }

    public class GraphNode
    {
        public bool Walkable
        {
            get { return true; }
        }
    }

    /// <summary>The answer of a nearest-node query.</summary>
    public struct NNInfo
    {
        public GraphNode node;

        public NNInfo(GraphNode node)
        {
            this.node = node;
        }
    }
}
