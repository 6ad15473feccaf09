/*
 * Lets a left-button release on the template's MainBorder cancel a pending swap:
 * SwapTag.StopSwapping publishes an empty selection, which clears each subscribed tag's selection.
 */
using System.Windows.Controls;
using System.Windows.Input;

namespace PelbeNo.Windows.Controls
{
    public class SwapTagContainer : StyledContentControl<SwapTagContainer>
    {
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            GetTemplateChild<Border>("MainBorder").MouseLeftButtonUp += BorderMouseLeftButtonUp;
        }

        private void BorderMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            SwapTag.StopSwapping(this);
        }
    }
}
