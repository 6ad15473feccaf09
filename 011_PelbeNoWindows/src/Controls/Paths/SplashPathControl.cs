/*
 * Keeps two sets of splash settings, one for rest and one for hover, and copies whichever applies
 * into three Calculated properties that a style or template can bind to. UpdatedSplash does the
 * copy. The mouse enter and leave overrides call it, and each of the six input properties passes
 * it to the factory as well. No state is held beyond these dependency properties.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Input;
using System.Linq.Expressions;

namespace PelbeNo.Windows.Controls.Paths
{
    public abstract class SplashPathControl : PathControl
    {
        /// <summary>
        /// Shared by every subclass through this static field; it is assigned first because each
        /// CreateProperty call below reads it.
        /// </summary>
        protected static readonly DependencyPropertyFactory<SplashPathControl> Factory;


        static SplashPathControl()
        {
            Factory = new DependencyPropertyFactory<SplashPathControl>();
            
            // The second arguments, false, White and 5, are the same values given to the
            // Calculated properties below.
            SplashEnabledProperty = Factory.CreateProperty(c => c.SplashEnabled, false, c => c.UpdatedSplash());
            SplashColorProperty = Factory.CreateProperty(c => c.SplashColor, Colors.White, c => c.UpdatedSplash());
            SplashRadiusProperty = Factory.CreateProperty(c => c.SplashRadius, 5d, c => c.UpdatedSplash());
            
            // The hover set replaces the rest set only while IsMouseOver is true.
            HoverSplashEnabledProperty = Factory.CreateProperty(c => c.HoverSplashEnabled, false, c => c.UpdatedSplash());
            HoverSplashColorProperty = Factory.CreateProperty(c => c.HoverSplashColor, Colors.White, c => c.UpdatedSplash());
            HoverSplashRadiusProperty = Factory.CreateProperty(c => c.HoverSplashRadius, 5d, c => c.UpdatedSplash());

            // The outputs pass no UpdatedSplash argument, so UpdatedSplash writing them does not
            // route back to itself through that argument.
            CalculatedSplashEnabledProperty = Factory.CreateProperty(c => c.CalculatedSplashEnabled, false);
            CalculatedSplashColorProperty = Factory.CreateProperty(c => c.CalculatedSplashColor, Colors.White);
            CalculatedSplashRadiusProperty = Factory.CreateProperty(c => c.CalculatedSplashRadius, 5d);

        }



        #region Dependency Properties    
        public static readonly DependencyProperty SplashEnabledProperty;
        public bool SplashEnabled
        {
            get => (bool)GetValue(SplashEnabledProperty);
            set { SetValue(SplashEnabledProperty, value); }
        }


        public static readonly DependencyProperty SplashColorProperty;
        public Color SplashColor
        {
            get => (Color)GetValue(SplashColorProperty);
            set { SetValue(SplashColorProperty, value); }
        }


        public static readonly DependencyProperty SplashRadiusProperty;
        /// <summary>
        /// Copied unchecked, so a zero or negative radius goes straight into
        /// CalculatedSplashRadius.
        /// </summary>
        public double SplashRadius
        {
            get => (double)GetValue(SplashRadiusProperty);
            set { SetValue(SplashRadiusProperty, value); }
        }





        public static readonly DependencyProperty HoverSplashEnabledProperty;
        public bool HoverSplashEnabled
        {
            get => (bool)GetValue(HoverSplashEnabledProperty);
            set { SetValue(HoverSplashEnabledProperty, value); }
        }


        public static readonly DependencyProperty HoverSplashColorProperty;
        public Color HoverSplashColor
        {
            get => (Color)GetValue(HoverSplashColorProperty);
            set { SetValue(HoverSplashColorProperty, value); }
        }


        public static readonly DependencyProperty HoverSplashRadiusProperty;
        public double HoverSplashRadius
        {
            get => (double)GetValue(HoverSplashRadiusProperty);
            set { SetValue(HoverSplashRadiusProperty, value); }
        }



        public static readonly DependencyProperty CalculatedSplashEnabledProperty;
        /// <summary>
        /// Written by UpdatedSplash, so a value set here directly lasts only until the next mouse
        /// enter, mouse leave or other call to UpdatedSplash.
        /// </summary>
        public bool CalculatedSplashEnabled
        {
            get => (bool)GetValue(CalculatedSplashEnabledProperty);
            set { SetValue(CalculatedSplashEnabledProperty, value); }
        }

        public static readonly DependencyProperty CalculatedSplashColorProperty;
        public Color CalculatedSplashColor
        {
            get => (Color)GetValue(CalculatedSplashColorProperty);
            set { SetValue(CalculatedSplashColorProperty, value); }
        }

        public static readonly DependencyProperty CalculatedSplashRadiusProperty;
        public double CalculatedSplashRadius
        {
            get => (double)GetValue(CalculatedSplashRadiusProperty);
            set { SetValue(CalculatedSplashRadiusProperty, value); }
        }        

        #endregion


        #region Mouse Overrides

        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            UpdatedSplash();
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            UpdatedSplash();
        }

        #endregion


        /// <summary>
        /// Copies all three values from the one set chosen by IsMouseOver, so after each call the
        /// outputs never mix hover and rest values. With HoverSplashColor Red and SplashColor
        /// White, CalculatedSplashColor becomes Red while the pointer is over the control and White
        /// otherwise.
        /// </summary>
        private void UpdatedSplash()
        {
            if (IsMouseOver)
            {
                CalculatedSplashEnabled = HoverSplashEnabled;
                CalculatedSplashColor = HoverSplashColor;
                CalculatedSplashRadius = HoverSplashRadius;
            }
            else
            {
                CalculatedSplashEnabled = SplashEnabled;
                CalculatedSplashColor = SplashColor;
                CalculatedSplashRadius = SplashRadius;
            }
        }
    }
}
