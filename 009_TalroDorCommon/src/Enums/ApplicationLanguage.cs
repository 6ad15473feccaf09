namespace TalroDor.Common.Enums
{
    /// <summary>
    /// Values may be stored or indexed elsewhere, so do not reorder or renumber them.
    /// </summary>
    public enum ApplicationLanguage
    {
        //Order affects classes that implement ILanguageSetting
        WindowsCulture = 0,
        English = 1,
        Spanish = 2,
        German = 3,
        French = 4,
        Arabic = 5,
    }
}
