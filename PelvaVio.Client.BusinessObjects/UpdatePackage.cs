/*
 * Manages a versioned update archive together with its XML manifest. Files are named
 * "Update.M.m.b.p.zip" and "Update.M.m.b.p.xml", and the archive unpacks into an "Update.M.m.b.p"
 * folder beside them. The public constructor writes the manifest from an Update object. TryParse
 * and GetPackages rebuild packages from zip files whose matching manifest is present, and
 * TryGetLatestPackage sorts these by version and picks the last one. Valid checks the zip's MD5
 * against the checksum in the manifest. All version properties read the loaded Update, so it must
 * be set before any path is built.
 */
using System;
using System.IO;
using System.Collections.Generic;
using PelvaVio.Core;
using PelvaVio.Core.Crypto;
using PelvaVio.Core.Version;
using Ionic.Zip;

namespace PelvaVio.Client.BusinessObjects
{
  public class UpdatePackage : IVersion, IComparable<IVersion>, IComparable<UpdatePackage>
  {
    private string _file;
    private string _directory;
    private Update _update;
    private string _manifestFile;

    private UpdatePackage(string file, string manifestFile)
    {
      _file = file;
      _manifestFile = manifestFile;
      _update = Update.GetFromFile(manifestFile);

      _directory = Path.GetDirectoryName(file);
      _directory = Path.Combine(_directory, String.Format("Update.{0}.{1}.{2}.{3}",
        MajorVersion, MinorVersion, BuildNumber, PrivateNumber));
    }

    /// <summary>
    /// Derives all three paths from the Update's version under the given directory and writes the
    /// manifest at once. The zip itself is not created here.
    /// </summary>
    public UpdatePackage(string directory, Update update)
    {
      _update = update;

      _directory = Path.Combine(directory, String.Format("Update.{0}.{1}.{2}.{3}",
        MajorVersion, MinorVersion, BuildNumber, PrivateNumber));

      _file = Path.Combine(directory, String.Format("Update.{0}.{1}.{2}.{3}.zip",
        MajorVersion, MinorVersion, BuildNumber, PrivateNumber));

      _manifestFile = Path.Combine(directory, String.Format("Update.{0}.{1}.{2}.{3}.xml",
        MajorVersion, MinorVersion, BuildNumber, PrivateNumber));

      // Once a zip is placed at PackagePath, Exists and TryParse can find this manifest next to
      // it.
      _update.SaveToFile(_manifestFile);
    }

    public string PackagePath
    {
      get
      {
        return _file;
      }
    }

    public string UnpackTo
    {
      get
      {
        return _directory;
      }
    }

    public bool Exists
    {
      get
      {
        // Requires both files, matching TryParse, which rejects a zip that has no manifest.
        return File.Exists(PackagePath) && File.Exists(_manifestFile);
      }
    }

    public bool Valid
    {
      get
      {
        // Reads the whole zip to hash it and compares the result as a string with the checksum
        // loaded from the manifest.
        return Hash.ComputeMD5(PackagePath) == _update.MD5CheckSum;
      }
    }

    /// <summary>
    /// Errors are swallowed. The result is true as soon as either file is missing, because Exists
    /// needs both files.
    /// </summary>
    public bool DeletePackage()
    {
      try
      {
        File.Delete(PackagePath);
        File.Delete(_manifestFile);
      }
      catch
      {
      }

      return !Exists;
    }

    /// <summary>
    /// Any earlier unpack folder is deleted recursively first, so no stale files remain next to the
    /// new contents. The zip is disposed by the using block.
    /// </summary>
    public void Unpack()
    {
      using (ZipFile zip = new ZipFile(PackagePath))
      {
        string outputDir = UnpackTo;

        if (Directory.Exists(outputDir))
          Directory.Delete(outputDir, true);

        Directory.CreateDirectory(outputDir);

        zip.ExtractAll(outputDir);
      }
    }

    #region IVersion Members

    public int MajorVersion
    {
      get { return _update.MajorVersion; }
    }

    public int MinorVersion
    {
      get { return _update.MinorVersion; }
    }

    public int BuildNumber
    {
      get { return _update.BuildNumber; }
    }

    public int PrivateNumber
    {
      get { return _update.PrivateNumber; }
    }

    public bool MajorMinorMatch(IVersion rhs)
    {
      return MajorVersion == rhs.MajorVersion && MinorVersion == rhs.MinorVersion;
    }

    public bool UpdateRequired
    {
      // True when the running version compares lower than this package.
      get { return new CurrentVersion().CompareTo(this) < 0; }
    }

    #endregion

    /// <summary>
    /// The wildcard pattern only pre-filters file names, and TryParse applies the strict check.
    /// Files that fail it are skipped silently. The directory is read lazily, when enumeration
    /// starts.
    /// </summary>
    public static IEnumerable<UpdatePackage> GetPackages(string directory)
    {
      string[] updateFiles = Directory.GetFiles(directory, "Update.*.*.*.*.zip");
      foreach (string file in updateFiles)
      {
        UpdatePackage package = null;
        if (UpdatePackage.TryParse(file, out package))
          yield return package;
      }
    }

    /// <summary>
    /// Sort uses CompareTo(UpdatePackage), so after an ascending sort the last element is taken as
    /// the latest. With no parsable packages, it returns false and package stays null.
    /// </summary>
    public static bool TryGetLatestPackage(out UpdatePackage package)
    {
      string directory = ClientConstants.UpdateDirectory;
      package = null;

      List<UpdatePackage> packages = new List<UpdatePackage>(GetPackages(directory));
      if (packages.Count == 0)
        return false;

      packages.Sort();
      package = packages[packages.Count - 1];
      return true;
    }

    internal static string GetManifestPath(string version)
    {
      return String.Format("Update.{0}.xml", version);
    }

    internal static string GetManifestPath(IVersion version)
    {
      return GetManifestPath(version.Version);
    }

    /// <summary>
    /// The name must split on '.' into exactly six parts: "Update", four integers and "zip". The
    /// check is case-sensitive. "Update.1.2.3.4.zip" gives {1,2,3,4}, while "update.1.2.3.4.zip"
    /// and "Update.1.2.3.zip" both fail.
    /// </summary>
    public static bool TryParse(string file, out UpdatePackage package)
    {
      package = null;

      if (String.IsNullOrEmpty(file))
        return false;

      string fileName = Path.GetFileName(file);

      int[] version = new int[4];
      string[] parts = fileName.Split('.');
      if (parts.Length == 6 && String.Compare(parts[0], "Update") == 0 && String.Compare(parts[5], "zip") == 0)
      {
        bool valid = true;
        for(int i = 1; i < 5; i++)
        {
          int number = 0;
          if (!int.TryParse(parts[i], out number))
          {
            valid = false;
            break;
          }

          // Name parts 1 to 4 map to version slots 0 to 3.
          version[i - 1] = number;
        }

        if (valid)
        {
          string manifestFile = Path.GetDirectoryName(file);
          // The manifest name is rebuilt from the parsed integers. So "Update.01.2.3.4.zip" looks
          // for "Update.1.2.3.4.xml", not "Update.01.2.3.4.xml".
          manifestFile = Path.Combine(manifestFile, String.Format("Update.{0}.{1}.{2}.{3}.xml",
                                                          version[0], version[1], version[2], version[3]));

          if (!File.Exists(manifestFile))
            return false;

          // A manifest that fails to load is reported as false rather than thrown.
          try
          {
            package = new UpdatePackage(file, manifestFile);
          }
          catch
          {
            return false;
          }

          return true;
        }
      }

      return false;
    }

    #region IVersion Members

    public string Version
    {
      get
      {
        return String.Format("{0}.{1}.{2}.{3}", MajorVersion, MinorVersion, BuildNumber, PrivateNumber);
      }
    }

    public int CompareTo(IVersion other)
    {
      return VersionCompare.Compare(this, other);
    }

    #endregion

    #region IComparable<UpdatePackage> Members

    public int CompareTo(UpdatePackage package)
    {
      return VersionCompare.Compare(this, package);
    }

    #endregion
  }
}
