/*
 * Reads a line-based INI-style file into an ordered list of named sections, each holding ordered
 * name/value entries, and writes that list back out. The usual order is to construct ConfigFile
 * with a path, call Parse, look up or change entries in memory, then call Update to persist them.
 * Methods report success through a RetCode result, and each one first resets an error code that
 * LastError exposes afterwards. Most of these methods catch exceptions and turn them into an error
 * code instead of letting them propagate.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace ProfileMaker
{
	/// <summary>
	/// Name is fixed at construction; only Value can change, which is how SetEntry updates a
	/// setting in place.
	/// </summary>
	internal class ConfigEntry
	{
		private string name;
		private string value;
		
		public ConfigEntry(string name, string value)
		{
			this.name = name;
			this.value = value;
		}
		
		public string Name
		{
			get { return name; }
		}
		
		public string Value
		{
			get { return value; }
			set { this.value = value; }
		}
	}
	
	internal class ConfigSection
	{
		private string name;
		private List<ConfigEntry> entries;
		
		/// <summary>
		/// Both codes are overwritten by every AddEntry or GetEntry call, so LastError only
		/// reflects the most recent call.
		/// </summary>
		private RetCode retCode;
		private Error lastError;
		
		public ConfigSection(string name)
		{
			this.name = name;
			this.entries = new List<ConfigEntry>();
		}
		
		public RetCode AddEntry(ConfigEntry entry)
		{
			this.retCode = RetCode.RET_OK;
			this.lastError = Error.NONE;
			
			if (entry != null) {
				this.entries.Add(entry);
			} else {
				this.retCode = RetCode.RET_ERROR;
				this.lastError = Error.ERR_ADD_ENTRY;
			}
			
			return this.retCode;
		}
		
		public string Name
		{
			get { return this.name; }
		}
		
		public int GetEntryCount()
		{
			return this.entries.Count;
		}
		
		public List<ConfigEntry> Entries
		{
			get { return this.entries; }
		}
		
		/// <summary>
		/// Out-of-range indexes are routed through the catch block, so the caller gets RET_ERROR
		/// with ERR_GET_ENTRY and a null entry rather than an exception.
		/// </summary>
		public RetCode GetEntry(int index, out ConfigEntry entry)
		{
			this.retCode = RetCode.RET_OK;
			this.lastError = Error.NONE;
			
			entry = null;
			
			try {
				if (index < 0 || index >= this.entries.Count) {
					throw new IndexOutOfRangeException();
				}
				
				entry = this.entries[index];
			} catch (Exception e) {
				string tmp_err_msg = e.Message;
				this.retCode = RetCode.RET_ERROR;
				this.lastError = Error.ERR_GET_ENTRY;
			}
			
			return this.retCode;
		}
		
		public Error LastError
		{
			get { return this.lastError; }
		}
	}
	
	/// <summary>
	/// Sections are kept in file order and may repeat a name; lookups by name use the first match.
	/// </summary>
	internal class ConfigFile
	{
		private List<ConfigSection> sections;
		private	string path;
		
		private RetCode retCode;
		private Error lastError;
		
		public ConfigFile(string path)
		{
			if (path == null) {
				throw new InvalidDataException();
			}
			
			this.path = path;
			this.sections = new List<ConfigSection>();
		}
		
		public RetCode Parse()
		{
			this.retCode = RetCode.RET_OK;
			this.lastError = Error.NONE;
			
			StreamReader fd = null;
			string buf;
			ConfigSection section = null;
			
			try {
				fd = new StreamReader(this.path);
				
				while ((buf = fd.ReadLine()) != null) {
					// Trimming the whole line means "a = b" still yields the name "a " and the
					// value " b", because the split happens afterwards.
					buf = buf.Trim();
					
					// A header is closed only when the next header or end of file is reached, so
					// entries always attach to the most recent header.
					if (buf.StartsWith("[") && buf.EndsWith("]")) {
						if (section != null) {
							this.sections.Add(section);
						}
						string t_buf = buf.Substring(1, buf.Length - 2);
						
						section = new ConfigSection(t_buf);
					} else {
						char[] split_chars = {'='};
						string[] arr = buf.Split(split_chars);
						
						// A blank line, a line with no '=', or a value that contains '=' gives a
						// length other than 2 and aborts the whole parse with ERR_PARSE. Sections
						// completed before that line stay in the list.
						if (arr.Length != 2) {
							throw new InvalidDataException();
						}
						
						// Entries that appear before the first header are read and then dropped.
						if (section != null) {
							section.AddEntry(new ConfigEntry(arr[0], arr[1]));
						}
					}
				}
				
				// The last open section has no following header to close it, so it is added here.
				if (section != null) {
					this.sections.Add(section);
				}
				
			} catch (Exception e) {
				string tmp_err_msg = e.Message;
				this.retCode = RetCode.RET_ERROR;
				this.lastError = Error.ERR_PARSE;
			} finally {
				if (fd != null) {
					fd.Close();
				}
			}
			
			return this.retCode;
		}
		
		public RetCode Update()
		{
			this.retCode = RetCode.RET_OK;
			this.lastError = Error.NONE;
			
			TextWriter fd = null;
			
			try {
				// The file is truncated and rewritten from memory in list order; comments or lines
				// dropped during Parse are not preserved.
				fd = new StreamWriter(this.path);
				
				foreach (ConfigSection section in this.sections) {					
					fd.WriteLine("[" + section.Name + "]");
					
					foreach (ConfigEntry entry in section.Entries) {
						fd.WriteLine(entry.Name + "=" + entry.Value);
					}
				}
			} catch (Exception e) {
				string tmp_err_msg = e.Message;
				this.retCode = RetCode.RET_ERROR;
				this.lastError = Error.ERR_UPDATE_DATA;
			} finally {
				if (fd != null) {
					fd.Close();
				}
			}
			
			return this.retCode;
		}
		
		/// <summary>
		/// Starts pessimistic with ERR_GET_ENTRY and switches to success only when a match is
		/// found. If a section has the right name but lacks the entry, the search goes on to later
		/// sections with the same name.
		/// </summary>
		public RetCode GetEntry(string section_name, string entry_name, out ConfigEntry config_entry)
		{
			this.retCode = RetCode.RET_ERROR;
			this.lastError = Error.ERR_GET_ENTRY;
			
			config_entry = null;
			
			try {
				foreach (ConfigSection section in this.sections) {
					if (section.Name == section_name) {
						foreach (ConfigEntry entry in section.Entries) {
							if (entry.Name == entry_name) {
								config_entry = entry;
								break;
							}
						}
					}
					
					if (config_entry != null) {
						this.retCode = RetCode.RET_OK;
						this.lastError = Error.NONE;
						break;
					}
				}
			} catch (Exception e) {
				string tmp_err_msg = e.Message;
			}
			
			return this.retCode;
		}
		
		/// <summary>
		/// Changes only the value of an existing entry, taken from the passed entry's Value. A
		/// missing section or name leaves the error set, and a null config_entry ends in the catch
		/// with the same result.
		/// </summary>
		public RetCode SetEntry(string section_name, ConfigEntry config_entry)
		{
			this.retCode = RetCode.RET_ERROR;
			this.lastError = Error.ERR_SET_ENTRY;
			
			try {
				bool found = false;
				
				foreach (ConfigSection section in this.sections) {
					if (section.Name == section_name) {
						foreach (ConfigEntry entry in section.Entries) {
							if (entry.Name == config_entry.Name) {
								found = true;
								entry.Value = config_entry.Value;
								break;
							}
						}
					}
					
					if (found) {
						this.retCode = RetCode.RET_OK;
						this.lastError = Error.NONE;
						break;
					}
				}
			} catch (Exception e) {
				string tmp_err_msg = e.Message;
			}
			
			return this.retCode;
		}
		
		/// <summary>
		/// Appends to the first section with a matching name without checking for an existing entry
		/// of the same name. If no section matches, nothing is added and ERR_ADD_ENTRY remains.
		/// </summary>
		public RetCode AddEntry(string section_name, ConfigEntry config_entry)
		{
			this.retCode = RetCode.RET_ERROR;
			this.lastError = Error.ERR_ADD_ENTRY;
			
			try {
				foreach (ConfigSection section in this.sections) {
					if (section.Name == section_name) {
						section.Entries.Add(config_entry);
						this.retCode = RetCode.RET_OK;
						this.lastError = Error.NONE;
					}
					
					if (this.retCode == RetCode.RET_OK) {
						break;
					}
				}
			} catch (Exception e) {
				string tmp_err_msg = e.Message;
			}
			
			return this.retCode;
		}
		
		public List<ConfigSection> Sections
		{
			get { return this.sections; }
		}
		
		public int GetSectionCount()
		{
			return this.sections.Count;
		}
		
		public RetCode GetSection(int index, out ConfigSection section)
		{
			this.retCode = RetCode.RET_OK;
			this.lastError = Error.NONE;
			
			section = null;
			
			try {
				if (index < 0 || index >= this.sections.Count) {
					throw new IndexOutOfRangeException();
				}
				
				section = this.sections[index];
			} catch (Exception e) {
				string tmp_err_msg = e.Message;
				this.retCode = RetCode.RET_ERROR;
				this.lastError = Error.ERR_GET_SECTION;
			}
			
			return this.retCode;
		}
		
		/// <summary>
		/// Only the first section with a matching name is returned; if none matches, the section
		/// stays null with ERR_GET_SECTION.
		/// </summary>
		public RetCode GetSection(string section_name, out ConfigSection section)
		{
			this.retCode = RetCode.RET_ERROR;
			this.lastError = Error.ERR_GET_SECTION;
			
			section = null;
			
			try {
				foreach (ConfigSection tmp_section in this.sections) {
					if (tmp_section.Name == section_name) {
						this.retCode = RetCode.RET_OK;
						this.lastError = Error.NONE;
						section = tmp_section;
						break;
					}
				}
			} catch (Exception e) {
				string tmp_err_msg = e.Message;
				this.retCode = RetCode.RET_ERROR;
				this.lastError = Error.ERR_GET_SECTION;
			}
			
			return this.retCode;
		}
		
		public RetCode AddSection(ConfigSection section)
		{
			this.retCode = RetCode.RET_OK;
			this.lastError = Error.NONE;
			
			if (section == null) {
				this.retCode = RetCode.RET_ERROR;
				this.lastError = Error.ERR_ADD_SECTION;
			} else {
				this.sections.Add(section);
			}
			
			return this.retCode;
		}
		
		public Error LastError
		{
			get { return this.lastError; }
		}
	}
}
