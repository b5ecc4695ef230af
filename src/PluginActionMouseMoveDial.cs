namespace MouseMove
{
    /// <summary>
    /// The single-dial action of the larger program, which is not part of this plug-in. Only its
    /// settings type is declared, because Item tests a settings object against it.
    /// </summary>
    public class PluginActionMouseMoveDial
    {
        public class PluginSettings
        {
        }
    }
}
