namespace PWInspectorCOM
{
    /// <summary>
    /// The SDK activation (licence) check.
    /// </summary>
    public static class ActivationContext
    {
        /// <summary>
        /// No SDK activation key ships with this build, so the SDK activation is never available.
        /// </summary>
        public static bool IsActivationAvailable()
        {
            return false;
        }
    }
}
