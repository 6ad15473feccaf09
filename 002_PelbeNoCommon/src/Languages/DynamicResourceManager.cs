using PelbeNo.Common.Enums;

namespace PelbeNo.Common.Languages
{
    /// <summary>
    /// Looks a resource up by its name, as stored with game modes, teams and roles: with the
    /// Alien display resources chosen, AlienModeResources comes first, then DisplayResources.
    /// Gives null for a name that neither holds.
    /// </summary>
    public static class DynamicResourceManager
    {
        public static DisplayResourceType DisplayResourceType { get; set; }

        public static string GetString(string name)
        {
            if (DisplayResourceType == DisplayResourceType.Alien)
            {
                var alien = AlienModeResources.ResourceManager.GetString(name, AlienModeResources.Culture);
                if (alien != null)
                {
                    return alien;
                }
            }

            return DisplayResources.ResourceManager.GetString(name, DisplayResources.Culture);
        }
    }
}
