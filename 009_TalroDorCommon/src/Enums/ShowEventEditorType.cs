namespace TalroDor.Common.Enums
{
    /// <summary>
    /// Which editor a show event uses.
    /// </summary>
    public enum ShowEventEditorType
    {
        LightingCommand,
        SoundFilePath
    }
}
