/*
 * Shared child storage and transitions for trie nodes: children are keyed by character, and Next
 * moves to a child or, failing that, to whatever the subclass's GetFailure returns.
 */
using System.Collections.Generic;
using PelbeNo.Common.Interfaces;

namespace PelbeNo.Common.Helpers
{
    public abstract class BaseCharacterNode
    {
        protected Dictionary<char, ICharacterNode> CharacterNodes;

        protected BaseCharacterNode()
        {
            CharacterNodes = new Dictionary<char, ICharacterNode>();
        }

        public bool Contains(char character)
        {
            return CharacterNodes.ContainsKey(character);
        }

        public void Clear()
        {
            CharacterNodes.Clear();
        }

        public void Add(ICharacterNode characterNode)
        {
            // Dictionary.Add throws if a child with the same character already exists, so callers
            // check Contains first.
            CharacterNodes.Add(characterNode.Character, characterNode);
        }

        public ICharacterNode Next(char character)
        {
            ICharacterNode result;
            if (!CharacterNodes.TryGetValue(character, out result))
            {
                result = GetFailure(character);
            }
            return result;
        }

        protected abstract ICharacterNode GetFailure(char character);
    }
}
