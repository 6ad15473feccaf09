/*
 * Settings page for weapon damage and timing values. Every setter normalises its value, stores it
 * through SetValue and writes it straight to the matching static DamageUtility member, so the page
 * and DamageUtility hold the same numbers. Most values are forced non-negative with Math.Abs,
 * while the three medic damages are forced to zero or below. LoadSystemInformation and the reset
 * command fill the page through these same setters, and UpdateSystemInformation copies the current
 * values back into a SystemInformation object.
 */
using System;
using System.Linq.Expressions;
using System.Windows.Input;
using TalroDor.Common.Helpers;
using TalroDor.Data;
using PelbeNo.Common.Languages;
using PelbeNo.Windows.Commands;

namespace TalroDor.Desktop.ViewModels {
    public class DamagePageViewModel : IceSubPageViewModel<DamagePageViewModel> {


        /// <summary>
        /// The constructor only wires the reset command; property values come from
        /// LoadSystemInformation or from the reset.
        /// </summary>
        public DamagePageViewModel() {
            ResetDamageToDefaultsCommand = new RelayCommand(delegate { ResetDamageToDefaults(); });
        }

        public int RespawnBoxDelaySeconds {
            get => GetValue<int>(c => c.RespawnBoxDelaySeconds);
            set {
                // Math.Abs turns -5 into 5. int.MinValue has no positive int, so Math.Abs throws
                // OverflowException for it, as the short overload does for short.MinValue in the
                // damage setters.
                var setValue = Math.Abs(value);
                SetValue(c => c.RespawnBoxDelaySeconds, setValue);
                DamageUtility.RespawnBoxDelaySeconds = setValue;
            }
        }

        /// <summary>
        /// Milliseconds here, unlike the seconds-based respawn delay above, but the same
        /// non-negative rule applies.
        /// </summary>
        public int AfterDamageInvulnerabilityMilliseconds {
            get => GetValue<int>(c => c.AfterDamageInvulnerabilityMilliseconds);
            set {
                var setValue = Math.Abs(value);
                SetValue(c => c.AfterDamageInvulnerabilityMilliseconds, setValue);
                DamageUtility.AfterDamageInvulnerabilityMilliseconds = setValue;
            }
        }

        /// <summary>
        /// Page title, taken from the localized DisplayResources.
        /// </summary>
        public override string DisplayName => DisplayResources.Damage;

        /// <summary>
        /// The medic and zombie auto-shoot periods are handled in the same way as the other values:
        /// absolute value, stored, then pushed to DamageUtility.
        /// </summary>
        public int AutoShootPeriodMedic {
            get => GetValue<int>(c => c.AutoShootPeriodMedic);
            set {
                var setValueMedic = Math.Abs(value);
                SetValue(c => c.AutoShootPeriodMedic, setValueMedic);
                DamageUtility.AutoShootPeriodMedic = setValueMedic;
            }
        }

        public int AutoShootPeriodZombie {
            get => GetValue<int>(c => c.AutoShootPeriodZombie);
            set {
                var setValueZombie = Math.Abs(value);
                SetValue(c => c.AutoShootPeriodZombie, setValueZombie);
                DamageUtility.AutoShootPeriodZombie = setValueZombie;
            }
        }

        /// <summary>
        /// Math.Abs has a short overload, so the damage value stays short without a cast.
        /// </summary>
        public short M4StandardDamage {
            get => GetValue<short>(c => c.M4StandardDamage);
            set {
                var setValue = Math.Abs(value);
                SetValue(c => c.M4StandardDamage, setValue);
                DamageUtility.M4StandardDamage = setValue;
            }
        }

        public short M4HeavyDamage {
            get => GetValue<short>(c => c.M4HeavyDamage);
            set {
                var setValue = Math.Abs(value);
                SetValue(c => c.M4HeavyDamage, setValue);
                DamageUtility.M4HeavyDamage = setValue;
            }
        }

        public short M4LightDamage {
            get => GetValue<short>(c => c.M4LightDamage);
            set {
                var setValue = Math.Abs(value);
                SetValue(c => c.M4LightDamage, setValue);
                DamageUtility.M4LightDamage = setValue;
            }
        }

        public short M4MediumDamage {
            get => GetValue<short>(c => c.M4MediumDamage);
            set {
                var setValue = Math.Abs(value);
                SetValue(c => c.M4MediumDamage, setValue);
                DamageUtility.M4MediumDamage = setValue;
            }
        }

        public short M4SniperDamage {
            get => GetValue<short>(c => c.M4SniperDamage);
            set {
                var setValue = Math.Abs(value);
                SetValue(c => c.M4SniperDamage, setValue);
                DamageUtility.M4SniperDamage = setValue;
            }
        }

        public short CalnoNexDamage {
            get => GetValue<short>(c => c.CalnoNexDamage);
            set {
                var setValue = Math.Abs(value);
                SetValue(c => c.CalnoNexDamage, setValue);
                DamageUtility.CalnoNexDamage = setValue;
            }
        }

        /// <summary>
        /// Kept at zero or below: both 30 and -30 are stored here and in DamageUtility as -30.
        /// </summary>
        public short CalnoNexMedicDamage {
            get => GetValue<short>(c => c.CalnoNexMedicDamage);
            set {
                var setValue = GetNegativeValue(value);
                SetValue(c => c.CalnoNexMedicDamage, setValue);
                DamageUtility.CalnoNexMedicDamage = setValue;
            }
        }

        public short PistolDamage {
            get => GetValue<short>(c => c.PistolDamage);
            set {
                var setValue = Math.Abs(value);
                SetValue(c => c.PistolDamage, setValue);
                DamageUtility.PistolDamage = setValue;
            }
        }

        /// <summary>
        /// Zombie headband damage stays positive, while the medic headband value below is kept
        /// negative.
        /// </summary>
        public short HeadbandZombieDamage {
            get => GetValue<short>(c => c.HeadbandZombieDamage);
            set {
                var setValue = Math.Abs(value);
                SetValue(c => c.HeadbandZombieDamage, setValue);
                DamageUtility.HeadbandZombieDamage = setValue;
            }
        }

        /// <summary>
        /// Same negative rule as CalnoNexMedicDamage.
        /// </summary>
        public short HeadbandMedicDamage {
            get => GetValue<short>(c => c.HeadbandMedicDamage);
            set {
                var setValue = GetNegativeValue(value);
                SetValue(c => c.HeadbandMedicDamage, setValue);
                DamageUtility.HeadbandMedicDamage = setValue;
            }
        }

        /// <summary>
        /// The four HeroBlast values follow the non-negative rule, except HeroBlastMedicDamage,
        /// which is kept negative.
        /// </summary>
        public short HeroBlastCommandoDamage {
            get => GetValue<short>(c => c.HeroBlastCommandoDamage);
            set {
                var setValue = Math.Abs(value);
                SetValue(c => c.HeroBlastCommandoDamage, setValue);
                DamageUtility.HeroBlastCommandoDamage = setValue;
            }
        }

        public short HeroBlastTitanDamage {
            get => GetValue<short>(c => c.HeroBlastTitanDamage);
            set {
                var setValue = Math.Abs(value);
                SetValue(c => c.HeroBlastTitanDamage, setValue);
                DamageUtility.HeroBlastTitanDamage = setValue;
            }
        }

        public short HeroBlastMedicDamage {
            get => GetValue<short>(c => c.HeroBlastMedicDamage);
            set {
                var setValue = GetNegativeValue(value);
                SetValue(c => c.HeroBlastMedicDamage, setValue);
                DamageUtility.HeroBlastMedicDamage = setValue;
            }
        }

        public short HeroBlastStandardDamage {
            get => GetValue<short>(c => c.HeroBlastStandardDamage);
            set {
                var setValue = Math.Abs(value);
                SetValue(c => c.HeroBlastStandardDamage, setValue);
                DamageUtility.HeroBlastStandardDamage = setValue;
            }
        }

        /// <summary>
        /// Holds the reset action wired in the constructor; the setter lets the command be
        /// replaced.
        /// </summary>
        public ICommand ResetDamageToDefaultsCommand {
            get => GetValue<ICommand>(c => c.ResetDamageToDefaultsCommand);
            set => SetValue(c => c.ResetDamageToDefaultsCommand, value);
        }


        /// <summary>
        /// Copies the page's values rather than DamageUtility's; the two match because every setter
        /// writes to both.
        /// </summary>
        public void UpdateSystemInformation(SystemInformation systemInformation) {
            systemInformation.PistolDamage = PistolDamage;
            systemInformation.M4LightDamage = M4LightDamage;
            systemInformation.M4MediumDamage = M4MediumDamage;
            systemInformation.M4HeavyDamage = M4HeavyDamage;
            systemInformation.M4SniperDamage = M4SniperDamage;
            systemInformation.M4StandardDamage = M4StandardDamage;

            systemInformation.CalnoNexDamage = CalnoNexDamage;
            // Medic values copied out are already negative, because their setters enforce the
            // sign.
            systemInformation.CalnoNexMedicDamage = CalnoNexMedicDamage;

            systemInformation.HeroBlastCommandoDamage = HeroBlastCommandoDamage;
            systemInformation.HeroBlastMedicDamage = HeroBlastMedicDamage;
            systemInformation.HeroBlastStandardDamage = HeroBlastStandardDamage;
            systemInformation.HeroBlastTitanDamage = HeroBlastTitanDamage;

            systemInformation.HeadbandMedicDamage = HeadbandMedicDamage;
            systemInformation.HeadbandZombieDamage = HeadbandZombieDamage;


            systemInformation.RespawnBoxDelaySeconds = RespawnBoxDelaySeconds;
            systemInformation.AfterDamageInvulnerabilityMilliseconds = AfterDamageInvulnerabilityMilliseconds;

            systemInformation.AutoShootPeriodMedic = AutoShootPeriodMedic;
            systemInformation.AutoShootPeriodZombie = AutoShootPeriodZombie;
        }

        /// <summary>
        /// Assignments go through the property setters, so loaded values are normalised, with a
        /// stored positive medic damage coming back negative. As a side effect, each value is also
        /// pushed into DamageUtility.
        /// </summary>
        public void LoadSystemInformation(SystemInformation systemInformation) {
            PistolDamage = systemInformation.PistolDamage;
            M4LightDamage = systemInformation.M4LightDamage;
            M4MediumDamage = systemInformation.M4MediumDamage;
            M4HeavyDamage = systemInformation.M4HeavyDamage;
            M4SniperDamage = systemInformation.M4SniperDamage;
            M4StandardDamage = systemInformation.M4StandardDamage;

            CalnoNexDamage = systemInformation.CalnoNexDamage;
            CalnoNexMedicDamage = systemInformation.CalnoNexMedicDamage;

            HeroBlastCommandoDamage = systemInformation.HeroBlastCommandoDamage;
            HeroBlastMedicDamage = systemInformation.HeroBlastMedicDamage;
            HeroBlastStandardDamage = systemInformation.HeroBlastStandardDamage;
            HeroBlastTitanDamage = systemInformation.HeroBlastTitanDamage;

            HeadbandMedicDamage = systemInformation.HeadbandMedicDamage;
            HeadbandZombieDamage = systemInformation.HeadbandZombieDamage;

            // Timing values load with the damages, so one SystemInformation object carries the
            // whole page.
            RespawnBoxDelaySeconds = systemInformation.RespawnBoxDelaySeconds;
            AfterDamageInvulnerabilityMilliseconds = systemInformation.AfterDamageInvulnerabilityMilliseconds;

            AutoShootPeriodMedic = systemInformation.AutoShootPeriodMedic;
            AutoShootPeriodZombie = systemInformation.AutoShootPeriodZombie;
        }

        /// <summary>
        /// Math.Abs(short) returns short, but unary minus promotes it to int, hence the cast back;
        /// 12 and -12 both give -12. For short.MinValue, Math.Abs throws OverflowException before
        /// the negation.
        /// </summary>
        private short GetNegativeValue(short value) {
            var reSetValue = -Math.Abs(value);
            return (short) reSetValue;
        }

        private void ResetDamageToDefaults() {
            // ResetSettings must run first so that the reads below see the defaults. Each
            // assignment then passes its default through the setter, which writes it back to
            // DamageUtility unchanged unless it breaks that property's sign rule.
            DamageUtility.ResetSettings();
            PistolDamage = DamageUtility.PistolDamage;
            M4LightDamage = DamageUtility.M4LightDamage;
            M4MediumDamage = DamageUtility.M4MediumDamage;
            M4HeavyDamage = DamageUtility.M4HeavyDamage;
            M4SniperDamage = DamageUtility.M4SniperDamage;
            M4StandardDamage = DamageUtility.M4StandardDamage;

            CalnoNexDamage = DamageUtility.CalnoNexDamage;
            CalnoNexMedicDamage = DamageUtility.CalnoNexMedicDamage;

            HeroBlastCommandoDamage = DamageUtility.HeroBlastCommandoDamage;
            HeroBlastTitanDamage = DamageUtility.HeroBlastTitanDamage;
            HeroBlastMedicDamage = DamageUtility.HeroBlastMedicDamage;
            HeroBlastStandardDamage = DamageUtility.HeroBlastStandardDamage;

            HeadbandZombieDamage = DamageUtility.HeadbandZombieDamage;
            HeadbandMedicDamage = DamageUtility.HeadbandMedicDamage;

            RespawnBoxDelaySeconds = DamageUtility.RespawnBoxDelaySeconds;
            AfterDamageInvulnerabilityMilliseconds = DamageUtility.AfterDamageInvulnerabilityMilliseconds;

            AutoShootPeriodMedic = DamageUtility.AutoShootPeriodMedic;
            AutoShootPeriodZombie = DamageUtility.AutoShootPeriodZombie;
        }
    }
}
