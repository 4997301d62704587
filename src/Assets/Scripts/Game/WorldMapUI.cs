/*
 * Shows a scrollable mini map of the world, built from three generated textures: terrain, objects,
 * and parties that blink on and off. Start turns the main view's tile into a pixel offset,
 * m_viewPos, into the map texture, centred and clamped to the texture. OnGUI crops each texture to
 * that offset and moves it 8 pixels per arrow-button press. A mouse release inside the map
 * converts the pointer back to a tile and recentres the main view. Any mouse release not taken by
 * a scroll button calls OnDone and destroys the dialog.
 */
using UnityEngine;

public class WorldMapUI : UIDialog
{
    public Texture Background;
    public Texture MiniMap;
    public Texture MiniMapObjects;
    public Texture MiniMapParties;

    public float BackgroundWidth = 240.0f;
    public float BackgroundHeight = 240.0f;
    
    public int MiniMapWidth = 160;
    public int MiniMapHeight = 160;

    private Point m_viewPos;
    private ButtonInfo m_scrollUp;
    private ButtonInfo m_scrollDown;
    private ButtonInfo m_scrollLeft;
    private ButtonInfo m_scrollRight;

    void Start()
    {
        MiniMap = WorldUI.CreateMap(Game.World, true);
        MiniMap.filterMode = FilterMode.Point;
        MiniMap.wrapMode = TextureWrapMode.Clamp;

        MiniMapObjects = WorldUI.CreateObjectMap(Game.World);
        MiniMapObjects.filterMode = FilterMode.Point;
        MiniMapObjects.wrapMode = TextureWrapMode.Clamp;
        
        MiniMapParties = WorldUI.CreatePlayerMap(Game.World);
        MiniMapParties.filterMode = FilterMode.Point;
        MiniMapParties.wrapMode = TextureWrapMode.Clamp;
        
        Vector2 tilePos = WorldUI.Instance.WorldToTile(WorldUI.Instance.View);

        // Map pixels are two per tile horizontally, and the row is flipped because texture Y
        // counts up from the bottom. For example, tile (50, 30) on a 128-pixel-high map gives
        // (100, 98), then (20, 18) after subtracting half of the 160x160 window.
        m_viewPos = new Point((int)tilePos.x * 2, MiniMap.height - (int)tilePos.y);
        
        m_viewPos.X -= MiniMapWidth / 2;
        m_viewPos.Y -= MiniMapHeight / 2;        

        // Applying Min before Max means a map smaller than the window ends at 0. With height 128
        // the upper bound is -32, and Max raises it to 0.
        m_viewPos.Y = Mathf.Min(MiniMap.height - MiniMapHeight, m_viewPos.Y);
        m_viewPos.Y = Mathf.Max(0, m_viewPos.Y);
        
        m_viewPos.X = Mathf.Min(MiniMap.width - MiniMapWidth, m_viewPos.X);
        m_viewPos.X = Mathf.Max(0, m_viewPos.X);            

        // A map that fits the window at double size is drawn scaled by 2 in OnGUI, so the offset
        // is pinned to the origin.
        if (MiniMap.width * 2 <= MiniMapWidth &&
            MiniMap.height * 2 <= MiniMapHeight)
        {
            m_viewPos.X = 0;
            m_viewPos.Y = 0;
        }

        Debug.Log("VP " + m_viewPos);

        m_scrollUp = GameUI.CreateButtonInfo("Scroll Up", IconTypes.ScrollUp);
        m_scrollUp.Options |= GameUI.ButtonOptions.FitIcon;

        m_scrollDown = GameUI.CreateButtonInfo("Scroll Down", IconTypes.ScrollDown);
        m_scrollDown.Options |= GameUI.ButtonOptions.FitIcon;

        m_scrollLeft = GameUI.CreateButtonInfo("Scroll Left", IconTypes.ScrollLeft);
        m_scrollLeft.Options |= GameUI.ButtonOptions.FitIcon;

        m_scrollRight = GameUI.CreateButtonInfo("Scroll Right", IconTypes.ScrollRight);
        m_scrollRight.Options |= GameUI.ButtonOptions.FitIcon;
    }

    void OnGUI()
    {
        GameUI.Setup();

        Rect centerRect = GameUI.CenterRect(BackgroundWidth, BackgroundHeight);

        GUI.DrawTexture(centerRect, Background);

        float rectW = Mathf.Min(MiniMap.width, MiniMapWidth);
        float rectH = Mathf.Min(MiniMap.height, MiniMapHeight);

        int scale = 1;
        if (MiniMap.width * 2 <= MiniMapWidth &&
            MiniMap.height * 2 <= MiniMapHeight)
        {
            rectW = MiniMap.width * 2;
            rectH = MiniMap.height * 2;
            scale = 2;
        }

        Rect mapRect = GameUI.CenterRect(rectW, rectH);

        // This is the normalised texture window. X divides by twice the tile width to match two
        // pixels per tile, and width and height are clamped to 1 for maps smaller than the window.
        Rect texRect = new Rect((float)m_viewPos.X / (2 * Game.World.Tiles.Width),
                                (float)m_viewPos.Y / Game.World.Tiles.Height,
                                Mathf.Clamp01((float)MiniMapWidth / (2 * Game.World.Tiles.Width)),
                                Mathf.Clamp01((float)MiniMapHeight / Game.World.Tiles.Height)
        );

        GUI.color = Color.white;
        
        GUI.DrawTextureWithTexCoords(mapRect, MiniMap, texRect);
        GUI.DrawTextureWithTexCoords(mapRect, MiniMapObjects, texRect, true);
        

        Color origColor = GUI.color;
        
        float time = Time.time;
        
        // Draw parties with flashing color.
        
        float sinFactor = Mathf.Sin(2.0f * Mathf.PI * time * 1.5f) >= 0.0f ? 1 : 0;
        // This gives a square wave: sin(2π·1.5t) is non-negative for half of each 2/3-second
        // period, so parties show for about a third of a second and hide for the next third,
        // scaled by the current GUI alpha.
        sinFactor *= origColor.a;
        
        Color partyColor = new Color(origColor.r, origColor.g, origColor.b, sinFactor);

        GUI.color = partyColor;
        
        GUI.DrawTextureWithTexCoords(mapRect, MiniMapParties, texRect, true);
        
        GUI.color = Color.white;
        
        // Check for scrolling:
        bool scrollUp = m_viewPos.Y < (MiniMap.height - MiniMapHeight);
        
        // Each scroll moves 8 pixels and returns, so a press on a scroll button is not also read
        // below as a click that closes the map. Up raises Y because texture Y counts from the
        // bottom.
        if (GameUI.Button(mapRect.x + (mapRect.width - GameUI.ButtonWidth) / 2.0f,
                          mapRect.y - GameUI.ButtonSpacing - GameUI.ButtonHeight,
                          m_scrollUp, scrollUp))
        {
            m_viewPos.Y += 8;
            m_viewPos.Y = Mathf.Min(MiniMap.height - MiniMapHeight, m_viewPos.Y);
            return;
        }
        
        bool scrollDown = (m_viewPos.Y > 0);

        if (GameUI.Button(mapRect.x + (mapRect.width - GameUI.ButtonWidth) / 2.0f,
                          mapRect.yMax + GameUI.ButtonSpacing, 
                          m_scrollDown, scrollDown))
        {
            m_viewPos.Y -= 8;
            m_viewPos.Y = Mathf.Max(0, m_viewPos.Y);
            return;
        }
        
        bool scrollRight = (m_viewPos.X < (MiniMap.width - MiniMapWidth));

        if (GameUI.Button(mapRect.xMax + GameUI.ButtonSpacing,
                          mapRect.y + (mapRect.height - GameUI.ButtonHeight) / 2.0f, 
                          m_scrollRight, scrollRight))
        {
            m_viewPos.X += 8;
            m_viewPos.X = Mathf.Min(MiniMap.width - MiniMapWidth, m_viewPos.X);
            return;
        }

        bool scrollLeft = (m_viewPos.X > 0);
        
        if (GameUI.Button(mapRect.x - GameUI.ButtonSpacing - GameUI.ButtonHeight,
                          mapRect.y + (mapRect.height - GameUI.ButtonHeight) / 2.0f,
                          m_scrollLeft, scrollLeft))
        {
            m_viewPos.X -= 8;
            m_viewPos.X = Mathf.Max(0, m_viewPos.X);
            return;
        }
        
        // The view offset plus the pointer offset into the frame, in texture pixels, is divided by
        // 2 per tile and by the display scale. For example, scale 1, offset 20 and a pointer 60
        // pixels in give (20 + 60) / 2 = 40.
        int worldX = (m_viewPos.X + (int)(GameUI.MousePosition.x - mapRect.x)) / (scale * 2);
        
        // This turns the bottom-based Y offset into a top-based row. With a 320-pixel-high map at
        // scale 1, offset 50 and a pointer 30 pixels down, the row is (160 - 50) + 30 = 140.
        int worldY = Mathf.Max(0, (MiniMap.height * scale) - MiniMapHeight) - m_viewPos.Y;
        worldY += (int)(GameUI.MousePosition.y - mapRect.y);
        worldY /= scale;
        
        Point selectedPoint = new Point(worldX, worldY);

        // A release inside the map recentres the main view on the chosen tile before closing.
        if (mapRect.Contains(GameUI.MousePosition) && GameUI.GetMouseButtonUp(0))
        {
            if (mapRect.Contains(GameUI.MousePosition))
            {
                WorldUI.Instance.SetView(selectedPoint);
            }

            if (OnDone != null)
            {
                OnDone();
            }

            Destroy(this.gameObject);
        }
        else if (GameUI.GetMouseButtonUp(0)) // We clicked outside, so exit.
        {
            if (OnDone != null)
            {
                OnDone();
            }
        
            Destroy(this.gameObject);
        }
    }
}
