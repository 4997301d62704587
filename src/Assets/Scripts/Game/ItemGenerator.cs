/*
 * Names an item of a random kind after level times magic, truncated: level 2 and magic 1.5 give,
 * say, "Ring +3".
 */
using System;

public static class ItemGenerator
{
    private static readonly string[] m_kinds = { "Sword", "Shield", "Ring", "Amulet" };
    private static readonly Random m_random = new Random();

    public static Item GenerateRandomItem(int level, float magic)
    {
        string kind = m_kinds[m_random.Next(m_kinds.Length)];
        return new Item { Name = kind + " +" + (int)(level * magic) };
    }
}
