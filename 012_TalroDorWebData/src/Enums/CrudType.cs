namespace TalroDor.Web.Data.Enums
{
    /// <summary>
    /// Type of crud operation that has taken place.
    /// </summary>
    public enum CrudType
    {
        /// <summary>
        /// Add is 0, so this is also the default value of an uninitialized CrudType.
        /// </summary>
        Add = 0,

        Update = 1,

        Delete = 2,
    }
}
