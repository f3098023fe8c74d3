/*
 * Lets the user pick several media files of one kind, then loads them in the background while a
 * status form shows progress. The LoadType given to the constructor fixes the dialog filter, the
 * item type string and the status text. Execute starts the worker and waits on PerformWork. The
 * worker adds each file through AddElements, wraps each returned DLItem as a subcategory item, and
 * calls Save only when it was not cancelled.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Elm.Catalog;
using Elm.Catalog.Element;
using Elm.DataLayer;

namespace Elm.Catalog.Element {
  public class LoadImageFiles {
    private BackgroundWorker _backgroundWorker;
    private OpenFileDialog openDialog;
    private Elm.Utility.StatusFrm _statusFrm;
    private string _fileFilter;
    private string _statusDescription;
    private string _itemType="photo";

    public enum LoadType {Photo, Video, Audio};

    public LoadImageFiles(LoadType loadType) {
      if (loadType == LoadType.Photo) {
        ConfigureForPhotoLoad();
      } else if (loadType == LoadType.Video) {
        ConfigureForVideoLoad();
      } else if (loadType == LoadType.Audio) {
        ConfigureForAudioLoad();
      }
    }

    /// <summary>
    /// Returns false when the dialog is not confirmed, and otherwise returns PerformWork's result.
    /// Collected errors are shown only when that result is true.
    /// </summary>
    public bool Execute(ElmSubCategory elmSub) {
      bool rc = false;

      // Kept in a field because the worker reads the selected FileNames from it.
      openDialog = new OpenFileDialog();
      openDialog.Filter = _fileFilter;
      openDialog.Multiselect = true;

      if (openDialog.ShowDialog() == DialogResult.OK) {
        _backgroundWorker = new BackgroundWorker();
        _backgroundWorker.WorkerSupportsCancellation = true;
        _backgroundWorker.WorkerReportsProgress = true;
        _backgroundWorker.DoWork += new DoWorkEventHandler(backgroundWorker_DoWork);

        _statusFrm = new Elm.Utility.StatusFrm();
        var elements = new AddElements {ElmSubCategory = elmSub};

        _backgroundWorker.RunWorkerAsync(elements);
        rc = _statusFrm.PerformWork(_backgroundWorker, _statusDescription);

        if (rc && elements.Errors.Count != 0) {
          FrmError frmError = new FrmError();
          frmError.Errors = elements.Errors.GetErrors;
          frmError.ShowDialog();
        }

      }
      return rc;
    }


    private void ConfigureForVideoLoad() {
      _fileFilter = "Video Files (*.AVI;*.MOV; *.MP4)|*.AVI;*.MOV;*.MP4";
      _itemType = "video";
      _statusDescription = "Loading Videos ...";
    }

    private void ConfigureForPhotoLoad() {
      _fileFilter = "Image Files (*.BMP;*.JPG;*.GIF;*.PNG)|*.BMP;*.JPG;*.GIF;*.PNG";
      _itemType = "photo";
      _statusDescription = "Loading Photos ...";
    }

    private void ConfigureForAudioLoad() {
      _fileFilter = "Audio Files (*.MP3; *.WAV)|*.MP3; *.WAV";
      _itemType = "audio";
      _statusDescription = "Loading Audio ...";
    }

    /// <summary>
    /// Runs on the worker thread. The new item gets a database builder and a thumbnail builder,
    /// both made from the DLItem.
    /// </summary>
    private void CreateNewSubItem(ElmSubCategory elmSubCat, DLItem dlItem) {
      var elmSubCatItem = new ElmSubCategoryItem();
      elmSubCatItem.Name = dlItem.Name;
      ElmDbbuilder elmBuilder = new ElmDbbuilder(dlItem);
      Elm.Tools.ByteThumbBuilder thumbBuilder = new Elm.Tools.ByteThumbBuilder(dlItem.ThumbNail);

      elmSubCatItem.ElmBuilder = elmBuilder;
      elmSubCatItem.Thumbbuilder = thumbBuilder;

      elmSubCat.Add(elmSubCatItem);
    }

    private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e) {
      BackgroundWorker worker = sender as BackgroundWorker;
      var elements = (AddElements) e.Argument;

      string[] fileNames = openDialog.FileNames;
      int numFiles = fileNames.Length;
      int i = 0;
      string itemName;
      DLItem dlItem;
      int progress;

      foreach (string filePath in fileNames) {
        itemName = Path.GetFileName(filePath);

        // A null result means no item was created for this file, so it is skipped.
        dlItem = elements.AddItem(itemName, _itemType, filePath, "");
        if (dlItem != null) {
          CreateNewSubItem(elements.ElmSubCategory, dlItem);
        }
        
        // Progress is reported before the file is counted, so four files report 0, 25, 50 and 75.
        progress = (i * 100) / numFiles;
        worker.ReportProgress(progress);
        i++;
        // Checked after each file, so the file in progress finishes first. Items already added to
        // the subcategory stay there, but Save is skipped.
        if (worker.CancellationPending) {
          break;
        }
      }

      if (!worker.CancellationPending) {
        elements.Save();
      } else {
        e.Cancel = true;
      }
    }
  }
}
