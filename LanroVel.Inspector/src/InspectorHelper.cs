namespace LanroVel.Inspector
{
    /// <summary>
    /// Shared helpers of the model classes, imported by them with <c>using static</c>; none of
    /// its members is in use yet.
    /// </summary>
    public static class InspectorHelper
    {
    }
}
