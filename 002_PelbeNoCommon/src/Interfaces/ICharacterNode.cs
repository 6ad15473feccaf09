/*
 * Describes a tree node holding one character, with children reached by Add, Contains and Next, a
 * read-only parent, a settable fail link and a match flag.
 */
namespace PelbeNo.Common.Interfaces
{
    public interface ICharacterNode
    {
        char Character { get; }
        ICharacterNode FailCharacterNode { get; set; }
        bool IsMatch { get; set; }
        ICharacterNode ParentCharacterNode { get; }
        string Term { get; }

        void Add(ICharacterNode characterNode);
        bool Contains(char character);
        void IterateNodes(ICharacterNodeIterator characterNodeIterator);
        ICharacterNode Next(char character);
    }
}
