/*
 * Holds the view position and renders the world into map textures. The last WorldUI to wake
 * becomes Instance, which other code reaches statically. The three public map builders differ only
 * in the color chosen per tile, by terrain, object or party, and share the private builder.
 */
using System;
using UnityEngine;

// The world view: its position in world units, TileSize to a tile.
public class WorldUI : MonoBehaviour
{
    public static WorldUI Instance;

    public Vector2 View;
    public float TileSize = 16.0f;

    private static readonly Color[] m_tileColors =
    {
        new Color(0.3f, 0.7f, 0.2f),
        new Color(0.1f, 0.4f, 0.1f),
        new Color(0.2f, 0.3f, 0.9f),
        new Color(0.5f, 0.5f, 0.5f)
    };

    void Awake()
    {
        Instance = this;
    }

    public Vector2 WorldToTile(Vector2 position)
    {
        // Flooring sends negatives down a tile: x -1 gives -1, not 0.
        return new Vector2(Mathf.FloorToInt(position.x / TileSize), Mathf.FloorToInt(position.y / TileSize));
    }

    public void SetView(Point tile)
    {
        View = new Vector2(tile.X * TileSize, tile.Y * TileSize);
    }

    public static Texture2D CreateMap(World world, bool minimap)
    {
        // The tile type indexes the four colors in enum order.
        return CreateMap(world, (tile) => m_tileColors[(int)world.Tiles.Types[tile.X, tile.Y]]);
    }

    public static Texture2D CreateObjectMap(World world)
    {
        // Point is a struct, so Equals compares X and Y.
        return CreateMap(world, (tile) => world.Objects.Exists((o) => o.Position.Equals(tile)) ? Color.yellow : Color.clear);
    }

    public static Texture2D CreatePlayerMap(World world)
    {
        return CreateMap(world, (tile) => world.Parties.Exists((p) => p.Position.Equals(tile)) ? Color.red : Color.clear);
    }

    // A tile is two pixels side by side; tile row y is texture row height - 1 - y.
    private static Texture2D CreateMap(World world, Func<Point, Color> tileColor)
    {
        // 96x192 tiles make a 192x192 texture; tile (44, 103) fills pixels 88 and 89 of row 88.
        Texture2D texture = new Texture2D(2 * world.Tiles.Width, world.Tiles.Height);

        for (int y = 0; y < world.Tiles.Height; y++)
        {
            for (int x = 0; x < world.Tiles.Width; x++)
            {
                Color color = tileColor(new Point(x, y));
                texture.SetPixel(2 * x, texture.height - 1 - y, color);
                texture.SetPixel(2 * x + 1, texture.height - 1 - y, color);
            }
        }

        texture.Apply();
        return texture;
    }
}
