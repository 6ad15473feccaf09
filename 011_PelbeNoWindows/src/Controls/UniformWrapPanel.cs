/*
 * Lays children out in a fixed number of equal-width columns and deals them out round-robin. With
 * two columns, the first, third and fifth children stack in the left column. MeasureOverride and
 * ArrangeOverride walk the children in the same order, and the arrange pass uses each child's
 * DesiredSize from the measure pass.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace PelbeNo.Windows.Controls
{
    public class UniformWrapPanel : WrapPanel
    {
        public static readonly DependencyProperty ColumnsProperty =
            DependencyProperty.Register(nameof(Columns), typeof(int), typeof(UniformWrapPanel), new PropertyMetadata(1));

        public int Columns
        {
            get { return (int)GetValue(ColumnsProperty); }
            // The CLR setter keeps the count at 1 or more, and the registered default is also 1.
            set { SetValue(ColumnsProperty, Math.Max(value, 1)); }
        }

        protected override Size MeasureOverride(Size constraint)
        {
            var perRow = Enumerable.Repeat<double>(0, Columns).ToList();
            var newConstraintWidth = (constraint.Width / Columns);
            var index = 0;

            foreach (UIElement child in InternalChildren)
            {
                child.Measure(new Size(newConstraintWidth, double.PositiveInfinity));

                // perRow holds one running height per column, not per row. The panel's desired
                // height is the tallest column.
                perRow[index] += child.DesiredSize.Height;
                if (++index >= Columns)
                    index = 0;
            }

            return new Size(constraint.Width, perRow.Max());
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            var perRow = Enumerable.Repeat<double>(0, Columns).ToList();
            var newWidth = (finalSize.Width / Columns);
            var index = 0;

            foreach (UIElement child in InternalChildren)
            {
                // Each child goes at its column's left edge, below the children already placed in
                // that column.
                child.Arrange(new Rect(new Point(newWidth * index, perRow[index]), new Size(newWidth, child.DesiredSize.Height)));

                perRow[index] += child.DesiredSize.Height;
                if (++index >= Columns)
                    index = 0;
            }

            return new Size(finalSize.Width, perRow.Max() + 100);
        }
    }
}
