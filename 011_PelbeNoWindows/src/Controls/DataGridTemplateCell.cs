/*
 * Hosts a template-driven cell whose editing content lives in a ContentPresenter named
 * "CellEditingTemplatePresenter". Its properties are normally filled by bindings that
 * DataGridTemplateColumn sets on the factory it builds. DataGridRow uses DisplayMode to decide
 * whether to bind the cell's visibility to row selection and mouse-over. The row's
 * FocusFirstEditableCell and FocusLastEditableCell reach the cell's content through
 * FocusEditRegion.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using PelbeNo.Windows.Enums;

namespace PelbeNo.Windows.Controls
{
    public class DataGridTemplateCell : DataGridCell
    {
        protected static readonly DependencyPropertyFactory<DataGridTemplateCell> Factory = new DependencyPropertyFactory<DataGridTemplateCell>();

        public static readonly DependencyProperty CellTemplateProperty = Factory.CreateProperty(c => c.CellTemplate);
        public static readonly DependencyProperty CellEditingTemplateProperty = Factory.CreateProperty(c => c.CellEditingTemplate);
        /// <summary>
        /// Defaults to Always. Only MouseOverAndEdit makes DataGridRow hide the cell until the row
        /// is selected or hovered.
        /// </summary>
        public static readonly DependencyProperty DisplayModeProperty = Factory.CreateProperty(c => c.DisplayMode, DataCellDisplayMode.Always);
        
        #region Properties

        /// <summary>
        /// Gets or sets the cell template.
        /// </summary>
        /// <value>The cell template.</value>
        public DataTemplate CellTemplate
        {
            get { return (DataTemplate)GetValue(CellTemplateProperty); }
            set { SetValue(CellTemplateProperty, value); }
        }

        /// <summary>
        /// Gets or sets the cell editing template.
        /// </summary>
        /// <value>The cell editing template.</value>
        public DataTemplate CellEditingTemplate
        {
            get { return (DataTemplate)GetValue(CellEditingTemplateProperty); }
            set { SetValue(CellEditingTemplateProperty, value); }
        }

        public DataCellDisplayMode DisplayMode
        {
            get { return (DataCellDisplayMode)GetValue(DisplayModeProperty); }
            set { SetValue(DisplayModeProperty, value); }
        }
        
        #endregion

        static DataGridTemplateCell()
        {
            // Points the default style key at this type so the cell's own theme style and template
            // are used.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DataGridTemplateCell), new FrameworkPropertyMetadata(typeof(DataGridTemplateCell)));
        }

        /// <summary>
        /// Builds the visual tree for the cell when a new template is assigned
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            var editPresenter = GetTemplateChild<ContentPresenter>("CellEditingTemplatePresenter");
            // Marking the release as handled stops the click inside the editor from bubbling to
            // DataGridRow's OnMouseLeftButtonUp, which would otherwise publish a selection toggle
            // request.
            editPresenter.MouseLeftButtonUp += (sender, args) => args.Handled = true;
        }

        public override void FocusEditRegion()
        {
            var parent = GetTemplateChild<ContentPresenter>("CellEditingTemplatePresenter");
            // An empty presenter means no editing content has been built, so there is nothing to
            // focus.
            if (VisualTreeHelper.GetChildrenCount(parent) == 0)
            {
                return;
            }

            var child = VisualTreeHelper.GetChild(parent, 0);
            var comboBox = child as ComboBox;
            if (comboBox != null)
            {
                // A ComboBox also has its list opened. It is not a Panel, so it then falls through
                // and gets keyboard focus at the end.
                comboBox.IsDropDownOpen = true;
            }

            var panel = child as Panel;
            if (panel != null)
            {
                // In a Panel, the first visible child gets focus. If none is visible, the Panel
                // itself is focused below.
                var underlyingChild = panel.Children
                                           .Cast<UIElement>()
                                           .FirstOrDefault(x => x.IsVisible);
                if (underlyingChild != null)
                {
                    underlyingChild.Focus();
                    return;
                }
            }

            var element = child as UIElement;
            if (element != null)
            {
                element.Focus();
            }
        }
    }
}
