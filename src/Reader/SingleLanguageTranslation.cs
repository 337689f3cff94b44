/*
 * The output of an extractor for one language: the language name plus a root group with an empty
 * key, whose children become the top-level JSON entries.
 */
namespace LanguageGenerator.Reader
{
    public class SingleLanguageTranslation
    {
        public string Language { get; }
        public TranslationGroup Group { get; }

        public SingleLanguageTranslation(string language, TranslationGroup group)
        {
            Language = language;
            Group = group;
        }

        public override string ToString()
        {
            return $"{nameof(Language)}: {Language}";
        }
    }
}
