/*
 * Collects trie nodes in the order IterateNodes visits them and hands them back as an array copy,
 * so later additions do not change an array already returned.
 */
using System.Collections.Generic;
using PelbeNo.Common.Interfaces;

namespace PelbeNo.Common.Helpers
{
    public class ListCharacterNodeIterator : ICharacterNodeIterator
    {
        private readonly List<ICharacterNode> _characterNodes;
        
        public ListCharacterNodeIterator()
        {
            _characterNodes = new List<ICharacterNode>();
        }

        public void Add(ICharacterNode characterNode)
        {
            _characterNodes.Add(characterNode);
        }

        public ICharacterNode[] GetNodes()
        {
            return _characterNodes.ToArray();
        }
    }
}
