/// <summary>
/// A skill, compared by reference since Equals is not overridden.
/// </summary>
public class Skill
{
    public string Name;
}
