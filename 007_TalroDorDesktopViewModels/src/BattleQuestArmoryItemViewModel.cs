/*
 * Represents one armory device for display: its name, type, network address, status and battery
 * flag. Status starts as Offline and is later set by the armory monitor, which also uses the two
 * internal fields to track replies across ping cycles. ShortName is derived from Name on every
 * read.
 */
using System.Linq;

using TalroDor.Data;
using PelbeNo.Common.Enums;
using PelbeNo.Windows.ViewModels;
using BattleQuestArmoryItemStatus = TalroDor.Common.Enums.BattleQuestArmoryItemStatus;

namespace TalroDor.Desktop.ViewModels
{
    public class BattleQuestArmoryItemViewModel : BaseViewModel<BattleQuestArmoryItemViewModel>
    {
        /// <summary>
        /// Set when the device answers in the current ping cycle and cleared at the start of each
        /// cycle.
        /// </summary>
        internal bool StatusRequestReceivedThisCycle { get; set; }
        
        /// <summary>
        /// Counts consecutive cycles without an answer and is reset to zero on any answer.
        /// </summary>
        internal int RecentStatusRequestCyclesWithoutResponse { get; set; }
        
        public BattleQuestArmoryItemViewModel(ArmoryDevice item)
        {
            Name = item.DeviceName;
            DeviceType = item.DeviceType;
            HostAddress = item.ZigbeeAddress;
            Status = BattleQuestArmoryItemStatus.Offline;
        }

        public BattleQuestArmoryItemStatus Status
        {
            get { return GetValue<BattleQuestArmoryItemStatus>(c => Status); }
            set { SetValue(c => Status, value); }
        }

        public bool IsLowBattery
        {
            get { return GetValue<bool>(c => IsLowBattery); }
            set { SetValue(c => IsLowBattery, value); }
        }

        public string Name
        {
            get { return GetValue<string>(c => Name); }
            // Raises a ShortName change along with Name, because ShortName is derived from it.
            set { SetValue(c => Name, value, c => ShortName); }
        }

        public string ShortName
        {
            get { return GetShortName(Name); }
        }

        public DeviceType DeviceType
        {
            get { return GetValue<DeviceType>(c => DeviceType); }
            set { SetValue(c => DeviceType, value); }
        }

        public string HostAddress
        {
            get { return GetValue<string>(c => HostAddress); }
            set { SetValue(c => HostAddress, value); }
        }

        /// <summary>
        /// Returns all digits of the name joined together, or the last three characters if it has
        /// none. "Unit 1-2" gives "12" and "Alpha" gives "pha". "AB" stays "AB" because the start
        /// index is clamped at zero. Null or blank names give an empty string.
        /// </summary>
        private static string GetShortName(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                return string.Empty;
            }

            // If no numbers, just take last three characters.
            if (name.Any(char.IsDigit) == false)
            {
                return name.Substring(System.Math.Max(0, name.Length - 3));
            }

            return new string(name.Where(char.IsDigit).ToArray());
        }
    }
}
