/*
 * Static state shared by the scripts; FameLv is Fame integer-divided by 100, so 250 fame is level
 * 2.
 */
using System.Collections.Generic;

public static class Game
{
    public static World World;
    public static Difficulty Difficulty;
    public static List<Item> Inventory = new List<Item>();
    public static int Karma;
    public static int Fame;

    public static int FameLv
    {
        get { return Fame / 100; }
    }

    public static void AddFame(int fame)
    {
        Fame += fame;
    }
}
