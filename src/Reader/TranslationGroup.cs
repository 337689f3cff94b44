/*
 * One language's version of a key-tree node. Key is only the last segment, unlike in
 * RawTranslationGroup, because the writer nests groups and prints each key inside its parent
 * object.
 */
namespace LanguageGenerator.Reader
{
    public class TranslationGroup
    {
        public string Key { get; }
        public TranslationGroup[] SubGroups { get; }
        public Translation[] Translations { get; }

        public TranslationGroup(string key, TranslationGroup[] subGroups, Translation[] translations)
        {
            Key = key;
            SubGroups = subGroups;
            Translations = translations;
        }

        public override string ToString()
        {
            return $"{nameof(Key)}: {Key}, {nameof(SubGroups)}: {SubGroups.Length}, {nameof(Translations)}: {Translations.Length}";
        }
    }
}
