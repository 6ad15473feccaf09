/*
 * Carries the card identifier string from a magnetic stripe read; it is set once, at construction.
 */
namespace TalroDor.Windows.ViewModels.EventArguments
{
    public class MagneticStripeCardReadEventArgs
    {
        public MagneticStripeCardReadEventArgs(string cardId)
        {
            CardId = cardId;
        }

        public string CardId { get; private set; }
    }
}
