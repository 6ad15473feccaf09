/*
 * Holds an ordered list of SkillPlayerOrGroup entries with a running Sum of their Values and a
 * total PlayerCount, so Average needs no loop. Add and Remove keep both totals in step with the
 * list, and Clone copies the entries and totals into a new team.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PelbeNo.Common.Collections;

public class SkillTeam : IEnumerable<SkillPlayerOrGroup>, ICloneable, IEquatable<SkillTeam>
{
    private readonly List<SkillPlayerOrGroup> _list = new();

    public double Sum { get; private set; }

    public int PlayerCount { get; private set; }
    public double Average
    {
        get
        {
            // PlayerCount 0 gives 0 instead of Sum / 0, which for doubles would be NaN or
            // infinity.
            if (PlayerCount == 0)
            {
                return 0;
            }

            // Example: a group with Value 30 and PlayerCount 3 plus a single with Value 10 and
            // PlayerCount 1 gives 40 / 4 = 10.
            return Sum / PlayerCount;
        }
    }

    public SkillPlayerOrGroup this[int index]
    {
        get => _list[index];
        set => _list[index] = value;
    }

    public void Add(SkillPlayerOrGroup element)
    {
        _list.Add(element);
        Sum += element.Value;
        PlayerCount += element.PlayerCount;
    }

    /// <summary>
    /// Clone's shortcut: the new list shares the same entry objects, and the totals are copied
    /// rather than re-added one by one.
    /// </summary>
    private void AddRangeForClone(List<SkillPlayerOrGroup> list, double sum, int playerCount)
    {
        _list.AddRange(list);
        Sum = sum;
        PlayerCount = playerCount;
    }

    public void Remove(SkillPlayerOrGroup element)
    {
        _list.Remove(element);
        Sum -= element.Value;
        PlayerCount -= element.PlayerCount;
    }

    /// <summary>
    /// Comma-separated Tags in list order.
    /// </summary>
    public string GetTags()
    {
        return string.Join(",", _list.Select(x => x.Tag));
    }

    public string GetValues()
    {
        var sb = new System.Text.StringBuilder();
        foreach (var item in _list)
        {
            if (sb.Length > 0)
            {
                sb.Append(",");
            }
            sb.Append(item.Value.ToString());
        }

        return sb.ToString();
    }

    #region ICloneable Members

    object ICloneable.Clone()
    {
        return Clone();
    }

    public SkillTeam Clone()
    {
        var tempSkillTeam = new SkillTeam();
        tempSkillTeam.AddRangeForClone(_list, Sum, PlayerCount);
        return tempSkillTeam;
    }

    #endregion

    #region IEnumerable<SkillPlayerOrGroup> Members

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    public IEnumerator<SkillPlayerOrGroup> GetEnumerator()
    {
        return _list.GetEnumerator();
    }

    #endregion

    #region IEquatable<SkillTeam> Members

    public bool Equals(SkillTeam other)
    {
        // Order, Sum and duplicates are not compared; Contains matches entries by reference, since
        // SkillPlayerOrGroup does not override Equals.
        if ((other.PlayerCount == PlayerCount) && _list.All(t => other._list.Contains(t)))
        {
            return true;
        }

        return false;
    }

    public override int GetHashCode()
    {
        if (_list.Count == 0)
        {
            return 0;
        }

        // Adding hash codes makes the result independent of entry order, matching the order-free
        // Equals.
        return _list.Select(x => x.GetHashCode()).Sum();
    }

    #endregion
}
