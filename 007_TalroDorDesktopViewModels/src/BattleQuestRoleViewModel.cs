/*
 * Holds the bindable, JSON-serializable settings for one role: counts, respawn delay, display
 * toggles, trigger and gun modes, and four damage profiles. Each value is stored through the base
 * class's GetValue/SetValue, and JsonProperty Order fixes where each field appears in the JSON
 * output.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using PelbeNo.Common.Enums;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Desktop.ViewModels
{
    public class BattleQuestRoleViewModel : BaseViewModel<BattleQuestRoleViewModel>
    {
        /// <summary>
        /// These are static, so one list of each is shared by every role instance; they are typed
        /// to the enums used by the trigger-effect and gun-output properties.
        /// </summary>
        public static List<EnumDisplay<TriggerEffectMode>> AvailableTriggerEffectModes;
        public static List<EnumDisplay<GunOutputMode>> AvailableGunOutputModes;
        
        [JsonProperty(Order = 1)]
        public int Id { get => GetValue<int>(); set => SetValue(value, x => x.DisplayId); }

        [JsonProperty(Order = 2)]
        public int DisplayId => Id + 1;

        [JsonProperty(Order = 3)]
        public int Ammo { get => GetValue<int>(); set => SetValue(value); }

        [JsonProperty(Order = 4)]
        public int Health { get => GetValue<int>(); set => SetValue(value); }

        /// <summary>
        /// Values above 255 * 100 = 25500 are capped: 30000 is stored as 25500, while 12000 is kept
        /// as is. Values below the cap, negatives included, pass through unchanged.
        /// </summary>
        [JsonProperty(Order = 5)]
        public int AutoRespawnMilliseconds { get => GetValue<int>(); set => SetValue(System.Math.Min(value, 255 * 100)); }

        [JsonProperty(Order = 6)]
        public int Lives { get => GetValue<int>(); set => SetValue(value); }

        [JsonProperty(Order = 7)]
        public int MagazineSize { get => GetValue<int>(); set => SetValue(value); }

        [JsonProperty(Order = 8)]
        public bool DisplayShield { get => GetValue<bool>(); set => SetValue(value); }

        [JsonProperty(Order = 9)]
        public bool DisplayFlashlight { get => GetValue<bool>(); set => SetValue(value); }

        [JsonProperty(Order = 10)]
        public TriggerEffectMode GripButtonEffect { get => GetValue<TriggerEffectMode>(); set => SetValue(value); }

        [JsonProperty(Order = 11)]
        public TriggerEffectMode HalfTriggerEffect { get => GetValue<TriggerEffectMode>(); set => SetValue(value); }

        [JsonProperty(Order = 12)]
        public GunOutputMode GunOutputMode { get => GetValue<GunOutputMode>(); set => SetValue(value); }

        /// <summary>
        /// Each of these four properties holds its own DamageTypeV3ViewModel, one standard profile
        /// plus three named variants.
        /// </summary>
        [JsonProperty(Order = 18)]
        public DamageTypeV3ViewModel StandardDamage { get => GetValue<DamageTypeV3ViewModel>(); set => SetValue(value); }

        [JsonProperty(Order = 19)]
        public DamageTypeV3ViewModel InvictusTitanDamage { get => GetValue<DamageTypeV3ViewModel>(); set => SetValue(value); }

        [JsonProperty(Order = 20)]
        public DamageTypeV3ViewModel InvictusCommandoDamage { get => GetValue<DamageTypeV3ViewModel>(); set => SetValue(value); }

        [JsonProperty(Order = 21)]
        public DamageTypeV3ViewModel InvictusMedicDamage { get => GetValue<DamageTypeV3ViewModel>(); set => SetValue(value); }
    }
}
