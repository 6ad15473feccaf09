/*
 * Colors a difficulty flag with a shared brush from BrushHelper. Each of the three known modes
 * gets a fixed brush, and the converter has no settable properties.
 */
using System.Windows.Media;
using PelbeNo.Common.Enums;
using PelbeNo.Windows.Helpers;

namespace PelbeNo.Windows.Converters
{
    public class DifficultyFlagToBrush : AbstractConverter<DifficultyFlag, Brush>
    {
        protected override Brush Convert(DifficultyFlag value)
        {
            switch (value)
            {
                case DifficultyFlag.EasyMode:
                    return BrushHelper.VeteranBrush;
                case DifficultyFlag.NormalMode:
                    return BrushHelper.EliteBrush;
                case DifficultyFlag.HardMode:
                    return BrushHelper.LegendaryBrush;
                // Any other DifficultyFlag value gets null rather than a fallback brush.
                default:
                    return null;
            }
            
        }
    }
}
