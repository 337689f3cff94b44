/*
 * Projects one language column out of the raw key tree without any fallback, so empty cells become
 * empty strings in the output. The resulting group tree mirrors the raw one, with each node keyed
 * by its last segment under a root with an empty key.
 */
using System;
using System.Linq;
using LanguageGenerator.Reader;

namespace LanguageGenerator.Transformer
{
    internal class ExtractTranslationExtractor : ITranslationExtractor
    {
        private readonly MultiLanguageTranslation _translations;

        public ExtractTranslationExtractor(MultiLanguageTranslation translations)
        {
            _translations = translations;
        }

        public SingleLanguageTranslation Extract(string languageName)
        {
            // Yields the position of the first matching name, or the count of names when it is
            // absent; for example, [en, de] with "fr" gives 2, which throws a plain Exception.
            var langIndex = _translations.LanguageNames
                .TakeWhile(l => l != languageName)
                .Count();

            if (langIndex == _translations.LanguageNames.Count)
                throw new Exception("Language not supported" + languageName);

            var group = new TranslationGroup(string.Empty,
                _translations
                .RawTranslationGroups
                .Select(g => Convert(g, langIndex))
                .ToArray(),
                new Translation[0]);
            return new SingleLanguageTranslation(languageName, group);
        }

        private TranslationGroup Convert(RawTranslationGroup rawTranslationGroup, int langIndex)
        {
            var subGroups = rawTranslationGroup
                .SubGroups
                .Select(sg => Convert(sg, langIndex))
                .ToArray();

            var translations = rawTranslationGroup
                .RawSingleTranslations
                .Select(st => Convert(st, langIndex))
                .ToArray();

            // The key is reduced to its last segment because the writer rebuilds the full path by
            // nesting objects.
            return new TranslationGroup(rawTranslationGroup.Key.Name, subGroups, translations);
        }

        private Translation Convert(RawSingleTranslation rawSingleTranslation, int langIndex)
        {
            return new Translation(rawSingleTranslation.Key, rawSingleTranslation.Values[langIndex]);
        }
    }
}
