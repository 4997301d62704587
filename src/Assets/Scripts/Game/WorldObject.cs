/*
 * A placed world object with icon index, tile position and end callback.
 */
using System;

public class WorldObject
{
    public string Name;
    public string Description;
    public WorldObjectType Type;
    public int Icon;
    public Point Position;
    public Action OnEndInteraction;
}
