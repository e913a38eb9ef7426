/*
 * Gathers application profiles, custom load statements and removal keys, then turns them into load
 * strategies that it loads and later unloads. The constructor finds the assembly holding the
 * embedded profile resources, either by name or by walking up the call stack. The command classes
 * at the end each forward one change to an operation. Load then builds the statement list in
 * CreateStrategies, creates and loads each strategy, and records the ones that loaded so Unload
 * can tear them down in reverse order.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using PelvaVio.Core.Log;
using System.IO;
using System.Diagnostics;

namespace PelvaVio.Core.Services
{
    internal class LoadOperation
    {
        /// <summary>
        /// Strategies that loaded, kept in load order while Load runs and then reversed.
        /// </summary>
        private List<ILoadStrategy> loaders = new List<ILoadStrategy>();
        private Assembly _profileAssembly;
        private List<LoadStatement> _statements = new List<LoadStatement>();
        /// <summary>
        /// One profile per location: adding a second profile for a location already present makes
        /// Dictionary.Add throw, while removing an absent location does nothing.
        /// </summary>
        private Dictionary<ServiceLocation, ApplicationProfileAttribute> _profiles = new Dictionary<ServiceLocation, ApplicationProfileAttribute>();
        /// <summary>
        /// Removals are only applied inside CreateStrategies, so a key recorded here also drops
        /// statements added after it.
        /// </summary>
        private List<string> _removes = new List<string>();
        private ILog Logger = LogManager.GetLogger();

        // this load operation must be able to find it's profiles in the same assembly as the caller
        internal LoadOperation(string resources)
        {
            // Only a missing file is caught; any other failure from Assembly.Load propagates to
            // the caller.
            try
            {
                _profileAssembly = Assembly.Load(resources);
            }
            catch (FileNotFoundException)
            {
                _profileAssembly = null;
            }

            if (_profileAssembly == null)
            {
                Assembly currentAssembly = this.GetType().Assembly;
                // Skipping one frame leaves out this constructor. The first caller frame from
                // another assembly that carries profile resources wins. If none qualifies,
                // _profileAssembly stays null and LoadProfile later throws.
                StackTrace stackTrace = new StackTrace(1, false);
                for (int index = 0; index < stackTrace.FrameCount; index++)
                {
                    StackFrame frame = stackTrace.GetFrame(index);

                    Type currentType = frame.GetMethod().DeclaringType;
                    if (currentType != null && currentType.Assembly.FullName != currentAssembly.FullName)
                    {
                        currentAssembly = currentType.Assembly;
                        if (HasProfiles(currentAssembly))
                        {
                            _profileAssembly = currentAssembly;
                            break;
                        }
                    }
                }
            }
        }

        private static Boolean HasProfiles(Assembly asm)
        {
            foreach (String resource in asm.GetManifestResourceNames())
            {
                if (resource.IndexOf(@"Load.Profile") >= 0)
                    return true;
            }
            return false;
        }

        public override string ToString()
        {
            List<string> packByteArray = new List<string>();
            foreach(object o in loaders)
                packByteArray.Add(string.Format("{0}", o));
            foreach(object o in _statements)
                packByteArray.Add(string.Format("{0}", o));
            foreach(KeyValuePair<ServiceLocation, ApplicationProfileAttribute> kvp in _profiles)
                packByteArray.Add(string.Format("{0},{1}", kvp.Key, kvp.Value));
            return string.Join(";", packByteArray.ToArray());
        }

        public void AddProfile(ServiceLocation location, ServiceConfiguration configuration)
        {
            _profiles.Add(location, new ApplicationProfileAttribute(location, configuration));
        }

        public void RemoveProfile(ServiceLocation location)
        {
            _profiles.Remove(location);
        }

        public void ClearProfiles()
        {
            _profiles.Clear();
        }

        public void AddLoad(LoadStatement statement)
        {
            _statements.Add(statement);
        }

        public void RemoveLoad(string key)
        {
            _removes.Add(key);
        }

        /// <summary>
        /// A null filter accepts every strategy. A statement whose Create throws is logged and
        /// skipped, but an exception from strategy.Load is not caught. The key cache is local to
        /// one call, so a second Load adds strategies again.
        /// </summary>
        public void Load(LoadFilterDelegate filter)
        {
            Dictionary<string, string> cache = new Dictionary<string, string>();

            // map from LoadStratgies back to commands
            foreach (LoadStatement statement in CreateStrategies())
            {
                ILoadStrategy strategy = null;

                try
                {
                    strategy = statement.Create();
                }
                catch (Exception e)
                {
                    // If formatting the warning itself throws, a plain warning is written instead
                    // so the loop continues.
                    try { Logger.WarnFormat("Failed loading service {0}", statement, e); }
                    catch { Logger.Warn("Failed loading service", e); }
                    continue;
                }

                // Only loaded strategies enter the cache. The first loaded statement for a key
                // wins, and a strategy the filter rejects does not block a later one with the same
                // key.
                if (!cache.ContainsKey(strategy.Key))
                {
                    if(filter == null || filter(strategy))
                    {
                        strategy.Load();
                        loaders.Add(strategy);
                        cache.Add(strategy.Key, String.Empty);
                    }
                }
            }
            // Reversing makes Unload tear strategies down in the opposite order to loading.
            loaders.Reverse();
        }

        private bool LoadFilter(ILoadStrategy strategy)
        {
            return true;
        }

        /// <summary>
        /// This is an insertion sort that moves an item left only past strictly greater elements,
        /// so equal priorities keep their order; for example, priorities 2a, 1, 2b become 1, 2a,
        /// 2b.
        /// </summary>
        private static void StableSort(List<LoadStatement> list, IComparer<LoadStatement> comparer)
        {
            for (int i = 1; i < list.Count; i++)
            {
                LoadStatement item = list[i];
                int j = i - 1;
                while (j >= 0 && comparer.Compare(list[j], item) > 0)
                {
                    list[j + 1] = list[j];
                    j--;
                }
                list[j + 1] = item;
            }
        }

        /// <summary>
        /// A failing strategy is logged and the rest still unload; the list is then emptied, so a
        /// second Unload does nothing.
        /// </summary>
        public void Unload()
        {
            foreach (ILoadStrategy strategy in loaders)
            {
                try
                {
                    strategy.Unload();
                }
                catch (Exception e)
                {
                    Logger.Error(string.Format("Failed to unload {0}", strategy.ToString()), e);
                }
            }
            loaders.Clear();
        }

        IEnumerable<LoadStatement> LoadProfile(ApplicationProfileAttribute profile)
        {
            bool found = false;
            // A resource matches if it equals this name ignoring case, or ends with it after a
            // dot, with or without .txt, as in Ns.Load.Profile.X.Y.txt for location X and
            // configuration Y.
            string profileName = string.Format("Load.Profile.{0}.{1}", profile.Location, profile.Configuration);
            if (_profileAssembly != null)
            {
                foreach (string name in _profileAssembly.GetManifestResourceNames())
                {
                    if (StringComparer.OrdinalIgnoreCase.Equals(profileName, name) ||
                        name.EndsWith("." + profileName, StringComparison.OrdinalIgnoreCase) ||	
                        name.EndsWith("." + profileName + ".txt", StringComparison.OrdinalIgnoreCase))
                    {
                        found = true;
                        profileName = name;
                        break;
                    }
                }
            }
            if (!found)
                throw new BelnoRen.LoadException("Unable to locate profile resource:", string.Format("{0}, {1}", profileName, _profileAssembly));

            StreamReader sr = null;

            try
            {
                sr = new StreamReader(_profileAssembly.GetManifestResourceStream(profileName));
                // The retriever parses every line in its constructor, so disposing the reader
                // afterwards is fine; a malformed line throws here.
                LoadStatementRetriever retriever = new LoadStatementRetriever(sr.ReadToEnd());
                return retriever.Statements;
            }
            finally
            {
                if (sr != null)
                    sr.Dispose();
            }
        }

        /// <summary>
        /// The result holds profile statements in dictionary order, then custom statements in the
        /// order they were added, minus every statement whose StatementKey equals a removed key.
        /// </summary>
        IEnumerable<LoadStatement> CreateStrategies()
        {	// Profile statements can add or remove custom statements, so we do this lazily at the last possible moment to make sure all the custom statements have been added
            List<LoadStatement> statements = new List<LoadStatement>();

            foreach (ApplicationProfileAttribute profile in _profiles.Values)
                statements.AddRange(LoadProfile(profile));

            foreach(LoadStatement statement in _statements)
                statements.Add(statement);

            foreach (string key in _removes)
            {
                for (int index = statements.Count - 1; index >= 0; index--)
                {
                    if (key == statements[index].StatementKey)
                        statements.RemoveAt(index);
                }
            }

            // With profiles alone the statements keep their resource order; once custom statements
            // or removals exist, they are stably sorted by priority.
            if (_statements.Count > 0 || _removes.Count > 0)
                StableSort(statements, new LoadPriorityCompare());	// speical sort that only arrainges based on priorities

            return statements;
        }
    }

    // user commands
    internal class AddApplicationProfile : ILoadCommand
    {
        readonly ServiceLocation _location;
        readonly ServiceConfiguration _configuration;
        public AddApplicationProfile(ServiceLocation location, ServiceConfiguration configuration)
        {
            _location = location;
            _configuration = configuration;
        }
        /// <summary>
        /// Each command class stores its arguments and turns Execute into one call on the given
        /// LoadOperation.
        /// </summary>
        public void Execute(LoadOperation operation)
        {
            operation.AddProfile(_location, _configuration);
        }
    }

    internal class RemoveApplicationProfile : ILoadCommand
    {
        readonly ServiceLocation _location;
        public RemoveApplicationProfile(ServiceLocation location)
        {
            _location = location;
        }
        public void Execute(LoadOperation operation)
        {
            operation.RemoveProfile(_location);
        }
    }

    internal class ClearApplicationProfile : ILoadCommand
    {
        public void Execute(LoadOperation operation)
        {
            operation.ClearProfiles();
        }
    }

    internal class AddLoad : ILoadCommand
    {
        LoadStatement _statement;
        public AddLoad(LoadStatement statement)
        {
            _statement = statement;
        }
        public void Execute(LoadOperation operation)
        {
            operation.AddLoad(_statement);
        }
    }

    internal class RemoveLoad : ILoadCommand
    {
        string _key;
        public RemoveLoad(string key)
        {
            _key = key;
        }
        public void Execute(LoadOperation operation)
        {
            operation.RemoveLoad(_key);
        }
    }
}
