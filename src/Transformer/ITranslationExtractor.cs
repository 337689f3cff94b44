/*
 * Turns the multi-language tree into the tree for one named language.
 */
using LanguageGenerator.Reader;

namespace LanguageGenerator.Transformer
{
    internal interface ITranslationExtractor
    {
        SingleLanguageTranslation Extract(string languageName);
    }
}
