using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using PelbeNo.Common;
using Container = PelbeNo.Common.Container;
using PelbeNo.Windows.EventArguments;

namespace PelbeNo.Windows.Controls
{
    /// <summary>
    /// Selection control whose tags pair up across instances: the first click publishes this tag as
    /// selected, and a later click on another active tag in the same group runs Command with both
    /// tags' SwapTagObjects.
    /// </summary>
    public class SwapTag : StyledControl<SwapTag>
    {
        public static readonly DependencyProperty SwapTagGroupingIdProperty =
            Factory.CreateProperty(c => c.SwapTagGroupingId);

        public static readonly DependencyProperty CommandProperty = Factory.CreateProperty(c => c.Command);
        public static readonly DependencyProperty SwapTagObjectProperty = Factory.CreateProperty(c => c.SwapTagObject);
        public static readonly DependencyProperty IsActiveProperty = Factory.CreateProperty(c => c.IsActive);
        public static readonly DependencyProperty IsSelectedProperty = Factory.CreateProperty(c => c.IsSelected);

        /// <summary>
        /// One hub is shared by every SwapTag, so a selection published by one instance reaches all
        /// of them.
        /// </summary>
        static SwapTag()
        {
            EventHub = Container.GetObject<IEventHub>();
        }

        public SwapTag()
        {
            if (EventHub != null)
            {
                // Each instance listens for selection broadcasts so it can update its own
                // SelectedSwapTag, IsActive and IsSelected.
                EventHub.Subscribe<SwapTagSelectedEventArgs>(SwapTagSelectedEvent);
            }

            // Set the default value for the swap tag id to a global key
            SwapTagGroupingId = "DEFAULT";

            // Handle keyboard selection
            KeyDown += OnKeyDown;
        }

        protected static IEventHub EventHub { get; set; }

        // The currently selected swap tag for swapping
        internal SwapTag SelectedSwapTag { get; set; }

        /// <summary>
        ///     Used to group swap tags into swappable groups.  E.g. Set a swap tag group on multiple list box items to allow to
        ///     swapping within a list box.
        /// </summary>
        public string SwapTagGroupingId
        {
            get => (string)GetValue(SwapTagGroupingIdProperty);
            set => SetValue(SwapTagGroupingIdProperty, value);
        }

        /// <summary>
        ///     Swap command to execute when two swap tags have been selected
        /// </summary>
        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        public ISwapTagObject SwapTagObject
        {
            get => (ISwapTagObject)GetValue(SwapTagObjectProperty);
            set => SetValue(SwapTagObjectProperty, value);
        }

        public bool IsActive
        {
            get => (bool)GetValue(IsActiveProperty);
            set => SetValue(IsActiveProperty, value);
        }

        public bool IsSelected
        {
            get => (bool)GetValue(IsSelectedProperty);
            set => SetValue(IsSelectedProperty, value);
        }


        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            GetTemplateChild<Border>("MainBorder", false).MouseLeftButtonUp += BorderMouseLeftButtonUp;
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Return && e.Key != Key.Space)
            {
                return;
            }

            OnClick();
            e.Handled = true;
        }

        private void BorderMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            OnClick();
            e.Handled = true;
        }

        /// <summary>
        /// Shared by mouse and keyboard. With no selection, this tag becomes the origin. Clicking
        /// another active tag swaps. Clicking the same tag, or a tag that is not active, clears the
        /// selection.
        /// </summary>
        private void OnClick()
        {
            // Check if the command can be executed
            if (Command.CanExecute(this) == false)
            {
                // If the command refuses this tag, nothing is published and the current selection
                // is left unchanged.
                return;
            }

            // Check if this is the first swap tag selected
            if (SelectedSwapTag == null)
            {
                // First selection, broadcast as the selected swap tag
                EventHub.Publish(new SwapTagSelectedEventArgs(this, this));
            }
            else if (SelectedSwapTag.Equals(this) == false && IsActive)
            {
                // Execute the command allowing any listeners to handle the movement of the origination swap to the
                // new destination
                Command.Execute(new SwapTagParameters(SelectedSwapTag.SwapTagObject, SwapTagObject));

                // Check if the origination swap tag is set to stop swapping after a single swap
                if (SelectedSwapTag.SwapTagObject == null ||
                    SelectedSwapTag.SwapTagObject.ShouldContinueSwapping(SwapTagObject) == false)
                {
                    // Stop swapping
                    StopSwapping(this);
                }
                else
                {
                    // Destination swap is next to be swapped
                    IsActive = SelectedSwapTag.SwapTagObject.CanSwap(SwapTagObject);
                }
            }
            else
            {
                // Non performing swap because two of the same swap tag were selected, or the swap tag is not
                // valid to be moved, so clear the selected swap tag
                StopSwapping(this);
            }
        }

        /// <summary>
        /// A null SwapTag means "clear" and is applied to every instance whatever its group. A
        /// non-null tag only affects instances whose SwapTagGroupingId matches, so other groups
        /// keep their own selection.
        /// </summary>
        private void SwapTagSelectedEvent(SwapTagSelectedEventArgs args)
        {
            // Active if swap tag groups are equal and can be swapped
            if (args.SwapTag == null || SwapTagGroupingId == args.SwapTag.SwapTagGroupingId)
            {
                SelectedSwapTag = args.SwapTag;
                // A tag is active only when the selected origin says it can swap with this tag's
                // object, so tags outside that rule ignore the second click.
                IsActive = SelectedSwapTag != null && SelectedSwapTag.SwapTagObject.CanSwap(SwapTagObject);
                // Only the instance that was published as selected shows as selected. Every other
                // receiver gets false.
                IsSelected = Equals(SelectedSwapTag);
            }
        }

        /// <summary>
        /// Publishes a null selection, which every subscribed SwapTag accepts, so this ends
        /// swapping in all groups at once.
        /// </summary>
        public static void StopSwapping(object sender)
        {
            EventHub.Publish(new SwapTagSelectedEventArgs(sender, null));
        }
    }

    /// <summary>
    /// Command parameter for a swap: the first selected tag's object as origin and the clicked
    /// tag's object as destination. Either may be null.
    /// </summary>
    public class SwapTagParameters
    {
        public SwapTagParameters(ISwapTagObject originationObject, ISwapTagObject destinationObject)
        {
            OriginationObject = originationObject;
            DestinationObject = destinationObject;
        }

        public ISwapTagObject OriginationObject { get; private set; }
        public ISwapTagObject DestinationObject { get; private set; }
    }
}
