/*
 * Shows or disables a scrollbar depending on how a double compares with a set threshold. It passes
 * Compare, the value and CompareTo to CompareExtensions.CompareValues and returns one of two
 * settable results.
 */
using System.Windows.Controls;
using PelbeNo.Common.Enums;
using PelbeNo.Windows.Extensions;

namespace PelbeNo.Windows.Converters
{
    public class DoubleToScrollbarVisibility : AbstractConverter<double, ScrollBarVisibility>
    {
        /// <summary>
        /// These defaults make a true comparison show the scrollbar when needed (Auto) and a false
        /// one turn it off. Both can be overridden on each instance.
        /// </summary>
        public DoubleToScrollbarVisibility()
        {
            TrueResult = ScrollBarVisibility.Auto;
            FalseResult = ScrollBarVisibility.Disabled;
        }

        public Compare Compare { get; set; }
        public double CompareTo { get; set; }

        public ScrollBarVisibility TrueResult { get; set; }
        public ScrollBarVisibility FalseResult { get; set; }
        
        protected override ScrollBarVisibility Convert(double value)
        {
            return CompareExtensions.CompareValues(Compare, value, CompareTo) 
                ? TrueResult 
                : FalseResult;

        }
    }
}
