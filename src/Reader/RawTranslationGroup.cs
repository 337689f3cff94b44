/*
 * A node of the key tree built by TranslationReader.Group. Key holds the full dotted path to the
 * node, SubGroups holds the deeper prefixes, and RawSingleTranslations holds the rows ending
 * directly beneath it, each still carrying every language's value.
 */
namespace LanguageGenerator.Reader
{
    public class RawTranslationGroup
    {
        public RawTranslationKey Key { get; }
        public RawTranslationGroup[] SubGroups { get; }
        public RawSingleTranslation[] RawSingleTranslations { get; }

        public RawTranslationGroup(RawTranslationKey key,
            RawTranslationGroup[] subGroups,
            RawSingleTranslation[] rawSingleTranslations)
        {
            Key = key;
            SubGroups = subGroups;
            RawSingleTranslations = rawSingleTranslations;
        }

        public override string ToString()
        {
            return Key.ToString();
        }
    }
}
