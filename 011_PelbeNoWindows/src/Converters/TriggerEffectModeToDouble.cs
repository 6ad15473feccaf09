/*
 * Maps each TriggerEffectMode to a double. It uses the optional property for that mode and falls
 * back to the required Default when that property is unset.
 */
using System;
using PelbeNo.Common.Enums;

namespace PelbeNo.Windows.Converters
{
    public class TriggerEffectModeToDouble : AbstractConverter<TriggerEffectMode, double>
    {
        public double Default { get; set; }
        public double? None { get; set; }
        public double? Laser { get; set; }
        public double? Flashlight { get; set; }
        public double? Class { get; set; }
        public double? Shield { get; set; }
        public double? TwoHand { get; set; }

        protected override double Convert(TriggerEffectMode value)
        {
            switch (value)
            {
                // Mode0 and None share the None property. For example, with Default = 1 and Laser
                // = 0.5, Laser yields 0.5 and Shield yields 1.
                case TriggerEffectMode.Mode0:
                case TriggerEffectMode.None: return None ?? Default;
                case TriggerEffectMode.Laser: return Laser ?? Default;
                case TriggerEffectMode.Flashlight: return Flashlight ?? Default;
                case TriggerEffectMode.Class: return Class ?? Default;
                case TriggerEffectMode.Shield: return Shield ?? Default;
                case TriggerEffectMode.TwoHand: return TwoHand ?? Default;
                // Modes outside this list throw rather than returning Default.
                default: throw new ArgumentOutOfRangeException("value", value, "Invalid Trigger mode");
            }
        }
    }
}
