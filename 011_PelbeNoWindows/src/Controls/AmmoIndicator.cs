/*
 * Turns an ammo count into a fraction for the control's template to bind to. AmmoLeft and MaxAmmo
 * are each registered with a lambda that calls UpdatePercentFull, which writes the quotient into
 * CalculatedPercentFull.
 */
using System.Windows;
using PelbeNo.Common;

namespace PelbeNo.Windows.Controls
{
    public class AmmoIndicator : StyledControl<AmmoIndicator>
    {
        public static readonly DependencyProperty AmmoLeftProperty =
            Factory.CreateProperty(c => c.AmmoLeft, c => c.UpdatePercentFull());
        public static readonly DependencyProperty MaxAmmoProperty =
            Factory.CreateProperty(c => c.MaxAmmo, c => c.UpdatePercentFull());
        public static readonly DependencyProperty CalculatedPercentFullProperty =
             Factory.CreateProperty(c => c.CalculatedPercentFull);

        public int AmmoLeft
        {
            get { return (int)GetValue(AmmoLeftProperty); }
            set { SetValue(AmmoLeftProperty, value); }
        }

        public int MaxAmmo
        {
            get { return (int)GetValue(MaxAmmoProperty); }
            set { SetValue(MaxAmmoProperty, value); }
        }

        public double CalculatedPercentFull
        {
            get { return (double)GetValue(CalculatedPercentFullProperty); }
            set { SetValue(CalculatedPercentFullProperty, value); }
        }

        private void UpdatePercentFull()
        {
            // When MaxAmmo is zero the result is 0, so there is no division by zero; otherwise 6
            // of 30 gives 0.2. The result is not clamped, so 40 of 30 gives about 1.33.
            this.CalculatedPercentFull = (MaxAmmo != 0) ? (double)this.AmmoLeft / (double)this.MaxAmmo : 0;
        }
    }
}
