/*
 * Turns a message and its level label into one log line.
 */
namespace PWInspector.Common.Util {
    public interface IEntryFormater {
        string Format(string msg, string type);
    }
}
