using System;
using System.IO;
using Elm;
using BraneDor.Command;

namespace BraneDor
{
	/// <summary>
	/// Holds the models, canvases and commander of the main window and joins them: one mode
	/// controller for the window and the canvases, the edit model behind the edit and cover
	/// canvases, the view model behind the preview canvas.
	/// </summary>
	public class BraneDorConfig
	{
		private static BraneDorConfig _instance;

		private ITabGroup _tabGroup;
		private ModeController _mode;
		private EditModel _model;
		private ViewModel _viewModel;
		private VCanvas _viewCanvas;
		private ECanvas _editCanvas;
		private CoverCanvas _coverCanvas;
		private Commander _commander;

		/// <summary>
		/// Only the main window creates the instance; everybody else reads it through GetInstance.
		/// </summary>
		public static BraneDorConfig InitializeInstance(BraneDor form)
		{
			_instance = new BraneDorConfig();
			_instance.Initialize();
			return _instance;
		}

		public static BraneDorConfig GetInstance()
		{
			return _instance;
		}

		/// <summary>
		/// The canvases subscribe to ElementConfig.Mode when they are built, so the shared mode
		/// controller is set first. The album last used is picked; with no album at all the
		/// default album "untitled" is made.
		/// </summary>
		private void Initialize()
		{
			_mode = new ModeController();
			ElementConfig.Mode = _mode;

			_model = new EditModel();
			_viewModel = new ViewModel();

			_viewCanvas = new VCanvas();
			_editCanvas = new ECanvas();
			_coverCanvas = new CoverCanvas();

			_editCanvas.DefaultPictureInfo = ReadPictureInfo("DefaultPicture.dat");
			_coverCanvas.DefaultPictureInfo = ReadPictureInfo("DefaultCover.dat");
			_editCanvas.SetEditModel(_model);
			_coverCanvas.SetEditModel(_model);

			_viewCanvas.SetViewModel(_viewModel);
			_viewCanvas.SetPageTrigger(_viewModel.PageTrigger);
			_viewCanvas.SetPickTrigger(_viewModel.PickTrigger);
			_viewCanvas.SetVideoTrigger(_viewModel.VideoTrigger);

			_commander = new Commander(_model);
			_coverCanvas.Commander = _commander;

			if (_model.AlbumCount == 0)
			{
				_commander.Execute("AddNewAlbum", "untitled");
				_commander.FlushUndoCommands();
			}
			_model.SetInitialAlbum(Properties.Settings.Default.LastAlbum);
		}

		/// <summary>
		/// The default page furniture kept in the data folder; a new one (saved there when it
		/// changes) when the file is not there yet.
		/// </summary>
		private static DefaultPictureInfo ReadPictureInfo(string fileName)
		{
			string path = ApplicationX.ApplicationCommonData + fileName;
			return DefaultPictureInfo.FromFile(path) ?? new DefaultPictureInfo(path);
		}

		public ITabGroup TabGroup
		{
			get { return _tabGroup; }
			set { _tabGroup = value; }
		}

		public VCanvas ViewCanvas
		{
			get { return _viewCanvas; }
		}

		public ECanvas EditCanvas
		{
			get { return _editCanvas; }
		}

		public CoverCanvas CoverCanvas
		{
			get { return _coverCanvas; }
		}

		public ModeController Mode
		{
			get { return _mode; }
		}

		public EditModel Model
		{
			get { return _model; }
		}

		public ViewModel ViewModel
		{
			get { return _viewModel; }
		}

		public ICommander Commander
		{
			get { return _commander; }
		}

		public EditAction Action
		{
			get { return _commander.Action; }
		}

		public bool AdvancedFeatures
		{
			get { return Properties.Settings.Default.AdvancedFeatures; }
		}

		/// <summary>
		/// From the settings; where none is set, the folder DvdOutput in the data folder.
		/// </summary>
		public string DvdOutputPath
		{
			get
			{
				string path = Properties.Settings.Default.DvdOutputPath;
				if (path.Length == 0)
				{
					path = ApplicationX.ApplicationCommonData + "DvdOutput" + Path.DirectorySeparatorChar;
				}
				return path;
			}
		}
	}
}
