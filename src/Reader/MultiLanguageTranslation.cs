/*
 * Holds the parsed table: the header's language names in column order, and the key tree whose
 * value arrays are indexed in that same order.
 */
using System.Collections.Generic;

namespace LanguageGenerator.Reader
{
    public class MultiLanguageTranslation
    {
        public MultiLanguageTranslation(IReadOnlyCollection<string> languageNames, RawTranslationGroup[] rawTranslationGroups)
        {
            RawTranslationGroups = rawTranslationGroups;
            LanguageNames = languageNames;
        }

        internal readonly RawTranslationGroup[] RawTranslationGroups;
        public IReadOnlyCollection<string> LanguageNames { get; }
    }
}
