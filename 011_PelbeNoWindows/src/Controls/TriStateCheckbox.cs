/*
 * A checkbox whose clicks move the indeterminate (null) state to CheckedStateAfterNull and
 * otherwise alternate between checked and unchecked, so clicking never returns it to null; only
 * code or a binding sets null.
 */
using System.Windows;
using System.Windows.Controls;

namespace PelbeNo.Windows.Controls
{
    public class TriStateCheckbox : CheckBox
    {
        /// <summary>
        /// It derives from CheckBox rather than StyledControl, so it creates its own property
        /// factory.
        /// </summary>
        protected static readonly DependencyPropertyFactory<TriStateCheckbox> Factory
           = new DependencyPropertyFactory<TriStateCheckbox>();

        public static readonly DependencyProperty CheckedStateAfterNullProperty = Factory
        .CreateProperty(c => c.CheckedStateAfterNull, false);

        public bool CheckedStateAfterNull
        {
            get { return (bool)this.GetValue(CheckedStateAfterNullProperty); }
            set { this.SetValue(CheckedStateAfterNullProperty, value); }
        }

        protected override void OnToggle()
        {
            if (!this.IsChecked.HasValue)
                this.IsChecked = CheckedStateAfterNull;
            else
                this.IsChecked = this.IsChecked.HasValue ? !this.IsChecked.Value : null;
        }
    }
}
