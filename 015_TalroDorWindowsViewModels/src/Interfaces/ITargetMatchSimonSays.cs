/*
 * A target match result that adds the sequences completed, held as a double.
 */
namespace TalroDor.Windows.ViewModels.Interfaces
{
    public interface ITargetMatchSimonSays : ITargetMatch
    {
        double SequencesCompleted { get; }
    }
}
