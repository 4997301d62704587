/*
 * List, button strip and treasure text widgets built on GameUI. DrawList keeps no state: the
 * caller owns the first visible row, passed by ref and moved by the scroll buttons, and the
 * selected index, which it learns of only through onSelect, so a new selection shows from the next
 * frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class GameUIEx
{
    public enum ListOptions
    {
        Default
    }

    /// <summary>
    /// FitIcon makes the scroll buttons 13x13 squares.
    /// </summary>
    private static readonly ButtonInfo m_scrollUp = new ButtonInfo { Name = "Scroll Up", Icon = IconTypes.ScrollUp, Options = GameUI.ButtonOptions.FitIcon };
    private static readonly ButtonInfo m_scrollDown = new ButtonInfo { Name = "Scroll Down", Icon = IconTypes.ScrollDown, Options = GameUI.ButtonOptions.FitIcon };

    // A header button per column, then the rows from firstItem that fit in the rect. A click on a row
    // selects it; a click on the row already selected activates it.
    public static void DrawList<T>(ListOptions options, Rect rect, HeaderColumn[] columns,
                                   Func<HeaderColumn, T, string> formatter, Action<T, Rect> drawItem,
                                   List<T> items, ref int firstItem, int selectedItem,
                                   Action<HeaderColumn> onHeader, Action<int> onSelect,
                                   Func<T, bool> canSelect, Action<T> onActivate)
    {
        float x = rect.x;

        foreach (HeaderColumn column in columns)
        {
            if (GUI.Button(new Rect(x, rect.y, column.Width, GameUI.ButtonHeight), column.Name) && onHeader != null)
            {
                onHeader(column);
            }

            x += column.Width;
        }

        // Rows below the header: a height of 120 gives 9 - 1 = 8; under 26 none are drawn.
        int rows = (int)(rect.height / GameUI.ButtonHeight) - 1;

        // Scroll buttons sit 4 units right of the rect only when items overflow; Up is disabled at
        // the top, Down once the last item shows.
        if (items.Count > rows)
        {
            float scrollX = rect.xMax + GameUI.ButtonSpacing;

            if (GameUI.Button(scrollX, rect.y, m_scrollUp, firstItem > 0))
            {
                firstItem--;
            }

            if (GameUI.Button(scrollX, rect.yMax - GameUI.ButtonHeight, m_scrollDown, firstItem + rows < items.Count))
            {
                firstItem++;
            }
        }

        // firstItem must not be negative; one at or past the end draws no rows.
        for (int i = firstItem; i < items.Count && i < firstItem + rows; i++)
        {
            T item = items[i];
            string text = i == selectedItem ? "> " : string.Empty;

            foreach (HeaderColumn column in columns)
            {
                text += formatter(column, item) + "  ";
            }

            GUI.enabled = canSelect == null || canSelect(item);

            // Row i sits i - firstItem + 1 heights below the top: with rect y 64, the first shown
            // row spans 77 to 90.
            Rect rowRect = new Rect(rect.x, rect.y + (i - firstItem + 1) * GameUI.ButtonHeight, rect.width, GameUI.ButtonHeight);

            if (GUI.Button(rowRect, text.TrimEnd()))
            {
                // A click on another row only reports its index; the caller must store it for a
                // second click to activate.
                if (i == selectedItem)
                {
                    if (onActivate != null)
                    {
                        onActivate(item);
                    }
                }
                else if (onSelect != null)
                {
                    onSelect(i);
                }
            }

            GUI.enabled = true;
        }
    }

    /// <summary>
    /// Only the rect's position is used: buttons go 68 apart, so from x 8 they start at 8, 76 and
    /// 144.
    /// </summary>
    public static void ButtonStrip(Rect rect, ButtonInfo[] buttons, Action<ButtonInfo> onClick)
    {
        float x = rect.x;

        foreach (ButtonInfo button in buttons)
        {
            if (GameUI.Button(x, rect.y, button) && onClick != null)
            {
                onClick(button);
            }

            x += GameUI.ButtonWidth + GameUI.ButtonSpacing;
        }
    }

    /// <summary>
    /// One line per nonzero amount, then one per item: 30 gold and 1 crystal give "30 Gold\n1
    /// Crystals\n", and nothing at all an empty string.
    /// </summary>
    public static string GetTreasureDescription(Treasure treasure, List<Item> items, int indent)
    {
        string text = string.Empty;

        if (treasure.Gold != 0)
        {
            text += treasure.Gold + " Gold\n";
        }

        if (treasure.Crystal != 0)
        {
            text += treasure.Crystal + " Crystals\n";
        }

        if (items != null)
        {
            foreach (Item item in items)
            {
                text += item.Name + "\n";
            }
        }

        return text;
    }
}
