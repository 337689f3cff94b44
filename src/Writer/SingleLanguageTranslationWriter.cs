/*
 * Serialises one language's group tree as nested JSON objects by recursing from the root group.
 * Within each object the leaf translations come first and the subgroups after them, and the comma
 * logic relies on that order. Write flushes once, after the whole tree has been written.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using LanguageGenerator.Reader;

namespace LanguageGenerator.Writer
{
    /// <summary>
    /// Writes nested groups as JSON objects; quotes and backslashes in keys and values are escaped.
    /// </summary>
    internal class SingleLanguageTranslationWriter
    {
        public const int DefaultIndent = 3;

        public Task Write(StreamWriter writer, SingleLanguageTranslation translation)
        {
            return WriteTopLevel(writer, translation);
        }

        private static async Task WriteTopLevel(StreamWriter writer, SingleLanguageTranslation translation)
        {
            await WriteGroupContent(writer, translation.Group, DefaultIndent).ConfigureAwait(false);
            await writer.FlushAsync().ConfigureAwait(false);
        }

        private static async Task WriteGroupContent(StreamWriter writer, TranslationGroup translationGroup, int indentCount = DefaultIndent)
        {
            var indent = CreateIndent(indentCount);
            await writer.WriteLineAsync("{").ConfigureAwait(false);
            var hasSubGroups = translationGroup.SubGroups.Length > 0;
            for (var index = 0; index < translationGroup.Translations.Length; index++)
            {
                Translation translation = translationGroup.Translations[index];
                // A translation is followed by a comma unless it is the last one and no subgroup
                // follows it.
                var isLast = (index + 1) == translationGroup.Translations.Length;
                await writer.WriteLineAsync($"{indent}\"{Escape(translation.Key)}\": \"{Escape(translation.Value)}\"" + (isLast && !hasSubGroups ? "" : ",")).ConfigureAwait(false);
            }

            for (var index = 0; index < translationGroup.SubGroups.Length; index++)
            {
                var group = translationGroup.SubGroups[index];
                var isLast = (index + 1) == translationGroup.SubGroups.Length;
                await writer.WriteAsync($"{indent}\"{Escape(group.Key)}\":").ConfigureAwait(false);
                await WriteGroupContent(writer, group, indentCount + DefaultIndent).ConfigureAwait(false);
                await writer.WriteLineAsync(isLast ? "" : ",").ConfigureAwait(false);
            }
            // The closing brace sits one level shallower than the entries. At the root, 3 minus 3
            // gives 0, so the brace starts its line with no indentation and is not followed by a
            // newline.
            await writer.WriteAsync(CreateIndent(indentCount - DefaultIndent) + "}").ConfigureAwait(false);
        }

        private static string Escape(string text)
        {
            // Backslashes are doubled before quotes are escaped; in the other order, the backslash
            // added before each quote would be doubled as well.
            return text.Replace("\\", "\\\\").Replace("\"", "\\\"");
        }

        public static string CreateIndent(int indentCount)
        {
            // Joins indentCount empty strings with spaces, which gives one space fewer than the
            // count: 3 yields two spaces, 6 yields five, and 0 yields an empty string.
            return string.Join(" ", Enumerable.Range(0, indentCount).Select(_ => string.Empty));
        }
    }
}
