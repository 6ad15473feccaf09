/*
 * Abstract base for the path icon controls, turning a normal brush pair (Fill, Stroke) and an
 * optional hover pair (HoverFill, HoverStroke) into the brushes actually used, CalculatedFill and
 * CalculatedStroke. Changes to any of the four inputs, as well as mouse enter and mouse leave, all
 * run one recalculation, so the calculated pair always reflects the current brushes and pointer
 * state. The static constructor registers every property through Factory, so the inputs carry a
 * change callback and the outputs do not.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace PelbeNo.Windows.Controls.Paths
{
    public abstract class PathControl : StyledControl<PathControl>
    {
        public static readonly DependencyProperty FillProperty;
        public static readonly DependencyProperty StrokeProperty;
        public static readonly DependencyProperty HoverFillProperty;
        public static readonly DependencyProperty HoverStrokeProperty;

        /// <summary>
        /// Outputs written only by the recalculation; they are not meant to be set by callers,
        /// because the next input change or mouse event overwrites them.
        /// </summary>
        public static readonly DependencyProperty CalculatedFillProperty;
        public static readonly DependencyProperty CalculatedStrokeProperty;

        public static readonly DependencyProperty StrokeThicknessProperty;

        /// <summary>
        /// Protected because the class is abstract and only concrete icon types construct it.
        /// </summary>
        protected PathControl()
        {
            // Icons are decorative, so keyboard Tab navigation skips them.
            IsTabStop = false;
        }

        public Brush Fill
        {
            get => (Brush)GetValue(FillProperty);
            set => SetValue(FillProperty, value);
        }

        public Brush Stroke
        {
            get => (Brush)GetValue(StrokeProperty);
            set => SetValue(StrokeProperty, value);
        }

        public Brush HoverFill
        {
            get => (Brush)GetValue(HoverFillProperty);
            set => SetValue(HoverFillProperty, value);
        }

        public Brush HoverStroke
        {
            get => (Brush)GetValue(HoverStrokeProperty);
            set => SetValue(HoverStrokeProperty, value);
        }

        public Brush CalculatedFill
        {
            get => (Brush)GetValue(CalculatedFillProperty);
            set => SetValue(CalculatedFillProperty, value);
        }

        public Brush CalculatedStroke
        {
            get => (Brush)GetValue(CalculatedStrokeProperty);
            set => SetValue(CalculatedStrokeProperty, value);
        }

        public double StrokeThickness
        {
            get => (double)GetValue(StrokeThicknessProperty);
            set => SetValue(StrokeThicknessProperty, value);
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);

            // Recomputes after the base handler so the brushes follow the pointer leaving the
            // control.
            UpdatedCalculatedFillStroke();
        }

        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);

            UpdatedCalculatedFillStroke();
        }

        /// <summary>
        /// Picks the hover brushes while the mouse is over the control, falling back to the normal
        /// ones when no hover brush is set. Example: Fill red, HoverFill null, mouse over, so
        /// CalculatedFill is red; with HoverFill blue, it is blue while hovering and red otherwise.
        /// </summary>
        private void UpdatedCalculatedFillStroke()
        {
            Brush hoverFill = HoverFill ?? Fill;
            Brush hoverStroke = HoverStroke ?? Stroke;

            CalculatedFill = IsMouseOver ? hoverFill : Fill;
            CalculatedStroke = IsMouseOver ? hoverStroke : Stroke;
        }

        static PathControl()
        {
            // Each input property passes the recalculation as its change callback, so setting Fill
            // at runtime updates CalculatedFill immediately.
            FillProperty = Factory.CreateProperty(c => c.Fill, c => c.UpdatedCalculatedFillStroke());
            StrokeProperty = Factory.CreateProperty(c => c.Stroke, c => c.UpdatedCalculatedFillStroke());
            HoverFillProperty = Factory.CreateProperty(c => c.HoverFill, c => c.UpdatedCalculatedFillStroke());
            HoverStrokeProperty = Factory.CreateProperty(c => c.HoverStroke, c => c.UpdatedCalculatedFillStroke());

            // Registered without a callback, so writing them during recalculation does not trigger
            // another recalculation.
            CalculatedFillProperty = Factory.CreateProperty(c => c.CalculatedFill);
            CalculatedStrokeProperty = Factory.CreateProperty(c => c.CalculatedStroke);

            // No default argument is passed, and thickness is not part of the hover calculation.
            StrokeThicknessProperty = Factory.CreateProperty(c => c.StrokeThickness);
        }
    }
}
