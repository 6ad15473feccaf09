/*
 * Holds one damage setting, with a type plus separate friendly and enemy values, and turns them
 * into the text shown for it. Each setter also names Display in its SetValue call, tying the text
 * to all three inputs. GetDisplay picks a format by Type, and GetDisplayDamage scales and pairs
 * the two values.
 */
using System;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Desktop.ViewModels
{
    public class DamageTypeV3ViewModel : BaseViewModel<DamageTypeV3ViewModel>
    {
        public DamageTypeV3ViewModel()
        {
        }

        /// <summary>
        /// Assigns through the property setters, so the values go through SetValue just as later
        /// edits do.
        /// </summary>
        public DamageTypeV3ViewModel(DamageTypeV3 type, int friendlyValue, int enemyValue)
        {
            Type = type;
            FriendlyValue = friendlyValue;
            EnemyValue = enemyValue;
        }

        public int FriendlyValue
        {
            get => GetValue(c => c.FriendlyValue);
            set => SetValue(c => c.FriendlyValue, value, c => c.Display);
        }

        public int EnemyValue
        {
            get => GetValue(c => c.EnemyValue);
            set => SetValue(c => c.EnemyValue, value, c => c.Display);
        }

        public DamageTypeV3 Type
        {
            get => GetValue(c => c.Type);
            set => SetValue(c => c.Type, value, c => c.Display);
        }

        public string Display
        {
            get => GetDisplay();
        }

        /// <summary>
        /// Example: Ammo5 with friendly 1 and enemy 2 gives "5 / 10 Ammo", and Damage5 with
        /// friendly 2 and enemy 0 gives "10".
        /// </summary>
        private string GetDisplay()
        {
            switch (Type)
            {
                case DamageTypeV3.Ammo: return (GetDisplayDamage(1) + " Ammo");
                case DamageTypeV3.Ammo5: return (GetDisplayDamage(5) + " Ammo");
                case DamageTypeV3.Damage1: return (GetDisplayDamage(1));
                case DamageTypeV3.Damage5: return (GetDisplayDamage(5));
                case DamageTypeV3.Damage10: return (GetDisplayDamage(10));
                case DamageTypeV3.Damage25: return (GetDisplayDamage(25));
                // Only whether each value is zero matters here, and with both zero the result is
                // an empty string.
                case DamageTypeV3.ReviveKill:
                    if (EnemyValue == 0)
                        return (FriendlyValue == 0) ? "" : "Revive";
                    else if (FriendlyValue == 0)
                        return "Eliminate";
                    else
                        return ("Revive / Eliminate");
                case DamageTypeV3.Stun: return (GetDisplayDamage(1) + "ms stun");
                // A DamageTypeV3 value with no case here makes reading Display throw, so a new
                // enum member needs its own case.
                default:
                    throw new ArgumentOutOfRangeException(nameof(Type));
            }
        }

        /// <summary>
        /// A side shows only when the other is zero, friendly comes first when both are set, and
        /// both zero yields "0".
        /// </summary>
        private string GetDisplayDamage(int multiplier)
        {
            if (FriendlyValue == 0)
                return String.Format("{0}", EnemyValue * multiplier);
            else if (EnemyValue == 0)
                return String.Format("{0}", FriendlyValue * multiplier);
            else
                return String.Format("{0} / {1}", FriendlyValue * multiplier, EnemyValue * multiplier);
        }
    }
}
