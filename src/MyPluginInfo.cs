namespace CalmeBex.DeathRelocate
{
    /// <summary>
    /// Kept alongside the plugin, though the plugin's attribute uses its own GUID string.
    /// </summary>
    public static class MyPluginInfo
    {
        public const string PLUGIN_GUID = "DeathRelocate";
        public const string PLUGIN_NAME = "DeathRelocate";
        public const string PLUGIN_VERSION = "0.1.0";
    }
}
