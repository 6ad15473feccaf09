/*
 * Pairs a decimal denomination with a count and an open flag. OpenCommand calls Open, which sets
 * IsOpen to true, and nothing here sets it back to false.
 */
using System;
using System.Windows.Input;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Desktop.ViewModels
{
    public class DenominationViewModel : BaseViewModel<DenominationViewModel>
    {
        public DenominationViewModel(decimal denomination, int count)
        {
            Denomination = denomination;
            Count = count;

            // The command ignores its parameter, and it is stored through the OpenCommand setter
            // like the other properties.
            OpenCommand = new RelayCommand((c) => Open());
        }

        /// <summary>
        /// Starts the count at zero.
        /// </summary>
        public DenominationViewModel(decimal denomination)
            : this(denomination, 0)
        {
        }

        public decimal Denomination
        {
            get { return GetValue(c => c.Denomination); }
            set { SetValue(c => c.Denomination, value); }
        }

        public int Count
        {
            get { return GetValue(c => c.Count); }
            set { SetValue(c => c.Count, value); }
        }

        public bool IsOpen
        {
            get { return GetValue(c => c.IsOpen); }
            set { SetValue(c => c.IsOpen, value); }
        }

        public ICommand OpenCommand
        {
            get { return GetValue(c => c.OpenCommand); }
            set { SetValue(c => c.OpenCommand, value); }
        }

        public void Open()
        {
            IsOpen = true;
        }
    }
}
