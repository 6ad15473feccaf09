/*
 * Base for one page shown by ApplicationViewModel, holding its name, an optional category, a menu
 * flag and whether it is loaded, all kept in the BaseViewModel store. ShowInMenu starts true and
 * the category starts null unless one is given. PageLoaded and PageUnloaded only set IsPageLoaded
 * and can be overridden.
 */
using System.Linq.Expressions;

namespace PelbeNo.Windows.ViewModels {
  public abstract class PageViewModel<T> : BaseViewModel<T>, IPageViewModel
    where T : PageViewModel<T> {

    protected PageViewModel(string pageName) : this(pageName, null) { }
    protected PageViewModel(string pageName, string pageCategory) {
      PageName = pageName;
      PageCategory = pageCategory;
      ShowInMenu = true;
    }

    public bool IsPageLoaded { get { return GetValue(c => c.IsPageLoaded); } set { SetValue(c => c.IsPageLoaded, value); } }
    public virtual string PageName { get { return GetValue(c => c.PageName); } set { SetValue(c => c.PageName, value); } }
    public string PageCategory { get { return GetValue(c => c.PageCategory); } set { SetValue(c => c.PageCategory, value); } }
    public bool ShowInMenu { get { return GetValue(c => c.ShowInMenu); } set { SetValue(c => c.ShowInMenu, value); } }

    public virtual void PageLoaded() {
      IsPageLoaded = true;
    }
    public virtual void PageUnloaded() {
      IsPageLoaded = false;
    }
  }
}
