/*
 * Draws a status graphic driven by one Mode value. The constructor watches Mode, and ModeChanged
 * turns the enum into three bool flags (ShowGear, ShowError, ShowComplete) for the control's style
 * to bind to. Gear brushes, GearHeight and Message are only stored. The static constructor points
 * WPF at the default style keyed to this type.
 */
using System.Windows;
using System.Windows.Media;
using PelbeNo.Common.Languages;
using PelbeNo.Windows.Enums;

namespace PelbeNo.Windows.Controls.Paths
{
    public class LoadingControlPath : PathControl
    {
        /// <summary>
        /// Factory typed to this class; each CreateProperty call below gets a lambda naming the
        /// matching wrapper property.
        /// </summary>
        protected static readonly DependencyPropertyFactory<LoadingControlPath> Factory = new DependencyPropertyFactory<LoadingControlPath>();

        public static readonly DependencyProperty GearFillProperty = Factory.CreateProperty<Brush>(c => c.GearFill, Brushes.Black);
        public static readonly DependencyProperty GearStrokeProperty = Factory.CreateProperty<Brush>(c => c.GearStroke, Brushes.Black);
        public static readonly DependencyProperty GearHeightProperty = Factory.CreateProperty<double>(c => c.GearHeight, 48);
        public static readonly DependencyProperty MessageProperty = Factory.CreateProperty<string>(c => c.Message, DisplayResources.Loading);
        /// <summary>
        /// ModeChanged runs only when Mode changes, so the initial values given to the three Show
        /// flags below must already match Loading: gear on, error and complete off.
        /// </summary>
        public static readonly DependencyProperty ModeProperty = Factory.CreateProperty<LoadingControlMode>(c => c.Mode, LoadingControlMode.Loading);
        public static readonly DependencyProperty ShowGearProperty = Factory.CreateProperty<bool>(c => c.ShowGear, true);
        public static readonly DependencyProperty ShowErrorProperty = Factory.CreateProperty<bool>(c => c.ShowError, false);
        public static readonly DependencyProperty ShowCompleteProperty = Factory.CreateProperty<bool>(c => c.ShowComplete, false);

        public Brush GearFill
        {
            get => (Brush)GetValue(GearFillProperty);
            set => SetValue(GearFillProperty, value);
        }

        public Brush GearStroke
        {
            get => (Brush)GetValue(GearStrokeProperty);
            set => SetValue(GearStrokeProperty, value);
        }

        public double GearHeight
        {
            get => (double)GetValue(GearHeightProperty);
            set => SetValue(GearHeightProperty, value);
        }

        public string Message
        {
            get => (string)GetValue(MessageProperty);
            set => SetValue(MessageProperty, value);
        }

        public LoadingControlMode Mode
        {
            get => (LoadingControlMode)GetValue(ModeProperty);
            set => SetValue(ModeProperty, value);
        }

        public bool ShowGear
        {
            get => (bool)GetValue(ShowGearProperty);
            set => SetValue(ShowGearProperty, value);
        }

        public bool ShowError
        {
            get => (bool)GetValue(ShowErrorProperty);
            set => SetValue(ShowErrorProperty, value);
        }

        public bool ShowComplete
        {
            get => (bool)GetValue(ShowCompleteProperty);
            set => SetValue(ShowCompleteProperty, value);
        }

        static LoadingControlPath()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(LoadingControlPath), new FrameworkPropertyMetadata(typeof(LoadingControlPath)));
        }

        public LoadingControlPath()
        {
            // The descriptor attaches an instance handler for Mode on this object. If FromProperty
            // returns null, the ?. call skips the subscription and the flags keep their initial
            // values.
            var descriptor = System.ComponentModel.DependencyPropertyDescriptor.FromProperty(ModeProperty, typeof(LoadingControlPath));

            descriptor?.AddValueChanged(this, ModeChanged);
        }

        private void ModeChanged(object sender, System.EventArgs eventArgs)
        {
            // At most one flag ends up true. Loading shows the gear, Error shows the error, and
            // both Complete and ConnectionLost show the complete state. Any other Mode value
            // clears all three.
            ShowGear = Mode == LoadingControlMode.Loading;
            ShowError = Mode == LoadingControlMode.Error;
            ShowComplete = Mode == LoadingControlMode.Complete || Mode == LoadingControlMode.ConnectionLost;
        }
    }
}
