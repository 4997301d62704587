/*
 * Draws the party's active members in a row of 64x13 boxes from (8, 216), 68 units apart. In
 * Target mode they become buttons, disabled where CanPlayerSelect refuses, followed by Cancel, and
 * clicks reach the owner only through the callbacks. The HUD never changes Mode itself.
 */
using System;
using UnityEngine;

public enum PlayerHudMode
{
    Disable,
    Target
}

public class PlayerHud : MonoBehaviour
{
    public Party Party;
    public PlayerHudMode Mode;

    public Action<Creature> OnPlayerSelected;
    public Func<Creature, bool> CanPlayerSelect;
    public Action OnSelectionCancel;

    void OnGUI()
    {
        GameUI.Setup();

        Rect rect = new Rect(8, 216, GameUI.ButtonWidth, GameUI.ButtonHeight);

        foreach (Character c in Party.ActiveMembers)
        {
            if (Mode != PlayerHudMode.Target)
            {
                GUI.Box(rect, c.Name);
            }
            else
            {
                GUI.enabled = CanPlayerSelect == null || CanPlayerSelect(c);

                if (GUI.Button(rect, c.Name) && OnPlayerSelected != null)
                {
                    OnPlayerSelected(c);
                }

                GUI.enabled = true;
            }

            // With two members: 8 to 72, 76 to 140, then Cancel from 144.
            rect.x += GameUI.ButtonWidth + GameUI.ButtonSpacing;
        }

        if (Mode == PlayerHudMode.Target && GUI.Button(rect, "Cancel") && OnSelectionCancel != null)
        {
            OnSelectionCancel();
        }
    }
}
