/*
 * Holds a set of on/off flags keyed by string id, one for each active SmartAdvisorQualification,
 * and converts them to and from an RListData text form. A static default list, built once with
 * every flag off, seeds each new instance. The constructor clones each default, so changing one
 * instance never alters the defaults or any other instance. FromString applies stored flags on top
 * of those defaults, and ToString writes every current flag back out as an id paired with "1" or
 * "0".
 */
using PelvaVio.Core;
using PelvaVio.Core.Utils;

using System.Collections.Generic;

namespace PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes
{
    /// <summary>
    /// One flag with a fixed id and name and a changeable boolean; only code in the same assembly
    /// can create one.
    /// </summary>
    public class SmartAdvisorQualificationOption : IClone<SmartAdvisorQualificationOption>
    {
        private string _id;

        private string _name;

        private bool _value;

        internal SmartAdvisorQualificationOption(string id, string name, bool value)
        {
            _id = id;
            _name = name;
            _value = value;
        }

        /// <summary>
        /// Copy constructor used by Clone; it copies the three fields, so the copy's Value can
        /// change independently.
        /// </summary>
        internal SmartAdvisorQualificationOption(SmartAdvisorQualificationOption rhs)
        {
            _id = rhs._id;
            _name = rhs._name;
            _value = rhs._value;
        }

        public string Id
        {
            get { return _id; }
        }

        public string Name
        {
            get { return _name; }
        }

        public bool Value
        {
            get { return _value; }
            set { _value = value; }
        }

        public SmartAdvisorQualificationOption Clone()
        {
            return new SmartAdvisorQualificationOption(this);
        }
    }

    public class SmartAdvisorQualificationOptions
    {
        private static List<SmartAdvisorQualificationOption> _defaultQualifications;

        static SmartAdvisorQualificationOptions()
        {
            _defaultQualifications = new List<SmartAdvisorQualificationOption>();

            foreach (SmartAdvisorQualification qualification in SmartAdvisorQualification.ActiveItems) {
                // The qualification's Value, converted to a string, becomes the id that the text
                // form and GetValue use.
                _defaultQualifications.Add(new SmartAdvisorQualificationOption(qualification.Value.ToString(), qualification.Name, false));
            }
        }

        private Dictionary<string, SmartAdvisorQualificationOption> _qualifications = new Dictionary<string, SmartAdvisorQualificationOption>();

        private SmartAdvisorQualificationOptions(IEnumerable<SmartAdvisorQualificationOption> qualificationOptions)
        {
            foreach (SmartAdvisorQualificationOption qualification in qualificationOptions) {
                // Cloned so the shared default objects are never mutated; a repeated id would make
                // Add throw.
                _qualifications.Add(qualification.Id.ToString(), qualification.Clone());
            }
        }

        private SmartAdvisorQualificationOptions(string text) : this(_defaultQualifications)
        {
            // Null or empty text leaves every flag at its default of false.
            if (string.IsNullOrEmpty(text)) {
                return;
            }

            RListData list = RListData.FromString(text);

            foreach (RListData itemlist in list.Children) {
                // Each child is read with the id at position 0 and the flag at position 1.
                string id = itemlist.GetChild(0).Data;
                string s = itemlist.GetChild(1).Data;
                // Only the exact string "1" counts as true; "0", "true" or anything else gives
                // false.
                bool value = s == "1";

                SmartAdvisorQualificationOption qualificationOption = null;

                // Ids that are not among the active qualifications are skipped, so they do not
                // reappear in a later ToString.
                if (_qualifications.TryGetValue(id, out qualificationOption)) {
                    qualificationOption.Value = value;
                }
            }
        }
        
        /// <summary>
        /// Read options from string
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static SmartAdvisorQualificationOptions FromString(string text)
        {
            return new SmartAdvisorQualificationOptions(text);
        }

        /// <summary>
        /// Write options as a string
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            List<RListData> items = new List<RListData>();

            foreach (SmartAdvisorQualificationOption qualificationOption in _qualifications.Values) {
                // Writes every option, including those that are still false.
                items.Add(new RListData(qualificationOption.Id, qualificationOption.Value ? "1" : "0"));
            }

            return new RListData(items).ToString();
        }

        /// <summary>
        /// Gets the list of SmartAdvisorQualification options
        /// </summary>
        public IEnumerable<SmartAdvisorQualificationOption> Qualifications
        {
            get 
            { 
                foreach (SmartAdvisorQualificationOption qualification in _qualifications.Values) {
                    // Yields the live option objects, so setting Value on one of them changes this
                    // instance's state.
                    yield return qualification;
                }
            }
        }

        /// <summary>
        /// Returns the value
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool GetValue(string id)
        {
            SmartAdvisorQualificationOption qualification = null;

            if (!_qualifications.TryGetValue(id, out qualification)) {
                // An unknown id reads as false, which callers cannot tell apart from a flag that
                // is off.
                return false;
            }

            return qualification.Value;
        }

        /// <summary>
        /// Sets a Qualification
        /// </summary>
        /// <param name="qualificationId"></param>
        /// <param name="value"></param>
        public void SetQualification(string qualificationId, bool value)
        {
            SmartAdvisorQualificationOption qualification = null;

            if (!_qualifications.TryGetValue(qualificationId, out qualification)) {
                // Unknown ids are ignored, so this never adds a new option.
                return;
            }

            qualification.Value = value;
        }

        /// <summary>
        /// Counts the number of qualifications with the specified value
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public int GetCountByValue(bool value)
        {
            int count = 0;

            foreach (SmartAdvisorQualificationOption qualification in _qualifications.Values) {
                if (qualification.Value == value) {
                    count++;
                }
            }

            // For example, with three options of which two are on, GetCountByValue(true) is 2 and
            // GetCountByValue(false) is 1; the two results always add up to the number of options.
            return count;
        }
    }
}
