/*
 * Lays children out in columns. In order, a child no wider than the width still free opens a new
 * column, and any other child is stacked under the column that is currently shortest.
 * MeasureOverride and ArrangeOverride each rebuild this grouping with the same rules, so a change
 * to one must be copied into the other, and arrange reads the DesiredSize values that measure set.
 * Width left over after the columns open becomes spacing between them, capped by MaxColumnSpacing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace PelbeNo.Windows.Controls;

public class FillWrapPanel : Panel
{
    /// <summary>
    /// A collection of utility methods used by dependency properties registered by this library.
    /// </summary>
    protected static readonly DependencyPropertyFactory<FillWrapPanel> Factory = new();

    /// <summary>
    /// Specifies the <see cref="MaxColumnSpacing"/> for the <see cref="FillWrapPanel"/>.
    /// </summary>
    public static readonly DependencyProperty MaxColumnSpacingProperty =
        Factory.CreateProperty(c => c.MaxColumnSpacing, 100.0);

    /// <summary>
    /// Cap on the gap between neighbouring columns; it is 100 by default through the factory call
    /// above.
    /// </summary>
    public double MaxColumnSpacing
    {
        get => (double)GetValue(MaxColumnSpacingProperty);
        set => SetValue(MaxColumnSpacingProperty, value);
    }

    protected override Size MeasureOverride(Size availableSize)
    {
        if (InternalChildren.Count == 0)
            return new Size(double.IsInfinity(availableSize.Width) ? 0 : availableSize.Width,
                double.IsInfinity(availableSize.Height) ? 0 : availableSize.Height);

        var columns = new List<FillColumn>();
        var width = availableSize.Width;
        foreach (UIElement child in InternalChildren)
        {
            // Each child is measured against the full available size rather than the width still
            // free, so its DesiredSize is its natural width.
            child.Measure(availableSize);

            // Example: with 300 available, children 100, 100 and 150 wide open two columns and
            // leave 100, so the third child goes under the shorter of those two columns.
            if (width >= child.DesiredSize.Width)
            {
                var column = new FillColumn();
                column.AddChild(child);
                columns.Add(column);
                width -= column.Size.Width;
                continue;
            }

            //Find the shortest column.
            var shortestColumn = columns
                .OrderBy(x => x.Size.Height)
                .FirstOrDefault();

            shortestColumn?.AddChild(child);
        }

        var totalWidth = availableSize.Width;
        // The reported height is the larger of the finite available height and the tallest column.
        var measuredHeight = Math.Max(double.IsPositiveInfinity(availableSize.Height)
            ? 0
            : availableSize.Height, columns.Select(x => x.Size.Height).DefaultIfEmpty(0).Max());

        return new Size(totalWidth, measuredHeight);
    }

    protected override Size ArrangeOverride(Size finalSize)
    {
        if (InternalChildren.Count == 0)
            return new Size(double.IsInfinity(finalSize.Width) ? 0 : finalSize.Width, double.IsInfinity(finalSize.Height) ? 0 : finalSize.Height);

        var columns = new List<FillColumn>();
        var width = finalSize.Width;
        foreach (UIElement child in InternalChildren)
        {
            if (width >= child.DesiredSize.Width)
            {
                var column = new FillColumn();
                column.AddChild(child);
                columns.Add(column);
                width -= column.Size.Width;
                continue;
            }

            //Find the shortest column.
            var shortestColumn = columns
                .OrderBy(x => x.Size.Height)
                .FirstOrDefault();

            shortestColumn?.AddChild(child);
        }

        // Example: 500 wide with columns 100, 120 and 80 leaves 200 over two gaps, and min(100,
        // 100) = 100, so the columns start at x 0, 200 and 420. The result is truncated to a whole
        // number, and a single column gets no spacing.
        var colSpacing = (int)(Math.Min(columns.Count > 1 ? width / (columns.Count - 1) : 0, MaxColumnSpacing));
        var x = 0.0;
        foreach (var column in columns)
        {
            var y = 0.0;
            foreach (var child in column.Children)
            {
                child.Arrange(new Rect(x, y, child.DesiredSize.Width, child.DesiredSize.Height));
                y += child.DesiredSize.Height;
            }

            x += colSpacing + column.Size.Width;
        }

        return finalSize;
    }

    /// <summary>
    /// Tracks one column's children, its height as the sum of their desired heights and its width
    /// as the widest of them.
    /// </summary>
    private class FillColumn
    {
        public Size Size;

        public List<UIElement> Children { get; set; }

        public FillColumn()
        {
            Children = new List<UIElement>();
        }

        public Size GetSizeAfterChildAdd(UIElement child)
        {
            return new Size(Math.Max(Size.Width, child.DesiredSize.Width), Size.Height + child.DesiredSize.Height);
        }

        public void AddChild(UIElement child)
        {
            Children.Add(child);
            Size.Height += child.DesiredSize.Height;
            Size.Width = Math.Max(Size.Width, child.DesiredSize.Width);
        }
    }
}
