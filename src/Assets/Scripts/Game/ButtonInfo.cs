/// <summary>
/// Button icon kinds, and a button's label, icon and layout options.
/// </summary>
public enum IconTypes
{
    None,
    ScrollUp,
    ScrollDown,
    ScrollLeft,
    ScrollRight
}

public class ButtonInfo
{
    public string Name;
    public IconTypes Icon;
    public GameUI.ButtonOptions Options;
}
