/*
 * Models a team as a list of players or groups, each with a skill value and a player count. Add
 * and Remove keep running totals of both in step with the list, so Average needs no rescan. Clone
 * copies the totals without recounting, and equality and hashing ignore entry order.
 */
using System;
using System.Text;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

namespace PelbeNo.Common.Extensions
{
    /// <summary>
    /// One team entry: a single player or, when PlayerCount exceeds one, a group counted as one
    /// entry.
    /// </summary>
    public class SkillPlayerOrGroup
    {
        public SkillPlayerOrGroup(double value, object tag, int playerCount)
        {
            Value = value;
            Tag = tag;
            PlayerCount = playerCount;
        }

        public object Tag { get; private set; }
        public double Value { get; private set; }
        public int PlayerCount { get; private set; }
        public bool IsGroup { get { return PlayerCount > 1; } }
    }

    public class SkillTeam : IEnumerable<SkillPlayerOrGroup>, ICloneable, IEquatable<SkillTeam>
    {
        private readonly List<SkillPlayerOrGroup> _list = new List<SkillPlayerOrGroup>();

        public double Sum { get; private set; }
        public int PlayerCount { get; private set; }

        /// <summary>
        /// Divides the total of entry values by players, not by entries. A group worth 30 with 2
        /// players plus a single worth 10 gives 40 / 3 ≈ 13.33. An empty team returns 0 instead of
        /// NaN.
        /// </summary>
        public double Average
        {
            get
            {
                if (PlayerCount == 0)
                {
                    return 0;
                }
                return Sum/PlayerCount;
            }
        }

        public SkillPlayerOrGroup this[int index]
        {
            get { return _list[index]; }
            set { _list[index] = value; }
        }

        /// <summary>
        /// A group adds all of its players to PlayerCount at once.
        /// </summary>
        public void Add(SkillPlayerOrGroup element)
        {
            _list.Add(element);
            Sum += element.Value;
            PlayerCount += element.PlayerCount;
        }

        /// <summary>
        /// Only Clone calls this. The new list gets the same entry objects and takes the totals as
        /// given, without recomputing them.
        /// </summary>
        private void AddRangeForClone(List<SkillPlayerOrGroup> list, double sum, int playerCount)
        {
            _list.AddRange(list);
            Sum = sum;
            PlayerCount = playerCount;
        }

        public void Remove(SkillPlayerOrGroup element)
        {
            // List.Remove matches by reference, because SkillPlayerOrGroup does not override
            // Equals, and it drops only the first match.
            _list.Remove(element);
            Sum -= element.Value;
            PlayerCount -= element.PlayerCount;
        }

        public string GetTags()
        {
            var builder = new StringBuilder();
            foreach (var s in _list)
            {
                if (builder.Length > 0)
                {
                    builder.Append(",");
                }
                builder.Append(s.Tag);
            }
            return builder.ToString();
        }

        public string GetValues()
        {
            var builder = new StringBuilder();
            foreach (var s in _list)
            {
                if (builder.Length > 0)
                {
                    builder.Append(",");
                }
                builder.Append(s.Value.ToString());
            }
            return builder.ToString();
        }

        object ICloneable.Clone()
        {
            return Clone();
        }

        /// <summary>
        /// Adding to or removing from the copy leaves this team unchanged, though both teams share
        /// the entry objects.
        /// </summary>
        public SkillTeam Clone()
        {
            var result = new SkillTeam();
            result.AddRangeForClone(_list, Sum, PlayerCount);
            return result;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public IEnumerator<SkillPlayerOrGroup> GetEnumerator()
        {
            return _list.GetEnumerator();
        }

        public bool Equals(SkillTeam other)
        {
            // Ignores order: it needs equal player totals, and each entry of this team must appear
            // in the other, matched by reference.
            return other.PlayerCount == PlayerCount && _list.All(t => other._list.Contains(t));
        }

        public override int GetHashCode()
        {
            if (_list.Count == 0)
            {
                return 0;
            }
            // Summing entry hashes ignores order, in line with Equals.
            return _list.Select(x => x.GetHashCode()).Sum();
        }


    }
}
