/*
 * Checks and repairs sheet names against a 25-character limit and a set of restricted characters.
 * A null name throws on the length check in both methods.
 */
using PolyWorksObmeVo.Logic.Util;

namespace PolyWorksObmeVo.Logic.Util
{
    internal class SheetNameValidation
    {
        private const int MaxLength = 25;

        public bool IsValid(string name)
        {
            if (name.Length > MaxLength)
            {
                return false;
            }

            return !PreviewFilterUtil.HasRestrictedValues(name);
        }

        /// <summary>
        /// A 30-character name keeps its first 25 characters. Each restricted character becomes a
        /// space, so the length never changes after truncation.
        /// </summary>
        public string SuggestValidName(string name)
        {
            if (name.Length > MaxLength)
            {
                name = name.Substring(0, MaxLength);
            }
            var chars = name.ToCharArray();

            for (int i = 0; i < name.Length; i++)
            {
                if (PreviewFilterUtil.IsRestrictedChar(name[i]))
                {
                    chars[i] = ' ';
                }
            }

            return new string(chars);
        }
    }
}
