/*
 * Application settings for this assembly, read through a single shared instance wrapped by
 * Synchronized.
 */
namespace Client.Modules.Components.Properties
{
    internal sealed class Settings : System.Configuration.ApplicationSettingsBase
    {
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());
    }
}
