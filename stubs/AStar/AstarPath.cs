// Stand-in for A* Pathfinding Project (the global AstarPath and namespace Pathfinding), written from this game's calls:
// AstarPath.active and AstarPath.UpdateGraphs(Bounds), which the AI director calls to refresh the grid over the level
// before the actors start. The game reads no graph, path or node, so there is nothing to rebuild: each update is
// recorded as a GraphUpdateObject (in order) for the host and tests to read.
using System.Collections.Generic;
using Pathfinding;
using UnityEngine;

public class AstarPath : MonoBehaviour
{
    public static AstarPath active;

    public List<GraphUpdateObject> graphUpdates = new List<GraphUpdateObject>();

    static AstarPath()
    {
        StandIn.Engine.Resetting += () => active = null;
    }

    void Awake()
    {
        active = this;
    }

    void OnDestroy()
    {
        if (active == this) active = null;
    }

    public void UpdateGraphs(Bounds bounds) => graphUpdates.Add(new GraphUpdateObject(bounds));
}

namespace Pathfinding
{
    public class GraphUpdateObject
    {
        public Bounds bounds;

        public GraphUpdateObject() { }
        public GraphUpdateObject(Bounds b) { bounds = b; }
    }
}
