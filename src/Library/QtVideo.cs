using System;
using System.Drawing;
using System.IO;
using AxQTOControlLib;
using QTOLibrary;

namespace Library
{
	/// <summary>
	/// Makes still images of movies with a QuickTime control.
	/// </summary>
	public class QtVideo
	{
		private AxQTControl _control;

		public QtVideo(AxQTControl control)
		{
			_control = control;
		}

		public AxQTControl QtControl
		{
			get { return _control; }
		}

		/// <summary>
		/// Opens the movie in the control and exports its current frame, or returns null when the
		/// movie cannot be opened.
		/// </summary>
		public Bitmap MakeStillImage(string fileName)
		{
			_control.URL = fileName;
			QTMovie movie = _control.Movie;
			if (movie == null)
				return null;

			QTExporters exporters = _control.QuickTime.Exporters;
			if (exporters.Count == 0)
				exporters.Add();
			QTExporter exporter = exporters[1];

			string stillFile = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".bmp");
			exporter.TypeName = "BMP";
			exporter.SetDataSource(movie);
			exporter.DestinationFileName = stillFile;
			exporter.BeginExport();

			Bitmap still;
			using (Bitmap exported = new Bitmap(stillFile))
			{
				still = new Bitmap(exported);
			}
			File.Delete(stillFile);
			return still;
		}
	}
}
