/*
 * The trie root has no character and no term, acts as its own parent and fail node, and refuses
 * writes to FailCharacterNode and IsMatch with a TargetException.
 */
using System.Reflection;
using PelbeNo.Common.Interfaces;

namespace PelbeNo.Common.Helpers
{
    public class RootCharacterNode : BaseCharacterNode, ICharacterNode
    {
        public ICharacterNode FailCharacterNode
        {
            get { return this; }
            set { throw new TargetException("Attempted to write to FailCharacterNode on RootCharacterNode"); }
        }

        public char Character { get { return '\0'; } }
        public bool IsMatch
        {
            get { return false; }
            set { throw new TargetException("Attempted to write to IsMatch on RootCharacterNode"); }
        }

        public string Term { get { return string.Empty; } }
        public ICharacterNode ParentCharacterNode { get { return this; } }

        /// <summary>
        /// Visits only the children, so the root never appears in ListAllCharacterNodes and is
        /// never given a fail link.
        /// </summary>
        public void IterateNodes(ICharacterNodeIterator characterNodeIterator)
        {
            foreach (var characterNode in CharacterNodes.Values)
            {
                characterNode.IterateNodes(characterNodeIterator);
            }
        }

        public ICharacterNode[] ListAllCharacterNodes()
        {
            var listCharacterNodeIterator = new ListCharacterNodeIterator();

            IterateNodes(listCharacterNodeIterator);

            return listCharacterNodeIterator.GetNodes();
        }

        /// <summary>
        /// Ending the fail chain here means a character with no matching child at the root leaves
        /// the cursor on the root.
        /// </summary>
        protected override ICharacterNode GetFailure(char character)
        {
            return this;
        }
    }
}
