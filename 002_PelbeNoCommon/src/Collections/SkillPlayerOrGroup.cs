/*
 * Read-only entry for SkillTeam: a skill Value, an opaque Tag, the PlayerCount it stands for and
 * whether it is a group.
 */
namespace PelbeNo.Common.Collections;

public class SkillPlayerOrGroup
{
    public SkillPlayerOrGroup(double value, object tag, int playerCount, bool isGroup)
    {
        Value = value;
        Tag = tag;
        PlayerCount = playerCount;
        IsGroup = isGroup;
    }

    public object Tag { get; }
    public double Value { get; }
    public int PlayerCount { get; }
    public bool IsGroup { get; }
}
