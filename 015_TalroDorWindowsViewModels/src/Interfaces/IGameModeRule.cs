/*
 * Holds a rule's text, its sort index and its own nested rules, so rules form a tree.
 */
using System.Collections.Generic;

namespace TalroDor.Windows.ViewModels.Interfaces
{
    public interface IGameModeRule
    {
        string Rule { get; }
        int OrderIndex { get; }
        IEnumerable<IGameModeRule> Rules { get; }
    }
}
