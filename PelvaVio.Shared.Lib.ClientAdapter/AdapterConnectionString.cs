/*
 * Holds a set of named string parameters in a case-insensitive dictionary, and File and Source are
 * typed shortcuts over that same store. Setting a name replaces any earlier value. Reading an
 * unknown name gives null instead of throwing, and Reset empties every entry.
 */
using System;
using System.Collections.Generic;
namespace PelvaVio.Shared.Lib.ClientAdapter 
{
    public class AdapterConnectionString
    {
        public void SetParameter(string name, string value)
        {
            if (!_parameters.ContainsKey(name))
            {
                _parameters.Add(name, value);
                return;
            }
            _parameters[name] = value;
        }

        public string GetParameter(string name)
        {
            string value = string.Empty;
            // On a miss, TryGetValue overwrites value with default, so the empty-string start
            // never reaches the caller and a missing name comes back as null.
            if (!_parameters.TryGetValue(name, out value)) {
                value = null;
            }
            return value;
        }

        public void Reset()
        {
            _parameters.Clear();
        }

        /// <summary>
        /// Keys compare without regard to case, so "file" and "File" address the same entry as
        /// Constants.File.
        /// </summary>
        private readonly Dictionary<string, string> _parameters =
            new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);

        public static class Constants
        {
            public const string File = "File";
            public const string Source = "Source";
        }

        public string File
        {
            get
            {
                return GetParameter(Constants.File);

            }
            set
            {
                SetParameter(Constants.File, value);
            }

        }

        public string Source
        {
            get
            {
                return GetParameter(Constants.Source);

            }
            set
            {
                SetParameter(Constants.Source, value);
            }

        }
    }
}
