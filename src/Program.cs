/*
 * Builds a Converter from command-line arguments and runs it to completion. With no arguments it
 * reads translations.csv from the current directory as UTF-8, with no default language and verbose
 * output. Otherwise every argument must be name=value, and each of workingDir, defaultLanguage,
 * verbose and encoding falls back to those same defaults when it is absent.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace LanguageGenerator
{
    internal class Program
    {
        private static void Main(string[] args)
        {
            var converter = CreateConverter(args);
            // GetResult blocks until the conversion ends and rethrows its exception directly
            // instead of wrapping it in an AggregateException.
            converter.Convert()
                .GetAwaiter()
                .GetResult();
        }

        public static Converter CreateConverter(string[] args)
        {
            if (!args.Any())
            {
                var currentDirectoryCsv = new FileInfo(Path.Combine(Environment.CurrentDirectory, "translations.csv"));
                return new Converter(currentDirectoryCsv, Encoding.UTF8);
            }

            var parameters = args
                .Select(a =>
                {
                    // A value that itself contains '=' yields more than two parts and is rejected
                    // the same way as a missing '='.
                    var parts = a.Split('=');
                    if (parts.Length != 2)
                        throw new Exception("Expect each parameter to be of form 'parameter=value'");
                    return (parameter: parts[0], value: parts[1]);
                }).ToArray();

            // Names are matched case-sensitively, the first occurrence of a name wins, and
            // unrecognised names are ignored.
            var workingDir = GetWorkingDir(parameters);
            var csv = new FileInfo(Path.Combine(workingDir, "translations.csv"));
            var defaultLanguage = GetDefaultLanguage(parameters);
            var verbose = GetVerbose(parameters);
            var encoding = GetEncoding(parameters);
            return new Converter(csv, encoding, defaultLanguage, verbose);
        }

        private static Encoding GetEncoding((string parameter, string value)[] arguments)
        {
            if (arguments.Any(tpl => tpl.parameter == "encoding"))
            {
                var encodingName = arguments.First(tpl => tpl.parameter == "encoding").value;
                // Registering the code-pages provider lets legacy code-page names such as
                // windows-1252 resolve, in addition to the built-in encodings; an unknown name
                // makes GetEncoding throw.
                Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
                return Encoding.GetEncoding(encodingName);
            }
            return Encoding.UTF8;
        }

        private static string GetWorkingDir((string parameter, string value)[] arguments)
        {
            if (arguments.Any(tpl => tpl.parameter == "workingDir"))
            {
                return arguments.First(tpl => tpl.parameter == "workingDir").value;
            }
            return Environment.CurrentDirectory;
        }

        private static bool GetVerbose((string parameter, string value)[] arguments)
        {
            if (arguments.Any(tpl => tpl.parameter == "verbose"))
            {
                // Only the exact text "true" keeps output on, so verbose=True or verbose=1 turns
                // it off.
                return arguments.First(tpl => tpl.parameter == "verbose").value == "true";
            }
            return true;
        }

        private static string GetDefaultLanguage((string parameter, string value)[] arguments)
        {
            if (arguments.Any(tpl => tpl.parameter == "defaultLanguage"))
            {
                return arguments.First(tpl => tpl.parameter == "defaultLanguage").value;
            }
            return null;
        }
    }
}
