/*
 * Keeps a static registry of floor tiles keyed by grid cell and searches it for routes walkable by
 * one colour. A cell is walkable only when its tile's CurrentLayer is All or that colour. GetPath
 * repeatedly picks the most promising queued SearchNode and expands it through SearchPath.
 * ChangeLayer and ResetLayer only record a new CurrentLayer, which Update then applies to the
 * Unity layer.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TileControl : MonoBehaviour
{
    /// <summary>
    /// Cells without an entry count as impassable in the search.
    /// </summary>
    public static Dictionary<int, TileControl> tiles = new Dictionary<int, TileControl>();
    public static List<int> tileIds = new List<int>();

    public Layers BaseLayer = Layers.Red;
    public Layers CurrentLayer;

    private float layerChangePending = 0;

    public int x;
    public int y;

    public void Start()
    {
        layerChangePending = 0;
        // Positions are divided by 3 and truncated, so x = 7.5 gives column 2. Dictionary.Add
        // throws if two tiles share a cell.
        x = (int)(transform.position.x / 3);
        y = (int)(transform.position.z / 3);


        tiles.Add(GetTileId(x, y), this);
        tileIds.Add(GetTileId(x, y));
    }

    public static int GetTileId(int x, int y)
    {
        // The 1000 offset keeps small negative coordinates positive: cell (2, 3) becomes 1002 +
        // 1003 * 100000 = 100301002. Ids stay distinct while x + 1000 is below 100000.
        x += 1000;
        y += 1000;
        return x + y * 100000;
    }

    public static void ClearTiles()
    {
        foreach (int i in tileIds)
        {
            tiles[i] = null;
        }
        tiles.Clear();
        tileIds.Clear();
    }

    public static List<PathNode> GetPath(int fx, int fy, int tx, int ty, Layers layerType)
    {
        List<SearchNode> nodes = new List<SearchNode>();
        // Holds each cell ever queued in this call, so no cell is queued twice.
        HashSet<int> searchedIds = new HashSet<int>();
        List<PathNode> found = null;
        bool hasMore = false;

        // If the start cell has no tile or is another colour, this node starts tested and the
        // search returns null.
        nodes.Add(new SearchNode(null, 0, fx, fy, tx, ty, layerType));
        searchedIds.Add(GetTileId(fx, fy));

        int maxIterations = 0;

        do
        {
            SearchNode currentNode = null;

            // Chooses the untested node with the least steps plus straight-line distance to the
            // target. On ties, the earlier-queued node wins.
            foreach (SearchNode node in nodes)
            {
                if (!node.tested)
                {
                    if (currentNode == null || node.cost + node.distance < currentNode.cost + currentNode.distance)
                    {
                        currentNode = node;
                    }
                }
            }

            if (currentNode != null)
            {
                found = SearchPath(searchedIds, nodes, currentNode, tx, ty, layerType);
                // The search goes on while any untested node remains queued.
                hasMore = true;
            }
            else
            {
                hasMore = false;
            }
            // Caps the search: the pass on which the counter reaches 100 returns null.
            if (maxIterations++ == 100)
            {
                return null;
            }
        }
        while (found == null && hasMore == true);

        return found;
    }

    private static List<PathNode> SearchPath(HashSet<int> searchedIds, List<SearchNode> nodes, SearchNode current, int dx, int dy, Layers layerType)
    {
        int x = current.pathNode.x;
        int y = current.pathNode.y;
        List<PathNode> found = null;
        current.tested = true;

        int id = GetTileId(x, y);
        TileControl tile = tiles[id];
        if (tile.CurrentLayer != Layers.All && tile.CurrentLayer != layerType)
        {
            return null;
        }

        if (x == dx && y == dy)
        {
            found = new List<PathNode>();

            // Walking parents back and inserting each at the front gives the route from start to
            // destination, both ends included.
            while (current != null)
            {
                found.Insert(0, current.pathNode);
                current = current.parent;
            }
            return found;
        }

        // Off-grid or wrong-colour neighbours are still queued, but they start tested, so they are
        // never expanded.
        if (!searchedIds.Contains(GetTileId(x + 1, y)))
        {
            nodes.Add(new SearchNode(current, current.cost + 1, x + 1, y, dx, dy, layerType));
            searchedIds.Add(GetTileId(x + 1, y));
        }

        if (!searchedIds.Contains(GetTileId(x - 1, y)))
        {
            nodes.Add(new SearchNode(current, current.cost + 1, x - 1, y, dx, dy, layerType));
            searchedIds.Add(GetTileId(x - 1, y));
        }

        if (!searchedIds.Contains(GetTileId(x, y + 1)))
        {
            nodes.Add(new SearchNode(current, current.cost + 1, x, y + 1, dx, dy, layerType));
            searchedIds.Add(GetTileId(x, y + 1));
        }

        if (!searchedIds.Contains(GetTileId(x, y - 1)))
        {
            nodes.Add(new SearchNode(current, current.cost + 1, x, y - 1, dx, dy, layerType));
            searchedIds.Add(GetTileId(x, y - 1));
        }
        return null;
    }

    /// <summary>
    /// This matches the id from Start only when local and world positions coincide.
    /// </summary>
    public static int GetTileId(GameObject go)
    {
        Vector3 p = go.transform.localPosition;
        return GetTileId((int)(p.x / 3), (int)(p.z / 3));
    }
    public static int GetTileId(TileControl tileControl)
    {
        Vector3 p = tileControl.gameObject.transform.localPosition;
        return GetTileId((int)(p.x / 3), (int)(p.z / 3));
    }

    public enum Layers { Red, Green, Blue, All }

    public void Update()
    {
        // ChangeLayer and ResetLayer set layerChangePending to 1, and the layer change is applied on
        // the next Update.
        if (layerChangePending != 0)
        {
            // Each enum name must also exist as a Unity layer name.
            int newLayer = LayerMask.NameToLayer(CurrentLayer.ToString());
            if (newLayer != gameObject.layer)
            {
                gameObject.layer = newLayer;

                for (int i = 0; i < transform.childCount; i++)
                {
                    transform.GetChild(i).gameObject.layer = newLayer;
                }
            }
            layerChangePending = 0;
        }
    }

    public void ChangeLayer(Layers layer)
    {
        // A request equal to an already pending change is skipped. Otherwise it is recorded, even
        // if unchanged, and Update then finds nothing to set.
        if (layerChangePending == 0 || layer != CurrentLayer)
        {
            layerChangePending = 1;
            CurrentLayer = layer;
        }
    }
    public void ResetLayer()
    {
        if (layerChangePending == 0 || BaseLayer != CurrentLayer)
        {
            layerChangePending = 1;
            CurrentLayer = BaseLayer;
        }
    }

    public class SearchNode
    {
        public SearchNode parent;
        /// <summary>
        /// Steps from the start; distance from (0, 0) to (3, 4) is 5.
        /// </summary>
        public int cost = 0;
        public float distance = 0;
        public PathNode pathNode;
        /// <summary>
        /// True unless the constructor finds a walkable tile, so missing or wrong-colour cells are
        /// never picked.
        /// </summary>
        public bool tested = true;

        public SearchNode(SearchNode parent, int cost, int x, int y, int dx, int dy, Layers layer)
        {
            this.parent = parent;
            this.cost = cost;
            distance = Mathf.Sqrt((((x - dx) * (x - dx)) + ((y - dy) * (y - dy))));
            this.pathNode = new PathNode(x, y);

            if (TileControl.tiles.ContainsKey(GetTileId(x, y)))
            {
                if (TileControl.tiles[GetTileId(x, y)].CurrentLayer == Layers.All || TileControl.tiles[GetTileId(x, y)].CurrentLayer == layer)
                {
                    tested = false;
                }
            }
        }
    }

    public class PathNode
    {
        public int x;
        public int y;

        public PathNode(int x, int y)
        {
            this.x = x;
            this.y = y;
        }
    }
}
