/*
 * Event data pairing an id with a CombatServiceStatus value and that value's member name for
 * display.
 */
using TalroDor.Web.Common.Enums;
using System;

namespace TalroDor.Web.Common.EventArguments
{
    public class CombatServiceStatusEventArgs : EventArgs
    {
        public CombatServiceStatusEventArgs(Guid id, CombatServiceStatus combatServiceStatus)
        {
            CombatServiceStatus = combatServiceStatus;
            // Enum.GetName returns null for a value that matches no defined member, such as one
            // cast from an out-of-range int.
            CombatServiceStatusDisplay = Enum.GetName(typeof(CombatServiceStatus), combatServiceStatus);
            Id = id;
        }

        public Guid Id
        {
            get;
            private set;
        }

        public CombatServiceStatus CombatServiceStatus
        {
            get;
            private set;
        }

        public string CombatServiceStatusDisplay
        {
            get;
            private set;
        }
    }
}
