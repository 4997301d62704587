/*
 * A party's active members and its tile position in the world.
 */
using System.Collections.Generic;

public class Party
{
    public List<Character> ActiveMembers = new List<Character>();
    public Point Position;
}
