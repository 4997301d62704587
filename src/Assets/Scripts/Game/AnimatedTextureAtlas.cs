/*
 * Holds one texture, pixel rectangles within it, and named animations by key.
 */
using System.Collections.Generic;
using UnityEngine;

public class AnimatedTextureAtlas
{
    public class Entry
    {
        public Rect Rect;
    }

    public Texture Texture;
    public Entry[] Entries;
    public Dictionary<string, TextureAnimationEntry> Animations;
}
