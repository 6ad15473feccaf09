/*
 * Mouse handlers for a brush chooser's templates that tell elements inside a Popup apart from
 * those in the chooser's main body by walking up the element tree. Outside a popup, presses and
 * releases go to the enclosing BrushChooser. Inside one, a release or an item click closes the
 * popup.
 */
using System.Windows;
using System.Windows.Media;

using PelbeNo.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Controls;

namespace PelbeNo.Windows.Themes {
  /// <summary>
  /// Interaction logic for BrushChooserStyle.xaml
  /// </summary>
  public partial class BrushChooserStyle : ResourceDictionary {
    public void ListBoxItemClick(object sender, MouseButtonEventArgs e) {
      Popup popup = TryFindParent<Popup>(sender as DependencyObject);

      if (null != popup) {
        popup.IsOpen = false;
        e.Handled = true;
      }
      
    }
    public void OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
      BrushChooser parent = TryFindParent<BrushChooser>(sender as DependencyObject);
      Popup popup = TryFindParent<Popup>(sender as DependencyObject);

      // Only presses outside any popup are passed to the chooser and marked handled; presses
      // inside a popup go on to their own element.
      if (null != parent && null == popup) {
        parent.OnPreviewMouseLeftButtonDown(sender, e);
        e.Handled = true;
      }
    }
    public void OnPreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e) {
      BrushChooser parent = TryFindParent<BrushChooser>(sender as DependencyObject);
      Popup popup = TryFindParent<Popup>(sender as DependencyObject);
      
      if (null != parent && null == popup) {
        parent.OnMouseLeftButtonUp(sender, e);
        e.Handled = true;
      }
      if (null != popup) {
        popup.IsOpen = false;
        e.Handled = true;
        // Within the popup, the released button's Background becomes the selected item of the
        // ListBox that contains it.
        ListBox listBox = TryFindParent<ListBox>(sender as DependencyObject);
        Brush brush = (sender as Button)?.Background;
        listBox.SelectedItem = brush;
      }
    }
    /// <summary>
    /// The search starts at the child's parent, not the child itself, and returns null once it
    /// passes the top of the tree.
    /// </summary>
    public static T TryFindParent<T>(DependencyObject child) where T : DependencyObject
    {
      //get parent item
      DependencyObject parentObject = GetParentObject(child);

      //we've reached the end of the tree
      if (parentObject == null) return null;

      //check if the parent matches the type we're looking for
      T parent = parentObject as T;
      return parent ?? TryFindParent<T>(parentObject);
    }
    public static DependencyObject GetParentObject(DependencyObject child) {
      if (child == null) return null;

      ContentElement contentElement = child as ContentElement;
      if (null != contentElement) {
        DependencyObject parent = ContentOperations.GetParent(contentElement);
        if (null != parent) return parent;

        FrameworkContentElement fce = contentElement as FrameworkContentElement;
        return fce?.Parent;
      }
      // The logical parent is tried before the visual one, which links content shown in a Popup
      // back to the Popup itself.
      if (child is FrameworkElement frameworkElement) {
        DependencyObject parent = frameworkElement.Parent;
        if (null != parent) return parent;
      }

      return VisualTreeHelper.GetParent(child);
    }
  }
}
