/*
 * Tests run the converter that Program.CreateConverter builds from "name=value" arguments against
 * a semicolon-separated translations.csv in a fresh temporary directory. They then read back the
 * per-language JSON files it writes there. Run captures everything written to Console during a
 * conversion, and one test also moves the process's current directory, so both are restored in
 * finally blocks. Dotted keys are expected to become nested JSON objects.
 */
using System;
using System.IO;
using System.Text;
using System.Text.Json;
using LanguageGenerator.Exceptions;
using Xunit;

// Some tests change Console and Environment.CurrentDirectory, so none run in parallel.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LanguageGenerator.Tests
{
    public class ConverterTests
    {
        /// <summary>
        /// Header row "Key;en;de" declares two languages; menu.edit.copy has an empty de cell,
        /// which later tests expect either as "" or filled from the default language.
        /// </summary>
        private const string Table = "Key;en;de\nmenu.file;File;Datei\nmenu.edit.copy;Copy;\n";

        /// <summary>
        /// Each call gets its own new temporary directory, so JSON output from one test never shows
        /// up in another; by default the table is written as UTF-8 without a byte order mark.
        /// </summary>
        private static string CreateTable(string table, Encoding encoding = null)
        {
            var dir = Directory.CreateTempSubdirectory().FullName;
            File.WriteAllText(Path.Combine(dir, "translations.csv"), table, encoding ?? new UTF8Encoding(false));
            return dir;
        }

        private static JsonElement ReadJson(string dir, string language)
        {
            return JsonDocument.Parse(File.ReadAllText(Path.Combine(dir, $"{language}.json"))).RootElement;
        }

        private static string Run(params string[] args)
        {
            var console = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try
            {
                // Blocks on the task Convert returns, so a failing conversion throws out of Run
                // and reaches Assert.Throws directly.
                Program.CreateConverter(args).Convert().GetAwaiter().GetResult();
            }
            finally
            {
                // Restored even when the conversion throws, so later tests still write to the real
                // console.
                Console.SetOut(console);
            }
            return output.ToString();
        }

        [Fact]
        public void NoArgumentsConvertsTheTableInTheCurrentDirectory()
        {
            var dir = CreateTable(Table);
            var current = Environment.CurrentDirectory;
            Environment.CurrentDirectory = dir;
            string log;
            try
            {
                log = Run();
            }
            finally
            {
                // Restored in finally so a failing conversion does not leave the current directory
                // pointing at the temporary folder for the tests that follow.
                Environment.CurrentDirectory = current;
            }

            // Languages are reported in header-column order, joined by commas.
            Assert.Contains("Found 2 languages: en,de", log);
            Assert.Equal("Datei", ReadJson(dir, "de").GetProperty("menu").GetProperty("file").GetString());
            Assert.Equal("", ReadJson(dir, "de").GetProperty("menu").GetProperty("edit").GetProperty("copy").GetString());
            Assert.Equal("Copy", ReadJson(dir, "en").GetProperty("menu").GetProperty("edit").GetProperty("copy").GetString());
        }

        [Fact]
        public void WorkingDirPointsAtTheTableAndTheOutput()
        {
            var dir = CreateTable(Table);

            Run($"workingDir={dir}");

            Assert.Equal("File", ReadJson(dir, "en").GetProperty("menu").GetProperty("file").GetString());
            Assert.True(File.Exists(Path.Combine(dir, "de.json")));
        }

        [Fact]
        public void DefaultLanguageFillsEmptyCells()
        {
            var dir = CreateTable(Table);

            Run($"workingDir={dir}", "defaultLanguage=en");

            Assert.Equal("Copy", ReadJson(dir, "de").GetProperty("menu").GetProperty("edit").GetProperty("copy").GetString());
        }

        [Theory]
        [InlineData("fr")]
        [InlineData("")]
        public void UnknownDefaultLanguageFailsBeforeAnyFileIsWritten(string language)
        {
            var dir = CreateTable(Table);

            // Both "fr" and the empty string are missing from the header, and the check must come
            // before any output: no .json file may exist afterwards.
            Assert.Throws<LanguageNotAvailableException>(() => Run($"workingDir={dir}", $"defaultLanguage={language}"));

            Assert.Empty(Directory.GetFiles(dir, "*.json"));
        }

        [Theory]
        [InlineData("false")]
        [InlineData("True")]
        public void VerboseOtherThanTruePrintsNothing(string verbose)
        {
            var dir = CreateTable(Table);

            // Only the exact value "true" turns logging on, so "True" counts as off and the
            // captured output stays empty, while the conversion still runs.
            Assert.Empty(Run($"workingDir={dir}", $"verbose={verbose}"));
            Assert.True(File.Exists(Path.Combine(dir, "en.json")));
        }

        [Fact]
        public void EncodingReadsTheTableInThatCodePage()
        {
            // Latin1 writes ß as 0xDF, the same byte as windows-1252.
            var dir = CreateTable("Key;en;de\nmenu.close;Close;Schließen\n", Encoding.Latin1);

            Run($"workingDir={dir}", "encoding=windows-1252");

            Assert.Equal("Schließen", ReadJson(dir, "de").GetProperty("menu").GetProperty("close").GetString());
            // An unknown encoding name makes CreateConverter itself throw, before Convert is ever
            // called.
            Assert.Throws<ArgumentException>(() => Program.CreateConverter(new[] { "workingDir=missing", "encoding=nonsense" }));
        }

        [Fact]
        public void ParameterWithoutValueIsRefused()
        {
            // Assert.Throws matches the exact type, so a subclass of Exception would fail this
            // test.
            var exception = Assert.Throws<Exception>(() => Program.CreateConverter(new[] { "verbose" }));
            Assert.Equal("Expect each parameter to be of form 'parameter=value'", exception.Message);
        }

        [Fact]
        public void KeysOfMixedDepthNestIntoValidJson()
        {
            // a.x and ab.c share a leading character but are different segments; menu keys are
            // interleaved with ab.c and nest up to four levels; the last key puts quotes in a
            // property name and quotes and a backslash in a value.
            var dir = CreateTable("Key;en\na.x;1\nmenu.file;2\nab.c;3\nmenu.edit.copy;4\nmenu.edit.paste;5\nmenu.close;6\nmenu.edit.deep.key;7\nquote.\"a\".b;say \"hi\" \\o/\n");

            Run($"workingDir={dir}");

            var root = ReadJson(dir, "en");
            Assert.Equal("1", root.GetProperty("a").GetProperty("x").GetString());
            // "ab.c" must not leak into the "a" object, so keys are grouped by whole segments, not
            // by shared prefixes.
            Assert.False(root.GetProperty("a").TryGetProperty("c", out _));
            Assert.Equal("3", root.GetProperty("ab").GetProperty("c").GetString());
            var menu = root.GetProperty("menu");
            Assert.Equal("6", menu.GetProperty("close").GetString());
            Assert.Equal("5", menu.GetProperty("edit").GetProperty("paste").GetString());
            Assert.Equal("7", menu.GetProperty("edit").GetProperty("deep").GetProperty("key").GetString());
            Assert.Equal("say \"hi\" \\o/", root.GetProperty("quote").GetProperty("\"a\"").GetProperty("b").GetString());
        }
    }
}
