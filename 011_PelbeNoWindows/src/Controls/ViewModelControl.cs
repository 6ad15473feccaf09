/*
 * A base control that works from a TViewModel found in its DataContext, and creates one on load
 * when none is present.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using PelbeNo.Common.Extensions;
using PelbeNo.Windows.ViewModels;

namespace PelbeNo.Windows.Controls
{
    public class ViewModelControl<TView, TViewModel> : Control where TView : ViewModelControl<TView, TViewModel> where TViewModel : class, new()
    {
        protected static readonly DependencyPropertyFactory<TView> Factory;


        protected TViewModel ViewModel { get { return DataContext as TViewModel; } }
        protected bool ValidDataContext { get { return DataContext as TViewModel != null; } }


        static ViewModelControl()
        {
            Factory = new DependencyPropertyFactory<TView>();
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TView), new FrameworkPropertyMetadata(typeof(TView)));
        }


        public ViewModelControl()
        {
            // The Loaded handler is attached only at run time, so at design time it never creates
            // a view model.
            if (LicenseManager.UsageMode == LicenseUsageMode.Runtime)
                Loaded += new RoutedEventHandler(OnLoaded);
        }


        protected virtual void OnLoaded(object sender, EventArgs e)
        {
            // An inherited or assigned TViewModel is kept; any other DataContext is replaced with
            // a new instance, except when TViewModel is EmptyViewModel.
            if (!ValidDataContext && typeof(TViewModel) != typeof(EmptyViewModel))
                DataContext = Activator.CreateInstance<TViewModel>();
        }
    }
}
