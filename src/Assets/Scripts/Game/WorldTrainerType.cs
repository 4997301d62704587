/*
 * A trainer's spoken line and the skills offered with their costs.
 */
using System.Collections.Generic;

public class WorldTrainerType
{
    public string InteractiveDescription;
    public List<TrainerSkill> Skills;
}
