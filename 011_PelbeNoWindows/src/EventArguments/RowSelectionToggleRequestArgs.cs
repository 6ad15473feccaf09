/*
 * Asks for a row's selection to be toggled, carrying the row, the cell involved, the Ctrl and
 * Shift states, and where the request came from.
 */
using System;
using PelbeNo.Windows.Controls;
using PelbeNo.Windows.Enums;

namespace PelbeNo.Windows.EventArguments
{
    internal class RowSelectionToggleRequestArgs : EventArgs
    {
        public DataGridRow Sender { get; private set; }
        public DataGridCell SelectedCell { get; private set; }
        public bool CtrlPushed { get; private set; }
        public bool ShiftPushed { get; private set; }
        /// <summary>
        /// Internal, like the class and its constructor, so only this assembly can create these
        /// args or read the origination point.
        /// </summary>
        internal EventOriginationPoint OriginationPoint { get; private set; }

        internal RowSelectionToggleRequestArgs(DataGridRow sender, DataGridCell selectedCell,
            bool ctrlPushed, bool shiftPushed, EventOriginationPoint originationPoint)
        {
            Sender = sender;
            SelectedCell = selectedCell;
            CtrlPushed = ctrlPushed;
            ShiftPushed = shiftPushed;
            OriginationPoint = originationPoint;
        }
    }
}
