/*
 * Collects character nodes through Add; ICharacterNode.IterateNodes takes one as its visitor.
 */
namespace PelbeNo.Common.Interfaces
{
    public interface ICharacterNodeIterator
    {
        void Add(ICharacterNode characterNode);
    }
}
