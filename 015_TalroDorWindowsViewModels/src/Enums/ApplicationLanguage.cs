/*
 * Language options; WindowsCulture, value 0, sits beside three fixed languages.
 */
namespace TalroDor.Windows.ViewModels.Enums {
    public enum ApplicationLanguage {
        WindowsCulture,
        English,
        Spanish,
        German
    }
}
