/*
 * Turns one semicolon-separated translation table into one JSON file per language column. Convert
 * reads the whole table through TranslationReader, picks an extractor from the factory depending
 * on whether a default language was given, then for each language extracts a nested group tree and
 * hands it to SingleLanguageTranslationWriter. Output files go in the CSV's directory and are
 * named after the header cell, e.g. a column "de" becomes de.json.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using LanguageGenerator.Reader;
using LanguageGenerator.Transformer;
using LanguageGenerator.Writer;

namespace LanguageGenerator
{
    internal class Converter
    {
        private readonly FileInfo _csv;
        private readonly Encoding _encoding;
        private readonly string _defaultLanguage;
        private readonly bool _verbose;

        public Converter(FileInfo csv, Encoding encoding, string defaultLanguage = null, bool verbose = true)
        {
            _csv = csv;
            _encoding = encoding;
            _defaultLanguage = defaultLanguage;
            _verbose = verbose;
        }

        public async Task Convert()
        {
            using (var fileStream = new FileStream(_csv.FullName, FileMode.Open, FileAccess.Read))
            using (var reader = new StreamReader(fileStream, _encoding))
            {
                var translationReader = new TranslationReader();
                Log($"Reading {_csv.Name} ...");
                var translations = await translationReader.Read(reader).ConfigureAwait(false);
                LogLine("Done");
                LogLine($"Found {translations.LanguageNames.Count} languages: {string.Join(",", translations.LanguageNames)}");

                // Created before the loop, so an unknown default language fails here, before any
                // JSON file is written.
                var extractor = TranslationExtractorFactory.Create(translations, _defaultLanguage);
                var writer = new SingleLanguageTranslationWriter();
                foreach (var languageName in translations.LanguageNames)
                {
                    Log($"Extracting language '{languageName}' using '{_defaultLanguage ?? "none"}' as default language...");
                    var language = extractor.Extract(languageName);
                    var path = Path.Combine(_csv.Directory?.FullName, $"{languageName}.json");
                    // FileMode.Create truncates an existing file of the same name, so reruns
                    // overwrite earlier output; the StreamWriter uses its default UTF-8 encoding
                    // whatever encoding the CSV was read with.
                    using (var stream = File.Open(path, FileMode.Create))
                    {
                        using (var streamWriter = new StreamWriter(stream))
                        {
                            await writer.Write(streamWriter, language);
                        }
                    }
                    LogLine("Done");
                }
                LogLine("Finish");
            }
        }

        /// <summary>
        /// Writes without a newline so that a later LogLine("Done") finishes the same console line.
        /// </summary>
        public void Log(string message)
        {
            if (_verbose)
                Console.Write(message);
        }

        public void LogLine(string message)
        {
            if (_verbose)
                Console.WriteLine(message);
        }
    }
}
