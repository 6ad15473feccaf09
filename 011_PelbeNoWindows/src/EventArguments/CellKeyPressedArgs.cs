/*
 * Carries one key press from a grid cell to its listeners: the cell, the raw key event, the Ctrl
 * and Shift states, and flags saying whether the cell is the first or last editable one.
 */
using System;
using System.Windows.Input;
using PelbeNo.Windows.Controls;

namespace PelbeNo.Windows.EventArguments
{
    public class CellKeyPressedArgs : EventArgs
    {
        public DataGridCell Sender { get; private set; }
        public KeyEventArgs KeyEventArgs { get; private set; }
        public bool CtrlPushed { get; private set; }
        public bool ShiftPushed { get; private set; }
        public bool IsFirstEditableCell { get; private set; }
        public bool IsLastEditableCell { get; private set; }

        /// <summary>
        /// Every value is stored exactly as given and cannot change afterwards, because all setters
        /// are private.
        /// </summary>
        public CellKeyPressedArgs(DataGridCell sender, KeyEventArgs keyEventArgs, bool ctrlPushed, bool shiftPushed, bool isFirstEditableCell, bool isLastEditableCell)
        {
            Sender = sender;
            KeyEventArgs = keyEventArgs;
            CtrlPushed = ctrlPushed;
            ShiftPushed = shiftPushed;
            IsFirstEditableCell = isFirstEditableCell;
            IsLastEditableCell = isLastEditableCell;
        }
    }
}
