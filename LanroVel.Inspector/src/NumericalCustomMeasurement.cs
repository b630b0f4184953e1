/*
 * Adds no members; it carries only what CustomMeasurement defines.
 */
namespace LanroVel.Inspector
{
    public class NumericalCustomMeasurement : CustomMeasurement
    {
    }
}
