/*
 * Pairs an option list id with chosen values. PhoneOptionList's SelectOption adds each value, and
 * UpdateOption replaces a connection's whole list with it.
 */
using System.Collections.Generic;
using PelbeNo.Common.Enums;

namespace TalroDor.Mobile.Common.Data
{
    public class SelectPhoneOption<T>
    {
        public int OptionListId { get; set; }

        public List<T> Selection { get; set; }

        public SelectPhoneOption() { }

        public SelectPhoneOption(int id, List<T> selection)
        {
            OptionListId = id;
            Selection = selection;
        }
    }
}
