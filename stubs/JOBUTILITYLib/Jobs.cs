// Stand-in for Canon's JobUtility COM objects (the interop of JOBUTILITYLib), written for this project:
// only what 018 calls. CaptureOnTouch keeps a scanner's job list in the registry; this stand-in keeps it
// there too, one subkey per job slot ("Job1" .. "Job<NumOfJob>") under
// Software\Canon Electronics Inc.\OneTouch\<scanner_name> of the hive reg_parent_key names. A slot is
// taken when it has values.
using System;
using System.Collections.Generic;
using Microsoft.Win32;

namespace JOBUTILITYLib
{
    public enum HKEYID
    {
        HKEYID_CURRENT_USER = 0,
        HKEYID_LOCAL_MACHINE = 1
    }

    /// <summary>A scanner's job list: slots 1 to NumOfJob, read from the registry by read().</summary>
    public class JobsClass
    {
        private bool[] _taken = new bool[0];

        public int NumOfJob { get; set; }

        public HKEYID reg_parent_key { get; set; }

        public string scanner_name { get; set; }

        internal RegistryKey Hive
        {
            get { return reg_parent_key == HKEYID.HKEYID_LOCAL_MACHINE ? Registry.LocalMachine : Registry.CurrentUser; }
        }

        internal string SlotKey(int index)
        {
            return @"Software\Canon Electronics Inc.\OneTouch\" + scanner_name + @"\Job" + index;
        }

        public void read()
        {
            _taken = new bool[NumOfJob + 1];
            for (int i = 1; i <= NumOfJob; i++)
            {
                using (RegistryKey key = Hive.OpenSubKey(SlotKey(i)))
                {
                    _taken[i] = key != null && key.ValueCount > 0;
                }
            }
        }

        /// <summary>The first free slot from <paramref name="start"/> on; NumOfJob + 1 when all are taken.</summary>
        public int get_BlankJob(int start)
        {
            for (int i = Math.Max(1, start); i <= NumOfJob; i++)
            {
                if (!_taken[i])
                    return i;
            }
            return NumOfJob + 1;
        }

        public Job get_Job(int index)
        {
            if (index < 1 || index > NumOfJob)
                throw new ArgumentOutOfRangeException("index");
            return new Job(this, index);
        }

        internal void MarkTaken(int index)
        {
            _taken[index] = true;
        }
    }

    /// <summary>One job slot: set_data collects the values, write() stores them in the slot.</summary>
    public class Job
    {
        private readonly JobsClass _jobs;
        private readonly int _index;
        private readonly Dictionary<string, object> _data = new Dictionary<string, object>();

        internal Job(JobsClass jobs, int index)
        {
            _jobs = jobs;
            _index = index;
        }

        public void set_data(string name, object value)
        {
            _data[name] = value;
        }

        public void write()
        {
            using (RegistryKey key = _jobs.Hive.CreateSubKey(_jobs.SlotKey(_index)))
            {
                foreach (KeyValuePair<string, object> item in _data)
                {
                    object value = item.Value;
                    if (value is byte[])
                        key.SetValue(item.Key, value, RegistryValueKind.Binary);
                    else if (value is string)
                        key.SetValue(item.Key, value, RegistryValueKind.String);
                    else
                        key.SetValue(item.Key, Convert.ToInt32(value), RegistryValueKind.DWord);
                }
            }
            _jobs.MarkTaken(_index);
        }
    }
}
