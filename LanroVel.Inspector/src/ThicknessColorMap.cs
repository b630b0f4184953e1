/*
 * Adds nothing to ColorMap; it only gives thickness color maps a distinct type.
 */
using Newtonsoft.Json;

namespace LanroVel.Inspector
{
  public class ThicknessColorMap : ColorMap
  { 
  }
}
