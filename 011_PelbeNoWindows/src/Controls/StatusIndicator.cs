/*
 * A styled control exposing a fill brush and the three ICommandSource members as dependency
 * properties, with no logic of its own. Its property factory and default style key both come from
 * StyledControl<StatusIndicator>.
 */
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace PelbeNo.Windows.Controls
{
    public class StatusIndicator : StyledControl<StatusIndicator>, ICommandSource
    {
        /// <summary>
        /// Reading the inherited Factory here first triggers the static constructor of
        /// StyledControl&lt;StatusIndicator&gt;, so the factory exists before these registrations
        /// run.
        /// </summary>
        public static readonly DependencyProperty FillProperty = Factory.CreateProperty<Brush>(c => c.Fill);
        public static readonly DependencyProperty CommandProperty = Factory.CreateProperty<ICommand>(c => c.Command);
        public static readonly DependencyProperty CommandParameterProperty = Factory.CreateProperty<object>(c => c.CommandParameter);
        public static readonly DependencyProperty CommandTargetProperty = Factory.CreateProperty<IInputElement>(c => c.CommandTarget);


        public Brush Fill { get { return (Brush)GetValue(FillProperty); } set { SetValue(FillProperty, value); } }
        public ICommand Command { get { return (ICommand)GetValue(CommandProperty); } set { SetValue(CommandProperty, value); } }
        public object CommandParameter { get { return GetValue(CommandParameterProperty); } set { SetValue(CommandParameterProperty, value); } }
        public IInputElement CommandTarget { get { return (IInputElement)GetValue(CommandTargetProperty); } set { SetValue(CommandTargetProperty, value); } }
    }
}
