/*
 * Exposes one TWAIN scanner's settings through IScanOptions: the constructor loads them from the
 * user configuration, property setters write into a single TwainScannerSettings object and raise
 * PropertyChanged, and Save writes that object back as XML. Device-only values such as brightness
 * limits or feeder state are read from an opened data source on first use and cached in a
 * dictionary. SetupDevice and SetDefaults copy values between the settings and a VSTwain instance
 * in opposite directions, matching public properties by name and type through reflection. Report
 * logs, at debug level, the capabilities the source lists as supported.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using System.Xml.Serialization;
using PelvaVio.Client.Scanner.Interfaces;
using Vintasoft.Twain;
using PixelType = Vintasoft.Twain.PixelType;
using PelvaVio.Core.Configuration;
using PelvaVio.Core.Log;
using System.Xml;
using System.Reflection;
using System.Diagnostics;
using BelnoRen.Client;

namespace PelvaVio.Client.Scanner.Implementation
{
	internal class TwainScanOptions : IScanOptions, INotifyPropertyChanged
	{
		private static readonly ILog Logger = LogManager.GetLogger();
		/// <summary>
		/// Static, so one serializer is shared by every instance for Read and the XmlTextWriter
		/// overload of Save.
		/// </summary>
		private static XmlSerializer __serializer = new XmlSerializer(typeof(TwainScannerSettings));

		/// <summary>
		/// Not null once the constructor finishes; every settable IScanOptions property reads and
		/// writes through this object, and the Settings setter replaces it.
		/// </summary>
		private TwainScannerSettings _settings;

		/// <summary>
		/// An empty dictionary means the device has not been queried yet, which is what
		/// TryGetTwainOption checks before opening the source.
		/// </summary>
		private readonly Dictionary<string, object> _deviceInfo = new Dictionary<string, object>();

		/// <summary>
		/// Each name is looked up as a public VSTwain property by GetDeviceInfo; a name with no
		/// matching property ends in a logged warning and no cache entry.
		/// </summary>
		private static readonly string[] _deviceInfoProperties = new[]
		{
				"BrightnessMaxValue",
				"BrightnessMinValue",
				"ContrastMaxValue",
				"ContrastMinValue",
				"DeviceOnline",
				"Duplex",
				"FeederLoaded",
				"FeederPresent",
				"PaperDetectable",
		};

		/// <summary>
		/// Any failure while loading stored settings, including a missing service or bad XML, is
		/// swallowed by the empty catch, and the finally block then falls back to fresh settings.
		/// </summary>
		internal TwainScanOptions(int sourceIx, string name)
		{
			try
			{
				var cfg = ServiceManager.Get<IConfigurationManager>();

				// With a PathChar of '/', for example, this gives "Options/Scanners/", the folder
				// Save writes to as well.
				SettingsPath = "Options" + cfg.PathChar + "Scanners" + cfg.PathChar;
				// Path characters in the scanner name become underscores, so with '/' as PathChar
				// the name "HP/Scan" is stored under the key "HP_Scan".
				var prop = cfg.GetUserProperty(SettingsPath, name.Replace(cfg.PathChar, '_'));

				if (prop != null && !String.IsNullOrEmpty(prop.Value))
				{
					_settings = new TwainScannerSettings((ScannerSettings
						.FromXml(prop.Value)));
					// The passed index and name overwrite whatever the stored XML held, so the
					// loaded settings follow the current source.
					_settings.ScannerIndex = sourceIx;
					_settings.ScannerName = name;
				}
			}
			catch { }
			finally
			{
				// The finally block also runs after the swallowed exception.
				if (_settings == null)
				{
					_settings = new TwainScannerSettings(sourceIx, name);
				}
			}
		}

		private void Report()
		{
			// The using block disposes the TWAIN object even when the source fails to open and the
			// exception below is thrown.
			using (var twain = TwainScanController.OpenTwain())
			{
				twain.SourceIndex = ScannerId;
				twain.ShowUI = false;
				twain.ModalUI = true;
				twain.ShowIndicators = false;
				twain.DisableAfterAcquire = true;

				twain.OpenDataSource();

				if (twain.DataSourceState == DataSourceState.NotOpen)
				{
					throw new ScanConnectFailureException(ScannerName);
				}

				try
				{
					// Asking for SupportedCaps as SupportedValues yields the capability ids as
					// CapItems, which are turned into DeviceCapability values below.
					twain.Capability = (int)DeviceCapability.SupportedCaps;
					twain.CapType = CapType.SupportedValues;
					twain.GetCap();
					var caps = new List<DeviceCapability>();
					for (int i = 0; i < twain.CapNumItems; i++)
					{
						caps.Add((DeviceCapability)Convert.ToInt32(twain.CapItems[i]));
					}

					// Sorting by enum name makes the debug log alphabetical instead of following
					// the device's order.
					caps.Sort(new CapByNameComparer());

					foreach (var cap in caps)
					{
						twain.Capability = (int)cap;
						twain.GetCap();
						Object value = null;

						// The branch depends on CapType as it stands after this GetCap call.
						switch (twain.CapType)
						{
							case CapType.CurrentValue:
								// Value types ordered at or after String32 in the enum are read as
								// strings; all others as numbers.
								if (twain.CapValueType >= CapValueType.String32)
								{
									value = twain.CapStringValue;
								}
								else
								{
									value = twain.CapValue;
								}

								break;

							case CapType.DefaultValue:
							case CapType.SupportedValues:
								if (twain.CapValueType >= CapValueType.String32)
								{
									// Only the first CapNumItems entries are joined, e.g. three
									// items give "A|B|C".
									value = String.Join("|", twain.CapStringItems, 0, twain.CapNumItems);
								}
								else
								{
									List<String> strs = new List<string>();
									// Each item is cast to float and formatted, then the join
									// keeps the first CapNumItems strings.
									foreach (float f in twain.CapItems)
									{
										strs.Add(f.ToString());
									}
									value = String.Join("|", strs.ToArray(), 0, twain.CapNumItems);
								}

								break;

							case CapType.SupportedValuesRange:
								var cur = twain.CapValue;
								var def = twain.CapDefValue;

								var mn = twain.CapMinValue;
								var mx = twain.CapMaxValue;
								var step = twain.CapStepSize;

								// Produces a line such as "cur=100, def=100, min=50, max=600,
								// step=50".
								value = String.Format("cur={0}, def={1}, min={2}, max={3}, step={4}", cur, def, mn, mx, step);
								break;
						}

						// For a CapType not handled by the switch, value stays null and is logged
						// as empty.
						Logger.DebugFormat("{0} = {1}", cap, value);
					}
				}
				finally
				{
					// Closing in finally releases the source even if a query throws partway
					// through the list.
					twain.CloseDataSource();
				}
			}
		}

		/// <summary>
		/// The getter returns a new ScannerSettings built from the current settings; the setter
		/// replaces _settings and raises no PropertyChanged.
		/// </summary>
		public ScannerSettings Settings
		{
			get
			{
				return new ScannerSettings(_settings);
			}
			set
			{
				_settings = new TwainScannerSettings(value);
			}
		}

		/// <summary>
		/// Settings for a different scanner name are rejected; that and any deserialization error
		/// are only logged, leaving _settings unchanged.
		/// </summary>
		private void Read(XmlTextReader rdr)
		{
			try
			{
				var settings = (TwainScannerSettings)__serializer.Deserialize(rdr);

				if (settings.ScannerName != ScannerName)
				{
					throw new ApplicationException("The settings do not match this scanner");
				}

				_settings = settings;
			}
			catch (Exception e)
			{
				Logger.Error("Failed to read scanner settings", e);
			}
		}

		private void Save(XmlTextWriter wtr)
		{
			__serializer.Serialize(wtr, _settings);
		}

		/// <summary>
		/// Uses the same path and underscore-replaced key as the constructor, so the next
		/// construction for this scanner finds the saved XML.
		/// </summary>
		public void Save()
		{
			var cfg = ServiceManager.Get<IConfigurationManager>();
			cfg.SetUserProperty(SettingsPath, new PropertyItem(ScannerName.Replace(cfg.PathChar, '_'), _settings.ToXml()));
		}

		/// <summary>
		/// Only properties readable and writable on both objects with the identical type are
		/// copied; reflection wraps setter exceptions, hence logging the inner message when
		/// present.
		/// </summary>
		internal void SetupDevice(VSTwain Twain)
		{
			foreach (var prp in _settings.GetType().GetProperties())
			{
				if (prp.CanRead && prp.CanWrite)
				{
					try
					{
						var twainProp = Twain.GetType().GetProperty(prp.Name);
						if (twainProp != null && twainProp.CanRead && twainProp.CanWrite && twainProp.PropertyType == prp.PropertyType)
						{
							twainProp.SetValue(Twain, prp.GetValue(_settings, null), null);
						}
					}
					catch (Exception ex)
					{
						Logger.WarnFormat("Property {0} set error: {1}", prp.Name, (ex.InnerException != null)
							? ex.InnerException.Message
							: ex.Message);
					}
				}
			}
		}

		/// <summary>
		/// Copies the device's current values into _settings through reflection, so no
		/// PropertyChanged events fire; it then fills the device info cache. A cancelled open is
		/// ignored silently, other errors are logged.
		/// </summary>
		public void SetDefaults()
		{
			try
			{
				using (var twain = OpenDevice())
				{
					foreach (var prp in _settings.GetType().GetProperties())
					{
						if (prp.CanRead && prp.CanWrite)
						{
							try
							{
								var twainProp = twain.GetType().GetProperty(prp.Name);
								// Readability of the VSTwain property is not checked here; a
								// property without a getter throws in GetValue and is logged by
								// the catch.
								if (twainProp != null && twainProp.PropertyType == prp.PropertyType)
								{
									prp.SetValue(_settings, twainProp.GetValue(twain, null), null);
								}
							}
							catch (Exception ex)
							{
								Logger.WarnFormat("Property {0} get/set error: {1}", prp.Name, (ex.InnerException != null)
									? ex.InnerException.Message
									: ex.Message);
							}
						}
					}

					GetDeviceInfo(twain);
				}
			}
			catch (OperationCanceledException)
			{
				//no action
			}
			catch (Exception e)
			{
				Logger.Error("Error reading scanner settings.", e);
			}
		}

		/// <summary>
		/// Marked so the debugger, under Just My Code, does not stop on the per-property exceptions
		/// this method catches.
		/// </summary>
		[DebuggerNonUserCode]
		private void GetDeviceInfo(VSTwain Twain)
		{
			foreach (var prp in _deviceInfoProperties)
			{
				try
				{
					var Prp = Twain.GetType().GetProperty(prp);

					_deviceInfo[prp] = Prp.GetValue(Twain, null);
				}
				catch (Exception ex)
				{
					Logger.WarnFormat("Property {0} get error: {1}", prp, (ex.InnerException != null)
						? ex.InnerException.Message
						: ex.Message);
				}
			}

			// The marker is added even when every read failed, so the cache is non-empty and
			// TryGetTwainOption will not reopen the device.
			_deviceInfo["DEVICE_INFO_AQUIRED"] = true;
		}

		#region IScanOptions Members

		public int ScannerId
		{
			get { return _settings.ScannerIndex; }
			set
			{
				_settings.ScannerIndex = value;
				Changed("ScannerId");
			}
		}

		public string ScannerName
		{
			get { return _settings.ScannerName; }
			set
			{
				_settings.ScannerName = value;
				Changed("ScannerName");
			}
		}

		/// <summary>
		/// The caller owns the returned open instance and must dispose it; on any failure here the
		/// partly set-up instance is disposed before rethrowing.
		/// </summary>
		private VSTwain OpenDevice()
		{
			VSTwain Twain = null;
			try
			{
				Twain = TwainScanController.OpenTwain();
				Twain.SourceIndex = ScannerId;
				Twain.ShowUI = false;
				Twain.ModalUI = true;
				Twain.ShowIndicators = false;
				Twain.DisableAfterAcquire = true;

				Twain.OpenDataSource();

				if (Twain.DataSourceState == DataSourceState.NotOpen)
				{
					throw new ScanConnectFailureException(ScannerName);
				}

				return Twain;
			}
			catch
			{
				if (Twain != null)
				{
					Twain.Dispose();
				}
				throw;
			}
		}

		/// <summary>
		/// The first call with an empty cache may open the device; open failures are swallowed and
		/// def returned. A cached value is used only if it is a T: a boxed float 100 gives 100 for
		/// a float request, a boxed int 100 gives def.
		/// </summary>
		private T TryGetTwainOption<T>(String name, T def)
		{
			if (_deviceInfo.Count <= 0)
			{
				try
				{
					using (var Twain = OpenDevice())
					{
						GetDeviceInfo(Twain);
					}
				}
				catch { }
			}

			Object value = null;
			if (_deviceInfo.TryGetValue(name, out value) && value != null)
			{
				if (value is T) return (T)value;
			}

			return def;
		}

		public bool AutoBright
		{
			get { return _settings.AutoBright; }
			set
			{
				_settings.AutoBright = value;
				Changed("AutoBright");
			}
		}

		public bool AutoCleanBuffer
		{
			get { return _settings.AutoCleanBuffer; }
			set
			{
				_settings.AutoCleanBuffer = value;
				Changed("AutoCleanBuffer");
			}
		}

		public bool AutoFeed
		{
			get { return _settings.AutoFeed; }
			set
			{
				_settings.AutoFeed = value;
				Changed("AutoFeed");
			}
		}

		public float Brightness
		{
			get { return _settings.Brightness; }
			set
			{
				_settings.Brightness = value;
				Changed("Brightness");
			}
		}

		public float BrightnessMaxValue
		{
			// With no device data, both the minimum and the maximum fall back to 1.0.
			get { return TryGetTwainOption("BrightnessMaxValue", 1.0f); }
		}

		public float BrightnessMinValue
		{
			get { return TryGetTwainOption("BrightnessMinValue", 1.0f); }
		}

		public float Contrast
		{
			get { return _settings.Contrast; }
			set
			{
				_settings.Contrast = value;
				Changed("Contrast");
			}
		}

		public float ContrastMaxValue
		{
			get { return TryGetTwainOption("ContrastMaxValue", 1.0f); }
		}

		public float ContrastMinValue
		{
			get { return TryGetTwainOption("ContrastMinValue", 1.0f); }
		}

		public bool DeviceOnline
		{
			get { return TryGetTwainOption("DeviceOnline", false); }
		}

		public bool DisableAfterAcquire
		{
			get { return _settings.DisableAfterAcquire; }
			set
			{
				_settings.DisableAfterAcquire = value;
				Changed("DisableAfterAcquire");
			}
		}

		public String[] DuplexTypes
		{
			get { return new[] { "Off", "Single Pass", "Double Pass" }; }
		}

		public int Duplex
		{
			// The cached value must be a DuplexMode to be used; otherwise Off is returned as its
			// int value.
			get { return (int)TryGetTwainOption("Duplex", DuplexMode.Off); }
		}

		public bool DuplexEnabled
		{
			get { return _settings.DuplexEnabled; }
			set
			{
				_settings.DuplexEnabled = value;
				Changed("DuplexEnabled");
			}
		}

		public bool FeederEnabled
		{
			get { return _settings.FeederEnabled; }
			set
			{
				_settings.FeederEnabled = value;
				Changed("FeederEnabled");
			}
		}

		public bool FeederLoaded
		{
			get { return TryGetTwainOption("FeederLoaded", false); }
		}

		public bool FeederPresent
		{
			get { return TryGetTwainOption("FeederPresent", false); }
		}

		public String[] FileFormatTypes
		{
			get
			{
				return new[]
				{
						"Tagged Image File Format (*.tiff)",
						"Macintosh Picture (*.pict)",
						"Windows Bitmap (*.bmp)",
						"X-Windows Bitmap (*.xbm)",
						"JPEG File (*.jpg)",
						"Flash Pix (*.fpx)",
						"Multi-page TIFF (*.tiff)",
						"Portable Network Graphics (*.png)",
						"Still Picture Interchange File Format (*.spiff)",
						"Exchangeable Image File Format (*.exif)"
				};
			}
		}

		public int FileFormat
		{
			get { return (int)_settings.FileFormat; }
			set
			{
				// The cast accepts any int, so a value outside the FileFormat enum is stored as
				// is.
				_settings.FileFormat = (FileFormat)value;
				Changed("FileFormat");
			}
		}

		public bool IsLoggingEnabled
		{
			get { return _settings.IsLoggingEnabled; }
			set
			{
				_settings.IsLoggingEnabled = value;
				Changed("IsLoggingEnabled");
			}
		}

		public String LogFilePath
		{
			get { return _settings.LogFilePath; }
			set
			{
				_settings.LogFilePath = value;
				Changed("LogFilePath");
			}
		}

		public String[] PageSizeTypes
		{
			get
			{
				return new[]
				{
						"Auto",
						"A4",
						"B5",
						"US-Letter",
						"US-Legal",
						"A5",
						"ISO B4",
						"ISO B6",
						"Unspecified",
						"US-Ledger",
						"US-Executive",
						"A3",
						"ISO B3",
						"A6",
						"C4",
						"C5",
						"C6",
						"A0x4",
						"A0x2",
						"A0",
						"A1",
						"A2",
						"A7",
						"A8",
						"A9",
						"A10",
						"ISO B0",
						"ISO B1",
						"ISO B2",
						"ISO B5",
						"ISO B7",
						"ISO B8",
						"ISO B9",
						"ISO B10",
						"JIS B0",
						"JIS B1",
						"JIS B2",
						"JIS B3",
						"JIS B4",
						"JIS B6",
						"JIS B7",
						"JIS B8",
						"JIS B9",
						"JIS B10",
						"C0",
						"C1",
						"C2",
						"C3",
						"C7",
						"C8",
						"C9",
						"C10",
						"US-Statement",
						"Business Card"
				};
			}
		}

		public int PageSize
		{
			get { return (int)_settings.PageSize; }
			set
			{
				_settings.PageSize = (PageSize)value;
				Changed("PageSize");
			}
		}

		public bool PaperDetectable
		{
			get { return TryGetTwainOption("PaperDetectable", false); }
		}

		public String[] PixelFlavorTypes
		{
			get { return new[] { "Dark", "Light" }; }
		}

		public int PixelFlavor
		{
			get { return (int)_settings.PixelFlavor; }
			set
			{
				_settings.PixelFlavor = (PixelFlavor)value;
				Changed("PixelFlavor");
			}
		}

		public String[] PixelTypeTypes
		{
			get { return new[] { "Black & White", "Grayscale", "Color" }; }
		}

		public int PixelType
		{
			get { return (int)_settings.PixelType; }
			set
			{
				_settings.PixelType = (PixelType)value;
				Changed("PixelType");
			}
		}

		public int Resolution
		{
			get { return _settings.Resolution; }
			set
			{
				_settings.Resolution = value;
				Changed("Resolution");
			}
		}

		public bool ShowIndicators
		{
			get { return _settings.ShowIndicators; }
			set
			{
				_settings.ShowIndicators = value;
				Changed("ShowIndicators");
			}
		}

		public bool ShowUI
		{
			get { return _settings.ShowUI; }
			set
			{
				_settings.ShowUI = value;
				Changed("ShowUI");
			}
		}

		public bool InvertBlackAndWhite
		{
			get { return _settings.InvertBlackAndWhite; }
			set
			{
				_settings.InvertBlackAndWhite = value;
				Changed("InvertBlackAndWhite");
			}
		}

		public String[] TransferModeTypes
		{
			get { return new[] { "Native", "In Memory", "On Disk" }; }
		}

		public int TransferMode
		{
			get { return (int)_settings.TransferMode; }
			set
			{
				_settings.TransferMode = (TransferMode)value;
				Changed("TransferMode");
			}
		}

		#endregion IScanOptions Members

		#region INotifyPropertyChanged Members

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Exceptions from subscribers are swallowed so a failing handler cannot break a property
		/// setter.
		/// </summary>
		private void Changed(string name)
		{
			try
			{
				if (PropertyChanged != null)
				{
					PropertyChanged(this, new PropertyChangedEventArgs(name));
				}
			}
			catch { }
		}

		private class CapByNameComparer : IComparer<DeviceCapability>
		{
			public int Compare(DeviceCapability x, DeviceCapability y)
			{
				// Compares names case-insensitively; an id outside the enum formats as its number
				// and sorts by those digits.
				return StringComparer.OrdinalIgnoreCase.Compare(x.ToString(), y.ToString());
			}
		}

		/// <summary>
		/// Assigned in the constructor and reused by Save, so loading and saving use the same
		/// configuration folder.
		/// </summary>
		private readonly string SettingsPath = null;
		#endregion INotifyPropertyChanged Members
	}
}
