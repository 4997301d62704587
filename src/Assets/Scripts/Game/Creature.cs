/*
 * Holds a name and skills; a skill counts as teachable only while that same Skill instance is
 * absent.
 */
using System.Collections.Generic;

public class Creature
{
    public string Name;
    public List<Skill> Skills = new List<Skill>();

    public bool CanTeachSkill(Skill skill)
    {
        return !Skills.Contains(skill);
    }

    public void TeachSkill(Skill skill, bool silent)
    {
        Skills.Add(skill);
    }
}
