/*
 * Pairs a newly created row with the grid that owns it; unlike the other args here, both
 * properties keep public setters.
 */
using System;
using PelbeNo.Windows.Controls;

namespace PelbeNo.Windows.EventArguments
{
    public class RowCreatedArgs : EventArgs
    {
        public DataGridRow Sender { get; set; }
        public DataGrid Parent { get; set; }

        public RowCreatedArgs(DataGridRow sender, DataGrid parent)
        {
            Sender = sender;
            Parent = parent;
        }
    }
}
