/*
 * Chooses the extractor: with no default language, cells are copied as they are; with one, empty
 * cells take that language's value. Only null counts as no default.
 */
using LanguageGenerator.Reader;

namespace LanguageGenerator.Transformer
{
    internal class TranslationExtractorFactory
    {
        public static ITranslationExtractor Create(MultiLanguageTranslation translations, string defaultLanguage = null)
        {
            if (defaultLanguage == null)
            {
                return new ExtractTranslationExtractor(translations);
            }

            return new ExtractAndReplaceTranslationExtractor(translations, defaultLanguage);
        }

    }
}
