// Stand-in for the postal-code search COM class (the interop assembly of the postal-code dictionary
// program, not available here). It answers from a plain dictionary file of its own: one entry a
// line, "zipcode<TAB>prefecture<TAB>city<TAB>town", UTF-8; lines starting with '#' are skipped.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace YAYOIZIPLib
{
    public class ZipSearchControllerClass
    {
        private List<string[]> _entries;
        private List<string[]> _results = new List<string[]>();
        private string[] _current;

        public int ResultsetCount => _results.Count;

        public string State => _current?[1];

        public string City => _current?[2];

        public string Town => _current?[3];

        public string ZipCode => _current?[0];

        /// <summary>Loads the dictionary; a missing file throws.</summary>
        public void Initialize(string zipDicPath)
        {
            _entries = File.ReadAllLines(zipDicPath)
                .Where(l => l.Length > 0 && !l.StartsWith("#"))
                .Select(l => l.Split('\t'))
                .Where(f => f.Length >= 4)
                .Select(f => new[] { Normalize(f[0]), f[1], f[2], f[3] })
                .ToList();
        }

        /// <summary>Finds the entries whose code starts with the given digits (a hyphen is ignored).</summary>
        public void Execute(string zipCode)
        {
            if (_entries == null)
            {
                throw new InvalidOperationException("The postal-code dictionary is not initialized.");
            }
            var code = Normalize(zipCode);
            _results = code.Length == 0 ? new List<string[]>() : _entries.Where(e => e[0].StartsWith(code)).ToList();
            _current = null;
        }

        public void MoveResultset(int index)
        {
            _current = _results[index];
        }

        private static string Normalize(string zipCode) => (zipCode ?? string.Empty).Replace("-", string.Empty).Trim();
    }
}
