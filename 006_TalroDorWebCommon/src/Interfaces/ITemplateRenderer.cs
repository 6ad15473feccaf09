namespace TalroDor.Web.Common.Interfaces {
    /// <summary>
    /// Interface for template renderer.
    /// </summary>
    public interface ITemplateRenderer {
        /// <summary>
        /// Method for indexer [key].
        /// </summary>
        string this[string key] { get; set; }
        
        /// <summary>
        /// Method for rendering template.
        /// </summary>
        string Render(string template);
    }
}
