/*
 * The world's shared resources, terrain, objects and parties.
 */
using System.Collections.Generic;

public class World
{
    public Treasure Resources;
    public TileMap Tiles;
    public List<WorldObject> Objects = new List<WorldObject>();
    public List<Party> Parties = new List<Party>();
}
