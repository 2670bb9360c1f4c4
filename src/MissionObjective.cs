/// <summary>
/// Pairs an objective type with an integer or a float target; the constructor used decides which
/// counter is set, and the other stays zero.
/// </summary>
public class MissionObjective
{
    public MissionObjective(MissionObjectiveTypes objectiveType, int counterInt)
    {
        ObjectiveType = objectiveType;
        CounterInt = counterInt;
    }

    public MissionObjective(MissionObjectiveTypes objectiveType, float counterFloat)
    {
        ObjectiveType = objectiveType;
        CounterFloat = counterFloat;
    }

    public MissionObjectiveTypes ObjectiveType { get; private set; }

    public int CounterInt { get; private set; }

    public float CounterFloat { get; private set; }
}
