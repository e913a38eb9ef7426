using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;

namespace PelvaVio.Client.Common.UI.Utilities
{
	/// <summary>
	/// Keeps chosen properties of a control between sessions ("view state"). Each property is named
	/// as "this.Name" (a property of the control itself) and stored as text under
	/// HKCU\Software\BelnoRenCorporation\ViewState\{control type}.
	/// </summary>
	public class PersistentControl
	{
		private const string ViewStateKey = @"Software\BelnoRenCorporation\ViewState\";

		private readonly Control _control;
		private readonly List<string> _properties = new List<string>();

		public PersistentControl(Control control)
		{
			_control = control;
		}

		public void AddViewStateProperty(string propertyPath)
		{
			_properties.Add(propertyPath);
		}

		/// <summary>Sets each registered property that has a stored value; the others keep theirs.</summary>
		public void ReadViewState()
		{
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(ViewStateKey + _control.GetType().FullName))
			{
				if (key == null)
					return;

				foreach (string path in _properties)
				{
					string text = key.GetValue(path) as string;
					PropertyInfo property = FindProperty(path);
					if (text == null || property == null)
						continue;

					MethodInfo setter = property.GetSetMethod(true);
					if (setter == null)
						continue;

					TypeConverter converter = TypeDescriptor.GetConverter(property.PropertyType);
					setter.Invoke(_control, new object[] { converter.ConvertFromInvariantString(text) });
				}
			}
		}

		/// <summary>Stores the current value of each registered property; a null value is stored as empty.</summary>
		public void SaveViewState()
		{
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(ViewStateKey + _control.GetType().FullName))
			{
				foreach (string path in _properties)
				{
					PropertyInfo property = FindProperty(path);
					if (property == null)
						continue;

					object value = property.GetValue(_control, null);
					TypeConverter converter = TypeDescriptor.GetConverter(property.PropertyType);
					key.SetValue(path, value == null ? string.Empty : converter.ConvertToInvariantString(value));
				}
			}
		}

		private PropertyInfo FindProperty(string path)
		{
			string name = path.StartsWith("this.", StringComparison.Ordinal) ? path.Substring(5) : path;
			return _control.GetType().GetProperty(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		}
	}
}
