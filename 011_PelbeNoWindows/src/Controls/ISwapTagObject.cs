namespace PelbeNo.Windows.Controls
{
    /// <summary>
    /// What a SwapTag carries: the object decides which others it can swap with, and whether a
    /// swap keeps it selected for another.
    /// </summary>
    public interface ISwapTagObject
    {
        bool CanSwap(ISwapTagObject swapWith);

        bool ShouldContinueSwapping(ISwapTagObject lastSwapWith);
    }
}
