/*
 * A non-root trie node that holds its character, parent, fail node and match flag, rebuilds its
 * full term by walking up its parents, and hands missed transitions to its fail node.
 */
using System.Text;
using PelbeNo.Common.Interfaces;

namespace PelbeNo.Common.Helpers
{
    public class CharacterNode : BaseCharacterNode, ICharacterNode
    {
        private static readonly object SyncRoot = new object();

        public CharacterNode(ICharacterNode failCharacterNode, char character, ICharacterNode parentCharacterNode)
        {
            FailCharacterNode = failCharacterNode;
            Character = character;
            ParentCharacterNode = parentCharacterNode;
        }

        public ICharacterNode FailCharacterNode { get; set; }
        public char Character { get; private set; }
        public bool IsMatch { get; set; }

        public ICharacterNode ParentCharacterNode { get; private set; }

        public string Term
        {
            get
            {
                // The lock is static, so Term calls on every node are serialized with one another.
                lock (SyncRoot)
                {
                    var buffer = new StringBuilder();
                    RecursiveGetTerm(this, buffer);
                    return buffer.ToString();
                }
            }
        }

        /// <summary>
        /// Climbing from the t of "cat" inserts t, then a, then c at the front of the buffer,
        /// giving "cat"; reaching the root ends the walk.
        /// </summary>
        private static void RecursiveGetTerm(ICharacterNode characterNode, StringBuilder buffer)
        {
            if (characterNode is RootCharacterNode) return;
            buffer.Insert(0, characterNode.Character);
            RecursiveGetTerm(characterNode.ParentCharacterNode, buffer);
        }

        public void IterateNodes(ICharacterNodeIterator characterNodeIterator)
        {
            characterNodeIterator.Add(this);

            foreach (var characterNode in CharacterNodes.Values)
            {
                characterNode.IterateNodes(characterNodeIterator);
            }
        }

        /// <summary>
        /// Recurses through fail nodes until one has the child or the root ends the chain.
        /// </summary>
        protected override ICharacterNode GetFailure(char character)
        {
            return FailCharacterNode.Next(character);
        }
    }
}
