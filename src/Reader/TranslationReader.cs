/*
 * Parses the translation table: first a header row whose first cell is skipped and whose remaining
 * cells name the languages, then one row per key with values in the same column order. Read must
 * consume the header before the rows because both pull lines from the same reader. Group then
 * nests the flat rows into a tree following the dotted key segments.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace LanguageGenerator.Reader
{
    internal class TranslationReader
    {
        public async Task<MultiLanguageTranslation> Read(StreamReader reader)
        {
            var languages = await ReadLanguages(reader);
            var translations = await ReadRawTranslations(reader);
            var rawTranslationGroups = Group(translations);
            return new MultiLanguageTranslation(languages, rawTranslationGroups);
        }

        /// <summary>
        /// For each distinct segment at position depth, in first-appearance order, builds a group
        /// of the rows ending one level below it and recurses for longer keys. Example at depth 0
        /// with menu.title and menu.file.open: key menu collects title as a single, and the
        /// recursion at depth 1 makes group menu.file holding open. Rows under a finished prefix
        /// are then dropped from rawRemain, so each prefix is visited once.
        /// </summary>
        public static RawTranslationGroup[] Group(IEnumerable<(RawTranslationKey Key, string[] Values)> raw, int depth = 0, RawTranslationKey? prefix = null)
        {
            prefix = prefix ?? RawTranslationKey.Empty;
            var rawRemain = raw.ToArray();
            var result = new List<RawTranslationGroup>();
            
            while (rawRemain.Length != 0)
            {
                var key = new RawTranslationKey(prefix.Value, rawRemain.First().Key.Parts[depth]);

                (RawTranslationKey Key, string[] Values)[] currentRows = rawRemain
                    .Where(i => i.Key.StartsWith(key))
                    .ToArray();

                var currentRawSingles = currentRows
                    .Where(row => row.Key.Parts.Length - 2 == depth && !row.Key.HasSubKeys(key))
                    .Select(row => new RawSingleTranslation(row.Key.Parts.Last(), row.Values))
                    .ToArray();

                var deeperRows = currentRows
                        .Where(row => row.Key.Parts.Length - 2 > depth)
                    .ToArray();

                if (deeperRows.Length == 0)
                {
                    var subGroups = new RawTranslationGroup[0];
                    result.Add(new RawTranslationGroup(key, subGroups, currentRawSingles));
                }
                else
                {
                    var subGroups = Group(deeperRows, depth + 1, key);
                    result.Add(new RawTranslationGroup(key, subGroups, currentRawSingles));
                }

                rawRemain = rawRemain.Where(i => !i.Key.StartsWith(key)).ToArray();
            }
            return result.ToArray();
        }

        private static async Task<List<(RawTranslationKey Key, string[] Values)>> ReadRawTranslations(StreamReader reader)
        {
            var translations = new List<(RawTranslationKey Key, string[] Values)>();
            while (!reader.EndOfStream)
            {
                string line = await reader.ReadLineAsync();
                // Every ';' starts a new field, so the number of values in a row follows that
                // row's own separators.
                var parts = line.Split(new[] { ';' });
                var translation = (
                    new RawTranslationKey(parts[0]),
                    parts.Skip(1).ToArray());
                translations.Add(translation);
            }
            return translations;
        }

        public static async Task<string[]> ReadLanguages(StreamReader reader)
        {
            var line = await reader.ReadLineAsync();
            var parts = line.Split(new[] { ';' });
            return parts.Skip(1).ToArray();
        }
    }
}
