/*
 * Declares a class with no members, state or behavior.
 */
namespace PelbeNo.Windows.ViewModels {
  public class EmptyViewModel {
  }
}
