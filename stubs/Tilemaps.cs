// Stand-in for the game engine's tilemaps (UnityEngine.Tilemaps): cells that hold tiles, and tiles
// that are blank placeholder art with a name.
using System.Collections.Generic;

namespace UnityEngine.Tilemaps
{
    public class TileBase : Object { }

    public class Tilemap : Behaviour
    {
        readonly Dictionary<Vector3Int, TileBase> tiles = new Dictionary<Vector3Int, TileBase>();

        public IReadOnlyDictionary<Vector3Int, TileBase> cells => tiles;

        public void SetTile(Vector3Int position, TileBase tile)
        {
            if (tile == null) tiles.Remove(position);
            else tiles[position] = tile;
        }

        public TileBase GetTile(Vector3Int position) => tiles.TryGetValue(position, out TileBase tile) ? tile : null;
    }
}
