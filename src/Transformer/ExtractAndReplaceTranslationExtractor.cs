/*
 * Projects one language column out of the raw key tree and fills empty cells from a chosen default
 * language. Extract resolves the column index, then recursively converts each raw group into a
 * TranslationGroup keyed by its last segment, with leaf values read from that column.
 */
using System;
using System.Linq;
using LanguageGenerator.Exceptions;
using LanguageGenerator.Reader;

namespace LanguageGenerator.Transformer
{
    internal class ExtractAndReplaceTranslationExtractor : ITranslationExtractor
    {
        private readonly MultiLanguageTranslation _translations;
        private readonly string _defaultLanguage;
        private readonly int _defaultLanguageIndex;

        public ExtractAndReplaceTranslationExtractor(MultiLanguageTranslation translations, string defaultLanguage)
        {
            _translations = translations;
            _defaultLanguage = defaultLanguage;
            // Resolved once at construction, so an unknown default language throws before any
            // language is extracted.
            _defaultLanguageIndex = RetrieveLanguageIndex(defaultLanguage);
        }

        public SingleLanguageTranslation Extract(string languageName)
        {
            var langIndex = RetrieveLanguageIndex(languageName);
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

            return new TranslationGroup(rawTranslationGroup.Key.Name, subGroups, translations);
        }

        private Translation Convert(RawSingleTranslation rawSingleTranslation, int langIndex)
        {
            var value = rawSingleTranslation.Values[langIndex];
            // Null or empty text falls back to the default language's cell, which is used as it is
            // even when that cell is empty too.
            if (string.IsNullOrEmpty(value))
            {
                value = rawSingleTranslation.Values[_defaultLanguageIndex];
            }
            return new Translation(rawSingleTranslation.Key, value);
        }

        private int RetrieveLanguageIndex(string language)
        {
            // Gives the index of the first matching name, or Count when none matches. With
            // languages [en, de], "de" gives 1, and "fr" gives 2, which raises
            // LanguageNotAvailableException listing the available names.
            var languageIndex = _translations.LanguageNames
                .TakeWhile(l => l != language)
                .Count();

            if (languageIndex == _translations.LanguageNames.Count)
            {
                var message = $"Language not supported: '{language}'. Available languages: [{string.Join(",", _translations.LanguageNames)}]";
                throw new LanguageNotAvailableException(message);
            }
            return languageIndex;
        }
    }
}
