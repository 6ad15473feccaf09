/*
 * Defines the abstract column types a data grid builds its cells from. Each column holds header,
 * style, size, sort and appearance settings as dependency properties. Subclasses turn those
 * settings into a FrameworkElementFactory through GenerateCellFactory. Settings that hold bindings
 * are kept in plain fields and report changes only through PropertyChanged. BindProperty ties a
 * property on a generated element back to a named property of the column itself. The command
 * column builds on it, so a cell's command, parameter and target come either from a
 * caller-supplied binding or from the column's own values.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;
using PelbeNo.Common.Extensions;

namespace PelbeNo.Windows.Controls
{
    /// <summary>
    /// Being a DependencyObject lets the column's own dependency properties serve as binding
    /// sources for the cells it generates; INotifyPropertyChanged covers the plain binding-valued
    /// properties, which the dependency property system does not track.
    /// </summary>
    public abstract class DataGridColumn : DependencyObject, INotifyPropertyChanged
    {
        #region Fields

        /// <summary>
        /// Created with DataGridColumn as its type argument, so the property selectors below name
        /// members of this class.
        /// </summary>
        private static readonly DependencyPropertyFactory<DataGridColumn> Factory = new DependencyPropertyFactory<DataGridColumn>();

        public static readonly DependencyProperty HeaderProperty = Factory.CreateProperty<object>(c => c.Header);
        public static readonly DependencyProperty HeaderStyleProperty = Factory.CreateProperty<Style>(c => c.HeaderStyle);
        public static readonly DependencyProperty CellStyleProperty = Factory.CreateProperty<Style>(c => c.CellStyle);
        /// <summary>
        /// Width and Height both start as GridLength.Auto unless set.
        /// </summary>
        public static readonly DependencyProperty WidthProperty = Factory.CreateProperty<GridLength>(c => c.Width, GridLength.Auto);
        /// <summary>
        /// With MinWidth at 0.0 and MaxWidth at Double.MaxValue, the default width range spans
        /// every non-negative double.
        /// </summary>
        public static readonly DependencyProperty MinWidthProperty = Factory.CreateProperty<double>(c => c.MinWidth, 0.0);
        public static readonly DependencyProperty MaxWidthProperty = Factory.CreateProperty<double>(c => c.MaxWidth, Double.MaxValue);
        public static readonly DependencyProperty HeightProperty = Factory.CreateProperty<GridLength>(c => c.Height, GridLength.Auto);
        public static readonly DependencyProperty SortMemberPathProperty = Factory.CreateProperty<string>(c => c.SortMemberPath);
        public static readonly DependencyProperty CanUserSortProperty = Factory.CreateProperty<bool>(c => c.CanUserSort, true);
        /// <summary>
        /// Nullable, so null is a separate state from Ascending or Descending.
        /// </summary>
        public static readonly DependencyProperty SortDirectionProperty = Factory.CreateProperty<ListSortDirection?>(c => c.SortDirection);
        public static readonly DependencyProperty ForegroundProperty = Factory.CreateProperty<Brush>(c => c.Foreground);
        /// <summary>
        /// Starts at 1.0.
        /// </summary>
        public static readonly DependencyProperty OpacityProperty = Factory.CreateProperty(c => c.Opacity, 1.0);

        /// <summary>
        /// These hold Binding objects rather than values, so they are ordinary fields; setting one
        /// goes through the property setters below, which raise PropertyChanged.
        /// </summary>
        private Binding _headerBinding;
        private BindingBase _foregroundBinding;
        private BindingBase _backgroundBinding;
        private BindingBase _visibilityBinding;

        #endregion

        #region Properties

        public object Header
        {
            get { return (object) GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }

        /// <summary>
        /// The setter raises PropertyChanged on every assignment, even when the new binding is the
        /// same instance.
        /// </summary>
        public Binding HeaderBinding
        {
            get => _headerBinding;
            set
            {
                _headerBinding = value;
                OnPropertyChanged<DataGridColumn>(c => c.HeaderBinding);
            }
        }

        public Style HeaderStyle
        {
            get { return (Style) GetValue(HeaderStyleProperty); }
            set { SetValue(HeaderStyleProperty, value); }
        }

        public Style CellStyle
        {
            get { return (Style) GetValue(CellStyleProperty); }
            set { SetValue(CellStyleProperty, value); }
        }

        public GridLength Width
        {
            get { return (GridLength) GetValue(WidthProperty); }
            set { SetValue(WidthProperty, value); }
        }

        public Double MinWidth
        {
            get { return (double) GetValue(MinWidthProperty); }
            set { SetValue(MinWidthProperty, value); }
        }

        public Double MaxWidth
        {
            get { return (double) GetValue(MaxWidthProperty); }
            set { SetValue(MaxWidthProperty, value); }
        }

        public GridLength Height
        {
            get { return (GridLength) GetValue(HeightProperty); }
            set { SetValue(HeightProperty, value); }
        }

        public string SortMemberPath
        {
            get { return (string) GetValue(SortMemberPathProperty); }
            set { SetValue(SortMemberPathProperty, value); }
        }

        public bool CanUserSort
        {
            get { return (bool) GetValue(CanUserSortProperty); }
            set { SetValue(CanUserSortProperty, value); }
        }

        public ListSortDirection? SortDirection
        {
            get { return (ListSortDirection?) GetValue(SortDirectionProperty); }
            set { SetValue(SortDirectionProperty, value); }
        }

        public Brush Foreground
        {
            get { return (Brush) GetValue(ForegroundProperty); }
            set { SetValue(ForegroundProperty, value); }
        }

        public double Opacity
        {
            get { return (double) GetValue(OpacityProperty); }
            set { SetValue(OpacityProperty, value); }
        }

        /// <summary>
        /// Virtual, so a subclass can override it; as with the two properties that follow, the
        /// event name comes from a selector written against DataGridBoundColumn.
        /// </summary>
        public virtual BindingBase ForegroundBinding
        {
            get => _foregroundBinding;
            set
            {
                _foregroundBinding = value;
                OnPropertyChanged<DataGridBoundColumn>(c => c.ForegroundBinding);
            }
        }

        public virtual BindingBase BackgroundBinding
        {
            get => _backgroundBinding;
            set
            {
                _backgroundBinding = value;
                OnPropertyChanged<DataGridBoundColumn>(c => c.BackgroundBinding);
            }
        }

        public virtual BindingBase VisibilityBinding
        {
            get => _visibilityBinding;
            set
            {
                _visibilityBinding = value;
                OnPropertyChanged<DataGridBoundColumn>(c => c.VisibilityBinding);
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Each concrete column returns the element factory that serves as the template for its
        /// cells.
        /// </summary>
        public abstract FrameworkElementFactory GenerateCellFactory();

        #endregion

        #region Event Implementations

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The event name comes from the GetName extension applied to the selector, so it follows
        /// the selected member instead of a hand-written string.
        /// </summary>
        protected void OnPropertyChanged<T>(Expression<Func<T, object>> propertySelector) => OnPropertyChanged(propertySelector.GetName());

        /// <summary>
        /// With no subscribers, the null-conditional call makes this a no-op.
        /// </summary>
        protected void OnPropertyChanged(string name) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));

        #endregion

        #region Protected Methods

        /// <summary>
        /// Creates a binding whose path is the selected member's name and whose source is this
        /// column, then attaches it to the factory. For example, binding
        /// TextBlock.ForegroundProperty with selector c =&gt; c.Foreground makes every element the
        /// factory creates track this column's Foreground, and later changes to the column flow to
        /// all of those cells.
        /// </summary>
        protected void BindProperty<T>(FrameworkElementFactory factory, DependencyProperty dependencyProperty, Expression<Func<T, object>> propertySelector)
        {
            Binding binding = new Binding(propertySelector.GetName());
            binding.Source = this;
            factory.SetBinding(dependencyProperty, binding);
        }

        #endregion
    }

    /// <summary>
    /// Adds Command, CommandParameter and CommandTarget, plus optional bindings that replace them,
    /// for columns whose cells invoke a command.
    /// </summary>
    public abstract class DataGridCommandColumn : DataGridColumn
    {
        #region Fields

        /// <summary>
        /// A separate factory typed to this subclass, so its selectors can reach the command
        /// members.
        /// </summary>
        private static readonly DependencyPropertyFactory<DataGridCommandColumn> Factory = new DependencyPropertyFactory<DataGridCommandColumn>();

        public static readonly DependencyProperty CommandProperty = Factory.CreateProperty(c => c.Command);
        public static readonly DependencyProperty CommandParameterProperty = Factory.CreateProperty(c => c.CommandParameter);
        public static readonly DependencyProperty CommandTargetProperty = Factory.CreateProperty(c => c.CommandTarget);

        /// <summary>
        /// A non-null binding here takes precedence over the matching dependency property when
        /// BindCommandParameters runs.
        /// </summary>
        private Binding _commandBinding;
        private Binding _commandParameterBinding;
        private Binding _commandTargetBinding;

        #endregion

        #region Properties

        public Binding CommandBinding
        {
            get => _commandBinding;
            set
            {
                _commandBinding = value;
                OnPropertyChanged<DataGridCommandColumn>(c => c.CommandBinding);
            }
        }

        public Binding CommandParameterBinding
        {
            get => _commandParameterBinding;
            set
            {
                _commandParameterBinding = value;
                OnPropertyChanged<DataGridCommandColumn>(c => c.CommandParameterBinding);
            }
        }

        public Binding CommandTargetBinding
        {
            get => _commandTargetBinding;
            set
            {
                _commandTargetBinding = value;
                OnPropertyChanged<DataGridCommandColumn>(c => c.CommandTargetBinding);
            }
        }

        public System.Windows.Input.ICommand Command
        {
            get => (System.Windows.Input.ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        public object CommandParameter
        {
            get => GetValue(CommandParameterProperty);
            set => SetValue(CommandParameterProperty, value);
        }

        public IInputElement CommandTarget
        {
            get => (IInputElement)GetValue(CommandTargetProperty);
            set => SetValue(CommandTargetProperty, value);
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// For each of the three target properties, the caller-supplied binding wins if one is set;
        /// otherwise the element binds to the column's own property through BindProperty. Example:
        /// CommandBinding is null and Command is set on the column, so every cell shares the
        /// column's Command. If CommandParameterBinding is set, each cell takes its parameter from
        /// that binding instead, typically resolved against the cell's data context. The binding
        /// fields are read only at call time, so they must be assigned before the factory is built;
        /// later changes do not reach a factory that already exists.
        /// </summary>
        protected void BindCommandParameters(FrameworkElementFactory factory, DependencyProperty commandProperty, DependencyProperty commandParameterProperty, DependencyProperty commandTargetProperty)
        {
            // The command is checked first, then the parameter and target, each on its own, so any
            // mix of explicit and column-level sources works.
            if (CommandBinding == null)
                BindProperty<DataGridCommandColumn>(factory, commandProperty, c => c.Command);
            else
                factory.SetBinding(commandProperty, CommandBinding);

            // A null CommandParameterBinding falls back to the column's CommandParameter value.
            if (CommandParameterBinding == null)
                BindProperty<DataGridCommandColumn>(factory, commandParameterProperty, c => c.CommandParameter);
            else
                factory.SetBinding(commandParameterProperty, CommandParameterBinding);

            // The same fallback applies to the target: without an explicit binding, the column's
            // CommandTarget is used.
            if (CommandTargetBinding == null)
                BindProperty<DataGridCommandColumn>(factory, commandTargetProperty, c => c.CommandTarget);
            else
                factory.SetBinding(commandTargetProperty, CommandTargetBinding);
        }

        #endregion
    }
}
