namespace TalroDor.Common.Enums
{
    /// <summary>
    /// Which editor a show event uses.
    /// </summary>
    public enum ShowEventEditorType
    {
        LightingCommand,
        SoundFilePath,

        /// <summary>
        /// The names the callers use for the states above.
        /// </summary>
        Lighting = LightingCommand,
        Lights = LightingCommand,
        LightingCommandEditor = LightingCommand,
        Sound = SoundFilePath,
        SoundFilePathEditor = SoundFilePath
    }
}
