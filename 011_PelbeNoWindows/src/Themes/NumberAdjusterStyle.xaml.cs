using System.Windows;

namespace PelbeNo.Windows.Themes {
  // ReSharper disable once InconsistentNaming
  public partial class NumberAdjuster : ResourceDictionary {
  }
}
