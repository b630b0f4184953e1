/*
 * Reads and writes the RLPreferences object as a whole rather than setting by setting.
 */
namespace PolyWorksObmeVo.Logic.IO
{
	public interface IRLPreferencesWrapper
	{
		RLPreferences Read();
		void Write(RLPreferences preferences);
	}
}
