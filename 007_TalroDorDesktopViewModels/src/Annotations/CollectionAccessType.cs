using System;

namespace TalroDor.Desktop.ViewModels.Annotations
{
    /// <summary>
    ///   Specify the requirements on how to use the collection-typed argument
    /// </summary>
    [Flags]
    public enum CollectionAccessType
    {
        /// <summary>
        ///   Specifies that nothing is directly accessed in the collection and doesn't affect its content. Collection content (including the count of a collection) would be changed e.g. by calling a plugin method on it, and this behavior depends on the plugin implementation.
        /// </summary>
        None = 0x00000000,

        /// <summary>
        ///   Specifies that the content of a collection is directly used by a plugin when its methods are called with the attributed argument as its parameter. Methods that read the collection count (Length/Count) are included here.
        /// </summary>
        Read = 0x00000001,

        /// <summary>
        ///   Specifies that the existing content of the collection can be modified.
        /// </summary>
        ModifyExistingContent,

        /// <summary>
        ///   Specifies that the existing content of the collection can be modified and new data can be added to it.
        /// </summary>
        UpdatedContent = ModifyExistingContent | 0x00000004,
    }
}
