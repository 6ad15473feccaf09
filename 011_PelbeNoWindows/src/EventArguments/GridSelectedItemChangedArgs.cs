/*
 * Announces a grid's newly selected item together with the grid itself and its shared selection
 * group string; all three are fixed once the constructor stores them.
 */
using System;
using PelbeNo.Windows.Controls;

namespace PelbeNo.Windows.EventArguments
{
    public class GridSelectedItemChangedArgs : EventArgs
    {
        public DataGrid Sender { get; private set; }
        public object SelectedItem { get; private set; }
        public string SharedSelectionGroup { get; private set; }

        public GridSelectedItemChangedArgs(DataGrid sender, object selectedItem, string sharedSelectionGroup)
        {
            Sender = sender;
            SelectedItem = selectedItem;
            SharedSelectionGroup = sharedSelectionGroup;
        }
    }
}
