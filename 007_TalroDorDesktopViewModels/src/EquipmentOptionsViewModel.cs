/*
 * Holds the equipment settings for weapon damage, magazine sizes, SMG reload mode, Invictus
 * trigger and accessory options, server damage and heal amounts, and auto-shoot periods, and keeps
 * each in step with DamageUtility. Every setter normalizes its input where needed, stores it
 * through the base class's SetValue, then writes the same value to the matching DamageUtility
 * member, so after any assignment both hold the same number. LoadSystemInformation fills the
 * properties from a SystemInformation through these setters, so loaded values are normalized and
 * pushed to DamageUtility too. UpdateSystemInformation copies the current values back out without
 * changing them.
 */
using System;
using System.Windows.Input;
using TalroDor.Common.Helpers;
using TalroDor.Data;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Desktop.ViewModels
{
	/// <summary>
	/// The page's state lives behind the base class's GetValue and SetValue, each selected by a
	/// lambda naming the property; the setters here add sign rules and the DamageUtility mirror on
	/// top of that storage.
	/// </summary>
	public class EquipmentOptionsViewModel : IceSubPageViewModel<EquipmentOptionsViewModel>
    {
        public override string DisplayName => DisplayResources.Equipment;

        #region Medic

        /// <summary>
        /// The sign is dropped before storing, so -500 becomes 500 in both the view model and
        /// DamageUtility; Math.Abs on int.MinValue throws OverflowException, and then neither copy
        /// changes.
        /// </summary>
        public int AutoShootPeriodMedic
        {
            get => GetValue(c => c.AutoShootPeriodMedic);
            set
            {
                // Normalizing first means the stored value and the value written to DamageUtility
                // are always the same number.
                int newValue = Math.Abs(value);
                SetValue(c => c.AutoShootPeriodMedic, newValue);
                DamageUtility.AutoShootPeriodMedic = newValue;
            }
        }
        #endregion Medic

        #region Zombie

        /// <summary>
        /// Same rule as the medic period: a negative entry such as -250 is stored and mirrored as
        /// 250.
        /// </summary>
        public int AutoShootPeriodZombie
        {
            get => GetValue(c => c.AutoShootPeriodZombie);
            set
            {
                int newValue = Math.Abs(value);
                SetValue(c => c.AutoShootPeriodZombie, newValue);
                DamageUtility.AutoShootPeriodZombie = newValue;
            }
        }
        #endregion Zombie

        /// <summary>
        /// Damage setters follow one pattern: take the absolute value, store it, mirror it. Setting
        /// -25 stores 25; 0 stays 0. Math.Abs on short.MinValue (-32768) throws OverflowException
        /// before either copy is written.
        /// </summary>
        public short M4StandardDamage
		{
			get { return GetValue(c => c.M4StandardDamage); }
			set
			{
				var newValue = Math.Abs(value);
				SetValue(c => c.M4StandardDamage, newValue);
				DamageUtility.M4StandardDamage = newValue;
			}
		}

		public short M4HeavyDamage
		{
			get { return GetValue(c => c.M4HeavyDamage); }
			set
			{
				var newValue = Math.Abs(value);
				SetValue(c => c.M4HeavyDamage, newValue);
				DamageUtility.M4HeavyDamage = newValue;
			}
		}

		public short M4LightDamage
		{
			get { return GetValue(c => c.M4LightDamage); }
			set
			{
				var newValue = Math.Abs(value);
				SetValue(c => c.M4LightDamage, newValue);
				DamageUtility.M4LightDamage = newValue;
			}
		}

		public short M4MediumDamage
		{
			get { return GetValue(c => c.M4MediumDamage); }
			set
			{
				var newValue = Math.Abs(value);
				SetValue(c => c.M4MediumDamage, newValue);
				DamageUtility.M4MediumDamage = newValue;
			}
		}

		public short M4SniperDamage
		{
			get { return GetValue(c => c.M4SniperDamage); }
			set
			{
				var newValue = Math.Abs(value);
				SetValue(c => c.M4SniperDamage, newValue);
				DamageUtility.M4SniperDamage = newValue;
			}
		}

		public short SmgDamage
		{
			get { return GetValue(c => c.SmgDamage); }
			set
			{
				var newValue = Math.Abs(value);
				SetValue(c => c.SmgDamage, newValue);
				DamageUtility.SmgDamage = newValue;
			}
		}

		/// <summary>
		/// Magazine sizes use the same absolute-value rule as damage, so -30 is kept as 30; no
		/// upper limit is applied beyond the range of short.
		/// </summary>
		public short SmgMagazineSize
		{
			get { return GetValue(c => c.SmgMagazineSize); }
			set
			{
				var newValue = Math.Abs(value);
				SetValue(c => c.SmgMagazineSize, newValue);
				DamageUtility.SmgMagazineSize = newValue;
			}
		}

        /// <summary>
        /// A new array is built on every read, giving the three reload choices in this order with
        /// their display text; any ReloadMode not listed here can still arrive through
        /// LoadSystemInformation.
        /// </summary>
        public EnumDisplay<ReloadMode>[] AvailableSmgReloadModes => new[]
        {
            new EnumDisplay<ReloadMode>(ReloadMode.Individual, DisplayResources.Individual),
            new EnumDisplay<ReloadMode>(ReloadMode.Normal, DisplayResources.Normal),
            new EnumDisplay<ReloadMode>(ReloadMode.Easy, DisplayResources.Easy),
        };

        /// <summary>
        /// Enum values are stored and mirrored as given, with no normalization or range check.
        /// </summary>
        public ReloadMode SmgReloadMode
        {
            get { return GetValue(c => c.SmgReloadMode); }
            set
            {
                SetValue(c => c.SmgReloadMode, value);
                DamageUtility.SmgReloadMode = value;
            }
        }

        public short CalnoNexDamage
		{
			get { return GetValue(c => c.CalnoNexDamage); }
			set
			{
				var newValue = Math.Abs(value);
				SetValue(c => c.CalnoNexDamage, newValue);
				DamageUtility.CalnoNexDamage = newValue;
			}
		}

		/// <summary>
		/// Medic damage is forced to zero or below through GetNegativeValue: 30 becomes -30, -30
		/// stays -30, and 0 stays 0, so a positive entry is never stored.
		/// </summary>
		public short CalnoNexMedicDamage
		{
			get { return GetValue(c => c.CalnoNexMedicDamage); }
			set
			{
				var newValue = GetNegativeValue(value);
				SetValue(c => c.CalnoNexMedicDamage, newValue);
				DamageUtility.CalnoNexMedicDamage = newValue;
			}
		}

		public short ValkyrieDamage
		{
			get { return GetValue(c => c.ValkyrieDamage); }
			set
			{
				var newValue = Math.Abs(value);
				SetValue(c => c.ValkyrieDamage, newValue);
				DamageUtility.ValkyrieDamage = newValue;
			}
		}

		/// <summary>
		/// Same non-positive rule as the other medic damage values: 12 is stored and mirrored as
		/// -12.
		/// </summary>
		public short ValkyrieMedicDamage
		{
			get { return GetValue(c => c.ValkyrieMedicDamage); }
			set
			{
				var newValue = GetNegativeValue(value);
				SetValue(c => c.ValkyrieMedicDamage, newValue);
				DamageUtility.ValkyrieMedicDamage = newValue;
			}
		}

		public short PistolDamage
		{
			get { return GetValue(c => c.PistolDamage); }
			set
			{
				var newValue = Math.Abs(value);
				SetValue(c => c.PistolDamage, newValue);
				DamageUtility.PistolDamage = newValue;
			}
		}

		public short HeadbandZombieDamage
		{
			get { return GetValue(c => c.HeadbandZombieDamage); }
			set
			{
                // Declared as short because Math.Abs(short) returns short; the result matches the
                // var-typed setters.
                short newValue = Math.Abs(value);
				SetValue(c => c.HeadbandZombieDamage, newValue);
				DamageUtility.HeadbandZombieDamage = newValue;
			}
		}

		/// <summary>
		/// Uses GetNegativeValue, so the value is kept at zero or below like every other medic
		/// damage property.
		/// </summary>
		public short HeadbandMedicDamage
		{
			get { return GetValue(c => c.HeadbandMedicDamage); }
			set
			{
				var newValue = GetNegativeValue(value);
				SetValue(c => c.HeadbandMedicDamage, newValue);
				DamageUtility.HeadbandMedicDamage = newValue;
			}
		}

		public short HeroBlastCommandoDamage
		{
			get { return GetValue(c => c.HeroBlastCommandoDamage); }
			set
			{
				var newValue = Math.Abs(value);
				SetValue(c => c.HeroBlastCommandoDamage, newValue);
				DamageUtility.HeroBlastCommandoDamage = newValue;
			}
		}

		public short HeroBlastTitanDamage
		{
			get { return GetValue(c => c.HeroBlastTitanDamage); }
			set
			{
				var newValue = Math.Abs(value);
				SetValue(c => c.HeroBlastTitanDamage, newValue);
				DamageUtility.HeroBlastTitanDamage = newValue;
			}
		}

		/// <summary>
		/// Non-positive through GetNegativeValue: an entry of 8 is stored and mirrored as -8.
		/// </summary>
		public short HeroBlastMedicDamage
		{
			get { return GetValue(c => c.HeroBlastMedicDamage); }
			set
			{
				var newValue = GetNegativeValue(value);
				SetValue(c => c.HeroBlastMedicDamage, newValue);
				DamageUtility.HeroBlastMedicDamage = newValue;
			}
		}

		public short HeroBlastStandardDamage
		{
			get { return GetValue(c => c.HeroBlastStandardDamage); }
			set
			{
				var newValue = Math.Abs(value);
				SetValue(c => c.HeroBlastStandardDamage, newValue);
				DamageUtility.HeroBlastStandardDamage = newValue;
			}
		}

		public short InvictusStandardDamage
		{
			get { return GetValue(c => c.InvictusStandardDamage); }
			set
			{
				var newValue = Math.Abs(value);
				SetValue(c => c.InvictusStandardDamage, newValue);
				DamageUtility.InvictusStandardDamage = newValue;
			}
		}

		public short InvictusTitanDamage
		{
			get { return GetValue(c => c.InvictusTitanDamage); }
			set
			{
				var newValue = Math.Abs(value);
				SetValue(c => c.InvictusTitanDamage, newValue);
				DamageUtility.InvictusTitanDamage = newValue;
			}
		}

		public short InvictusCommandoDamage
		{
			get { return GetValue(c => c.InvictusCommandoDamage); }
			set
			{
				var newValue = Math.Abs(value);
				SetValue(c => c.InvictusCommandoDamage, newValue);
				DamageUtility.InvictusCommandoDamage = newValue;
			}
		}

		/// <summary>
		/// Non-positive through GetNegativeValue, matching the other medic damage setters.
		/// </summary>
		public short InvictusMedicDamage
		{
			get { return GetValue(c => c.InvictusMedicDamage); }
			set
			{
				var newValue = GetNegativeValue(value);
				SetValue(c => c.InvictusMedicDamage, newValue);
				DamageUtility.InvictusMedicDamage = newValue;
			}
		}

		public short InvictusMagazineSize
		{
			get { return GetValue(c => c.InvictusMagazineSize); }
			set
			{
				var newValue = Math.Abs(value);
				SetValue(c => c.InvictusMagazineSize, newValue);
				DamageUtility.InvictusMagazineSize = newValue;
			}
		}

		/// <summary>
		/// Boolean options are stored and mirrored as given; they have no normalization step.
		/// </summary>
		public bool InvictusShieldEnabled
		{
			get { return GetValue(c => c.InvictusShieldEnabled); }
			set
			{
				SetValue(c => c.InvictusShieldEnabled, value);
				DamageUtility.InvictusShieldEnabled = value;
			}
		}

		public bool InvictusFlashlightEnabled
		{
			get { return GetValue(c => c.InvictusFlashlightEnabled); }
			set
			{
				SetValue(c => c.InvictusFlashlightEnabled, value);
				DamageUtility.InvictusFlashlightEnabled = value;
			}
		}

        /// <summary>
        /// Offers three choices for the half trigger; a new array is built on each read.
        /// </summary>
        public EnumDisplay<TriggerEffectMode>[] AvailableInvictusTriggerModes => new[]
        {
            new EnumDisplay<TriggerEffectMode>(TriggerEffectMode.None, DisplayResources.None),
            new EnumDisplay<TriggerEffectMode>(TriggerEffectMode.Laser, DisplayResources.Laser),
            new EnumDisplay<TriggerEffectMode>(TriggerEffectMode.Flashlight, DisplayResources.Flashlight),
        };

        /// <summary>
        /// Stored under InvictusHalfTriggerMode but mirrored to
        /// DamageUtility.InvictusHalfTriggerEffectMode; the two copy methods map to the
        /// SystemInformation member of that longer name.
        /// </summary>
        public TriggerEffectMode InvictusHalfTriggerMode
        {
            get { return GetValue(c => c.InvictusHalfTriggerMode); }
            set
            {
                SetValue(c => c.InvictusHalfTriggerMode, value);
                DamageUtility.InvictusHalfTriggerEffectMode = value;
            }
        }

        /// <summary>
        /// The grip trigger offers six choices, a superset of the half-trigger list: None, Laser,
        /// Flashlight, Class, Shield and TwoHand.
        /// </summary>
        public EnumDisplay<TriggerEffectMode>[] AvailableInvictusGripTriggerModes => new[]
        {
            new EnumDisplay<TriggerEffectMode>(TriggerEffectMode.None, DisplayResources.None),
            new EnumDisplay<TriggerEffectMode>(TriggerEffectMode.Laser, DisplayResources.Laser),
            new EnumDisplay<TriggerEffectMode>(TriggerEffectMode.Flashlight, DisplayResources.Flashlight),
            new EnumDisplay<TriggerEffectMode>(TriggerEffectMode.Class, DisplayResources.Class),
            new EnumDisplay<TriggerEffectMode>(TriggerEffectMode.Shield, DisplayResources.Shield),
            new EnumDisplay<TriggerEffectMode>(TriggerEffectMode.TwoHand, DisplayResources.TwoHand),
        };

        /// <summary>
        /// Mirrored to DamageUtility.InvictusGripTriggerEffectMode, the differently named
        /// counterpart of this property.
        /// </summary>
        public TriggerEffectMode InvictusGripTriggerMode
        {
            get { return GetValue(c => c.InvictusGripTriggerMode); }
            set
            {
                SetValue(c => c.InvictusGripTriggerMode, value);
                DamageUtility.InvictusGripTriggerEffectMode = value;
            }
        }

        /// <summary>
        /// Exchanged with SystemInformation.IrShotgunLEDDamage in both copy methods, not with a
        /// member of the same name.
        /// </summary>
        public short IrShotgunStandardDamage
        {
            get { return GetValue(c => c.IrShotgunStandardDamage); }
            set
            {
                var newValue = Math.Abs(value);
                SetValue(c => c.IrShotgunStandardDamage, newValue);
                DamageUtility.IrShotgunStandardDamage = newValue;
            }
        }

        /// <summary>
        /// Exchanged with SystemInformation.IrShotgunLaserDamage in both copy methods.
        /// </summary>
        public short IrShotgunLongRangeDamage
        {
            get { return GetValue(c => c.IrShotgunLongRangeDamage); }
            set
            {
                var newValue = Math.Abs(value);
                SetValue(c => c.IrShotgunLongRangeDamage, newValue);
                DamageUtility.IrShotgunLongRangeDamage = newValue;
            }
        }

        public short IrShotgunMagazineSize
        {
            get { return GetValue(c => c.IrShotgunMagazineSize); }
            set
            {
                var newValue = Math.Abs(value);
                SetValue(c => c.IrShotgunMagazineSize, newValue);
                DamageUtility.IrShotgunMagazineSize = newValue;
            }
        }

        /// <summary>
        /// Stored and mirrored as given, like the other boolean options.
        /// </summary>
        public bool IrShotgunSlamFireEnabled
        {
            get { return GetValue(c => c.IrShotgunSlamFireEnabled); }
            set
            {
                SetValue(c => c.IrShotgunSlamFireEnabled, value);
                DamageUtility.IrShotgunSlamFireEnabled = value;
            }
        }

        public short IrSawDamage
        {
            get { return GetValue(c => c.IrSawDamage); }
            set
            {
                var newValue = Math.Abs(value);
                SetValue(c => c.IrSawDamage, newValue);
                DamageUtility.IrSawDamage = newValue;
            }
        }

        /// <summary>
        /// Only stored in the base class: it is not mirrored to DamageUtility and neither copy
        /// method touches it.
        /// </summary>
        public ICommand ResetDamageToDefaultsCommand
        {
            get { return GetValue(c => c.ResetDamageToDefaultsCommand); }
            set { SetValue(c => c.ResetDamageToDefaultsCommand, value); }
        }

        /// <summary>
        /// Forced non-negative with Math.Abs, so -40 is kept as 40.
        /// </summary>
        public short ServerDamageAmount
        {
            get => GetValue(c => c.ServerDamageAmount);
            set
            {
                short newValue = Math.Abs(value);
                SetValue(c => c.ServerDamageAmount, newValue);
                DamageUtility.ServerDamageAmount = newValue;
            }
        }

        /// <summary>
        /// Goes through GetPositiveValue, which returns the same result as Math.Abs: -15 becomes 15
        /// and 0 stays 0.
        /// </summary>
        public short ServerHealAmount
        {
            get => GetValue(c => c.ServerHealAmount);
            set
            {
                short newValue = GetPositiveValue(value);
                SetValue(c => c.ServerHealAmount, newValue);
                DamageUtility.ServerHealAmount = newValue;
            }
        }

		/// <summary>
		/// Writes the current values into the caller's SystemInformation without normalizing them
		/// again; they were already normalized when set. Three members are mapped under different
		/// names: SmgDamage to SmgStandardDamage, and the two shotgun damage values to the LED and
		/// Laser members.
		/// </summary>
		public void UpdateSystemInformation(SystemInformation systemInformation)
		{
			systemInformation.PistolDamage = PistolDamage;
			systemInformation.M4LightDamage = M4LightDamage;
			systemInformation.M4MediumDamage = M4MediumDamage;
			systemInformation.M4HeavyDamage = M4HeavyDamage;
			systemInformation.M4SniperDamage = M4SniperDamage;
			systemInformation.M4StandardDamage = M4StandardDamage;
			systemInformation.CalnoNexDamage = CalnoNexDamage;
			systemInformation.CalnoNexMedicDamage = CalnoNexMedicDamage;
			systemInformation.ValkyrieDamage = ValkyrieDamage;
			systemInformation.ValkyrieMedicDamage = ValkyrieMedicDamage;
			systemInformation.HeroBlastCommandoDamage = HeroBlastCommandoDamage;
			systemInformation.HeroBlastMedicDamage = HeroBlastMedicDamage;
			systemInformation.HeroBlastStandardDamage = HeroBlastStandardDamage;
            systemInformation.HeroBlastTitanDamage = HeroBlastTitanDamage;
            systemInformation.HeadbandMedicDamage = HeadbandMedicDamage;
			systemInformation.HeadbandZombieDamage = HeadbandZombieDamage;
            systemInformation.ServerDamageAmount = ServerDamageAmount;
            systemInformation.ServerHealAmount = ServerHealAmount;
            // The view model's SmgDamage maps to SmgStandardDamage here and back again in
            // LoadSystemInformation.
            systemInformation.SmgStandardDamage = SmgDamage;
            systemInformation.SmgMagazineSize = SmgMagazineSize;
            systemInformation.SmgReloadMode = SmgReloadMode;
			systemInformation.InvictusStandardDamage = InvictusStandardDamage;
			systemInformation.InvictusTitanDamage = InvictusTitanDamage;
			systemInformation.InvictusCommandoDamage = InvictusCommandoDamage;
			systemInformation.InvictusMedicDamage = InvictusMedicDamage;
            systemInformation.InvictusHalfTriggerEffectMode = InvictusHalfTriggerMode;
            systemInformation.InvictusGripTriggerEffectMode = InvictusGripTriggerMode;
            systemInformation.InvictusFlashlightEnabled = InvictusFlashlightEnabled;
            systemInformation.InvictusShieldEnabled = InvictusShieldEnabled;
			systemInformation.InvictusMagazineSize = InvictusMagazineSize;
			// Standard and long-range shotgun damage are written to IrShotgunLEDDamage and
			// IrShotgunLaserDamage; LoadSystemInformation reads them back through the same
			// pairing.
			systemInformation.IrShotgunLEDDamage = IrShotgunStandardDamage;
			systemInformation.IrShotgunLaserDamage = IrShotgunLongRangeDamage;
			systemInformation.IrShotgunMagazineSize = IrShotgunMagazineSize;
            systemInformation.IrShotgunSlamFireEnabled = IrShotgunSlamFireEnabled;
            systemInformation.IrSawDamage = IrSawDamage;
            systemInformation.AutoShootPeriodMedic = AutoShootPeriodMedic;
            systemInformation.AutoShootPeriodZombie = AutoShootPeriodZombie;
        }

		/// <summary>
		/// Assigns each property through its setter, so loaded values get the same sign rules and
		/// DamageUtility updates as user edits. For example, a stored CalnoNexMedicDamage of 20
		/// comes back as -20. If a setter throws, as Math.Abs does on a minimum value, the
		/// properties assigned before it keep their new values and the ones after it keep their old
		/// values.
		/// </summary>
		public void LoadSystemInformation(SystemInformation systemInformation)
		{
			PistolDamage = systemInformation.PistolDamage;
			M4LightDamage = systemInformation.M4LightDamage;
			M4MediumDamage = systemInformation.M4MediumDamage;
			M4HeavyDamage = systemInformation.M4HeavyDamage;
			M4SniperDamage = systemInformation.M4SniperDamage;
			M4StandardDamage = systemInformation.M4StandardDamage;
			CalnoNexDamage = systemInformation.CalnoNexDamage;
			CalnoNexMedicDamage = systemInformation.CalnoNexMedicDamage;
			ValkyrieDamage = systemInformation.ValkyrieDamage;
			ValkyrieMedicDamage = systemInformation.ValkyrieMedicDamage;
			HeroBlastCommandoDamage = systemInformation.HeroBlastCommandoDamage;
			HeroBlastMedicDamage = systemInformation.HeroBlastMedicDamage;
			HeroBlastStandardDamage = systemInformation.HeroBlastStandardDamage;
            HeroBlastTitanDamage = systemInformation.HeroBlastTitanDamage;
            HeadbandMedicDamage = systemInformation.HeadbandMedicDamage;
			HeadbandZombieDamage = systemInformation.HeadbandZombieDamage;
			InvictusStandardDamage = systemInformation.InvictusStandardDamage;
			InvictusTitanDamage = systemInformation.InvictusTitanDamage;
			InvictusCommandoDamage = systemInformation.InvictusCommandoDamage;
			InvictusMedicDamage = systemInformation.InvictusMedicDamage;
			InvictusFlashlightEnabled = systemInformation.InvictusFlashlightEnabled;
			InvictusShieldEnabled = systemInformation.InvictusShieldEnabled;
            // Grip and half trigger modes load in the reverse order from UpdateSystemInformation;
            // each setter touches only its own value, so the order has no effect on the result.
            InvictusGripTriggerMode = systemInformation.InvictusGripTriggerEffectMode;
            InvictusHalfTriggerMode = systemInformation.InvictusHalfTriggerEffectMode;
			InvictusMagazineSize = systemInformation.InvictusMagazineSize;
			IrShotgunStandardDamage = systemInformation.IrShotgunLEDDamage;
			IrShotgunLongRangeDamage = systemInformation.IrShotgunLaserDamage;
			IrShotgunMagazineSize = systemInformation.IrShotgunMagazineSize;
			IrShotgunSlamFireEnabled = systemInformation.IrShotgunSlamFireEnabled;
            IrSawDamage = systemInformation.IrSawDamage;
            ServerDamageAmount = systemInformation.ServerDamageAmount;
            ServerHealAmount = systemInformation.ServerHealAmount;
            // SmgStandardDamage is read back into SmgDamage, the reverse of the mapping in
            // UpdateSystemInformation.
            SmgDamage = systemInformation.SmgStandardDamage;
            SmgMagazineSize = systemInformation.SmgMagazineSize;
            SmgReloadMode = systemInformation.SmgReloadMode;
            AutoShootPeriodMedic = systemInformation.AutoShootPeriodMedic;
            AutoShootPeriodZombie = systemInformation.AutoShootPeriodZombie;
        }

        /// <summary>
        /// The absolute value is negated and cast back to short: 7 gives -7, -7 gives -7, and 0
        /// gives 0. The largest short, 32767, gives -32767, which fits in range. short.MinValue
        /// throws inside Math.Abs before the negation runs.
        /// </summary>
        private short GetNegativeValue(short value)
        {
            return (short)(-Math.Abs(value));
        }

        /// <summary>
        /// Returns the magnitude: -15 gives 15. It follows the same overflow rule as Math.Abs,
        /// which throws on short.MinValue.
        /// </summary>
        private short GetPositiveValue(short value)
        {
            return Math.Abs(value);
        }
    }
}
