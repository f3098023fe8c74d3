using System;
using System.IO;
using System.Windows.Forms;
using Elm.Draw;

namespace Elm.Draw {
  [Serializable]
  public class ElmAudio : Element, IFileRef {
    private string _fileLocation;
    private int _fileSize;
    private byte[] _audioData;

    public ElmAudio(string fileName) {
      SetFile(fileName);
    }
    #region IFileRef Members

    public string Name {
      get {
        if (FileLocation != null) {
          return Path.GetFileNameWithoutExtension(FileLocation);
        } else {
          return "unknown";
        }
      }
    }

    public byte[] AudioData {
      set { _audioData = value; }
    }

    public string FileLocation {
      get {
        // Reading the location may first write the embedded audio out and move the path to the
        // exported file.
        ValidateData();
        return _fileLocation;
      }

      set {
        _fileLocation = value;
      }
    }

    public bool IsValid() {
      bool isValid = false;
      if (String.IsNullOrEmpty(_fileLocation)) {
        return isValid;
      }
      FileInfo file = new FileInfo(_fileLocation);

      // The size must match the value recorded before, so a file replaced with a different length
      // counts as invalid.
      if (file.Exists && file.Length == _fileSize) {
        isValid = true;
      }
      return isValid;
    }

    public bool SetFile(string fileName) {
      bool rc = false;
      FileInfo file = new FileInfo(fileName);

      if (file.Exists) {
        // Files of 2 GB or more overflow this int cast, and the later size check then fails.
        _fileSize = (int) file.Length;
        FileLocation = fileName;
        rc = true;
      }
      return rc;
    }
    #endregion

    /// <summary>
    /// Export happens only when the file is missing or its size changed, and only if audio bytes
    /// are present; the bytes are dropped once written out, so it succeeds at most once.
    /// </summary>
    private void ValidateData() {
      if (!IsValid() && _audioData != null && _audioData.Length > 0) {
        string exported = ExportBinaryData(_fileLocation, "audio", _audioData);
        // A failed write gives null and keeps the bytes for the next try.
        if (exported != null) {
          _fileLocation = exported;
          _fileSize = _audioData.Length;
          _audioData = null;
        }
      }
    }

    #region IFileRef Members


    /// <summary>
    /// Unlike FileLocation, this reads the raw path without checking or exporting.
    /// </summary>
    public string FileName {
      get {
        return _fileLocation;
      }

      set {
        _fileLocation = value;
      }
    }

    public int FileSize {
      get {
        ValidateData();
        return _fileSize;
      }
    }

    #endregion
  }
}
