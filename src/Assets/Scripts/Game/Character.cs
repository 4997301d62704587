/// <summary>
/// A party member; adds nothing to Creature.
/// </summary>
public class Character : Creature
{
}
