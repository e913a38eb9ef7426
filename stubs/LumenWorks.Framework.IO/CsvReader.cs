// Stand-in for the LumenWorks CSV reader (LumenWorks.Framework.IO), written for this project: only the
// members the CSV import calls, parsing CSV for real.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace LumenWorks.Framework.IO.Csv
{
    /// <summary>What to do with a record that has fewer fields than the header.</summary>
    public enum MissingFieldAction
    {
        ParseError = 0,
        ReplaceByEmpty = 1,
        ReplaceByNull = 2,
    }

    /// <summary>What to do when a record is malformed.</summary>
    public enum ParseErrorAction
    {
        RaiseEvent = 0,
        AdvanceToNextLine = 1,
        ThrowException = 2,
    }

    /// <summary>A malformed CSV record.</summary>
    public class MalformedCsvException : Exception
    {
        public MalformedCsvException(string message) : base(message) { }
    }

    /// <summary>
    /// Forward-only CSV reader: comma-delimited, '"' quotes with "" as an escaped quote, line breaks
    /// allowed inside quoted fields. The first record is the header when hasHeaders is set.
    /// </summary>
    public class CsvReader : IDisposable
    {
        private readonly TextReader _reader;
        private readonly bool _hasHeaders;
        private string[] _headers;
        private Dictionary<string, int> _headerIndex;
        private string[] _fields;
        private bool _eof;

        public CsvReader(TextReader reader, bool hasHeaders)
        {
            if (reader == null) throw new ArgumentNullException("reader");
            _reader = reader;
            _hasHeaders = hasHeaders;
            MissingFieldAction = MissingFieldAction.ParseError;
            DefaultParseErrorAction = ParseErrorAction.RaiseEvent;
        }

        public MissingFieldAction MissingFieldAction { get; set; }

        public ParseErrorAction DefaultParseErrorAction { get; set; }

        /// <summary>True when the last ReadNextRecord skipped a malformed record.</summary>
        public bool ParseErrorFlag { get; private set; }

        public string[] GetFieldHeaders()
        {
            EnsureHeaders();
            return _headers == null ? new string[0] : (string[])_headers.Clone();
        }

        public bool ReadNextRecord()
        {
            EnsureHeaders();
            ParseErrorFlag = false;
            while (true)
            {
                string error;
                string[] record = ReadRecord(out error);
                if (record == null) return false; // the last record stays current
                if (error == null && _headers != null && record.Length > _headers.Length)
                    error = string.Format("The record has {0} fields, the header {1}.", record.Length, _headers.Length);
                if (error == null && _headers != null && record.Length < _headers.Length)
                {
                    if (MissingFieldAction == MissingFieldAction.ParseError)
                        error = string.Format("The record has {0} fields, the header {1}.", record.Length, _headers.Length);
                    else
                    {
                        var full = new string[_headers.Length];
                        Array.Copy(record, full, record.Length);
                        for (int i = record.Length; i < full.Length; i++)
                            full[i] = MissingFieldAction == MissingFieldAction.ReplaceByEmpty ? string.Empty : null;
                        record = full;
                    }
                }
                if (error == null) { _fields = record; return true; }
                // This stub has no ParseError event, so RaiseEvent ends in a MalformedCsvException
                // just as ThrowException does; the library instead raises the event and lets a
                // handler choose the action.
                if (DefaultParseErrorAction == ParseErrorAction.AdvanceToNextLine)
                {
                    ParseErrorFlag = true;
                    continue;
                }
                throw new MalformedCsvException(error);
            }
        }

        public string this[string field]
        {
            get
            {
                EnsureHeaders();
                int ix;
                if (_headerIndex == null || !_headerIndex.TryGetValue(field, out ix))
                    throw new ArgumentException("'" + field + "' field header not found.", "field");
                return this[ix];
            }
        }

        public string this[int field]
        {
            get
            {
                // before the first record every field reads as empty
                if (_fields == null) return string.Empty;
                return _fields[field];
            }
        }

        public void Dispose()
        {
            _reader.Dispose();
        }

        private void EnsureHeaders()
        {
            if (!_hasHeaders || _headerIndex != null) return;
            string error;
            _headers = ReadRecord(out error) ?? new string[0];
            if (error != null) throw new MalformedCsvException(error);
            _headerIndex = new Dictionary<string, int>(StringComparer.CurrentCultureIgnoreCase);
            for (int i = 0; i < _headers.Length; i++)
                if (!_headerIndex.ContainsKey(_headers[i])) _headerIndex.Add(_headers[i], i);
        }

        /// <summary>
        /// Reads one record; null at end of input. Blank lines are skipped. A malformed record (an
        /// unclosed quote, text after a closing quote) is read up to its line end and reported in
        /// error.
        /// </summary>
        private string[] ReadRecord(out string error)
        {
            error = null;
            if (_eof) return null;
            int c;
            while ((c = _reader.Peek()) == '\r' || c == '\n') _reader.Read();
            if (c < 0) { _eof = true; return null; }

            var fields = new List<string>();
            var sb = new StringBuilder();
            while (true)
            {
                c = _reader.Read();
                if (c == '"' && sb.Length == 0)
                {
                    // quoted field
                    while (true)
                    {
                        c = _reader.Read();
                        if (c < 0) { error = "A quoted field is not closed."; _eof = true; fields.Add(sb.ToString()); return fields.ToArray(); }
                        if (c == '"')
                        {
                            if (_reader.Peek() == '"') { _reader.Read(); sb.Append('"'); continue; }
                            break;
                        }
                        sb.Append((char)c);
                    }
                    c = _reader.Read();
                    while (c == ' ' || c == '\t') c = _reader.Read();
                    if (c != ',' && c != '\r' && c != '\n' && c >= 0)
                    {
                        error = "Unexpected text after a closing quote.";
                        SkipLine(c);
                        fields.Add(sb.ToString());
                        return fields.ToArray();
                    }
                }
                else
                {
                    // Unquoted fields keep their surrounding spaces here, and a line starting with
                    // '#' is read as a record; the library by default trims unquoted fields and
                    // skips such comment lines.
                    while (c >= 0 && c != ',' && c != '\r' && c != '\n') { sb.Append((char)c); c = _reader.Read(); }
                }
                fields.Add(sb.ToString());
                sb.Length = 0;
                if (c == ',') continue;
                if (c == '\r' && _reader.Peek() == '\n') _reader.Read();
                if (c < 0) _eof = true;
                return fields.ToArray();
            }
        }

        private void SkipLine(int c)
        {
            while (c >= 0 && c != '\n' && c != '\r') c = _reader.Read();
            if (c == '\r' && _reader.Peek() == '\n') _reader.Read();
            if (c < 0) _eof = true;
        }
    }
}
