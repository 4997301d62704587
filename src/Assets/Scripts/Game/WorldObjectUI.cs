/*
 * Shows a world object's name, description and, optionally, its animated icon, with either
 * caller-drawn options or a strip of buttons below. However the player finishes, OnChoice receives
 * the result, the object's OnEndInteraction runs, and the dialog destroys its GameObject.
 */
using System;
using UnityEngine;

public class WorldObjectUI : UIDialog 
{
    public Action<string> OnChoice;
    public Func<Rect, bool> OnCustomOptions;
    
    public bool ShowIcon = true;
    
    public AnimatedTextureAtlas WorldObjectTexture;
    public WorldObject WorldObject;

    public Rect TitleRect;
    public Rect TextRect;
    public Rect IconRect;
    public Rect ButtonRect;

    public ButtonInfo[] Buttons
    {
        get;
        set;
    }

    private void ShowOptions()
    {
        if (OnCustomOptions != null)
        {
            // The custom drawer lays out its own controls in ButtonRect and returns true once the
            // interaction is finished. That result is reported as the choice "Ok".
            if (OnCustomOptions(ButtonRect))
            {
                if (OnChoice != null)
                {
                    OnChoice("Ok");
                }
                
                Destroy(this.gameObject);
                
                if (this.WorldObject.OnEndInteraction != null)
                {
                    this.WorldObject.OnEndInteraction();
                }
            }
        }
        else
        {
            if (Buttons == null)
            {
                // With no buttons configured, a single OK button is used and kept for later
                // frames.
                Buttons = new ButtonInfo[] { GameUI.OkButton };
            }

            GameUIEx.ButtonStrip(ButtonRect, Buttons, 
                (btn) =>
                {
                    if (OnChoice != null)
                    {
                        OnChoice(btn.Name);
                    }

                    if (this.WorldObject.OnEndInteraction != null)
                    {
                        this.WorldObject.OnEndInteraction();
                    }

                    Destroy(this.gameObject);
            });
        }
    }
              

    void OnGUI()
    {   
        GameUI.Setup();
        
        GUI.Box(TitleRect, string.Empty);
        
        GameUI.CenteredLabel(TitleRect.x + TitleRect.width * 0.5f, TitleRect.y + TitleRect.height * 0.5f, 
                             WorldObject.Name);

        GUI.TextArea(TextRect, WorldObject.Description);
        
        if (ShowIcon)
        {
            TextureAnimationEntry objAnimation = WorldObjectTexture.Animations[WorldObject.Type.IconAnimations[WorldObject.Icon]];

            // Adding the object's map coordinates offsets each object's animation phase, and
            // FrameRate is used as seconds per frame. For example, position (3, 4), time 2.5 and
            // FrameRate 0.5 give (3 + 4 + 5) % 4 = 0 for four frames.
            int frame = (WorldObject.Position.X + WorldObject.Position.Y + Mathf.FloorToInt(Time.time / objAnimation.FrameRate)) % objAnimation.NumFrames;

            Rect frameRect = WorldObjectTexture.Entries[objAnimation.Frames[frame]].Rect;
            
            float scale = 2.0f;
            // The icon is drawn at double size, centred horizontally on IconRect.x with its bottom
            // edge at IconRect.y.
            GameUI.DrawTextureScale(WorldObjectTexture, objAnimation.Frames[frame], 
                                    IconRect.x - scale * frameRect.width / 2.0f, 
                                    IconRect.y - scale * frameRect.height,
                                    scale);
        }
        
        ShowOptions();
    }
}
