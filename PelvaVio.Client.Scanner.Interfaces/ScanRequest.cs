/*
 * Defines one scan job as XML under a scan element: the device id and name, a mutex name, the
 * output folder, the file name format and the settings. Settings starts as an empty
 * ScannerSettings, so it is not null unless assigned.
 */
using System;
using System.Xml.Serialization;
namespace PelvaVio.Client.Scanner.Interfaces
{
    [Serializable]
    [XmlRoot("scan")]
    public class ScanRequest
    {
        public static readonly XmlSerializer Serializer = new XmlSerializer(typeof(ScanRequest));

        [XmlElement("deviceId")]
        public int ScannerId;

        [XmlElement("device")]
        public string ScannerName;

        [XmlElement("mutex")]
        public string MutexName;

        [XmlElement("output")]
        public string OutputDir;

        [XmlElement("nameFormat")]
        public string FileNameFormat;

        [XmlElement("settings")]
        public ScannerSettings Settings = new ScannerSettings();
    }
}
