/*
 * Makes thumbnail bitmaps for video files, choosing a backend by file name. Names whose extension
 * ends in "avi" go to VideoPlayback, with QuickTime as a fallback. Other names go to QuickTime
 * when the assigned QtPlayback reports it can play them. Anything else gets a plain red square.
 * Backend exceptions become null bitmaps.
 */
using System.IO;
using System;
using System.Drawing;
using System.Resources;
using System.Diagnostics;
namespace DalnoLio {
	public class VideoUtil {
		private static VideoUtil _instance;
		private QtVideoPlayback _qtPlayback;
		private VideoPlayback _msPlayback;
		private object _thisLock = new object();
		private VideoUtil() {}
		public static VideoUtil GetInstance() {
			if(_instance == null) {
				_instance = new VideoUtil();
			}
			return _instance;
		}
		public QtVideoPlayback QtPlayback {
			get {
				return _qtPlayback;
			}
			set {
				_qtPlayback = value;
			}
		}
		public VideoPlayback MsPlayback {
			get {
				return _msPlayback;
			}
			set {
				_msPlayback = value;
			}
		}
		public Bitmap MakeStillImage(string fileName) {
			Bitmap bitmap = null;
			// One lock serialises all thumbnail work, so backend calls from different threads
			// never overlap.
			lock(_thisLock) {
				Trace.WriteLine("Making video thumb nail");
				// The AVI test runs first, so "clip.AVI" (extension ".avi") never reaches the
				// QuickTime capability check.
				if(IsMs(fileName)) {
					bitmap = MsMakeStillImage(fileName);
				} else if(IsQt(fileName)) {
					bitmap = QtMakeStillImage(fileName);
				} else {
					bitmap = DefaultMakeStillImage();
				}
			}
			Trace.WriteLine("Thumbnaul construction complete");
			return bitmap;
		}
		private bool IsQt(string fileName) {
			try {
				// Until a caller sets QtPlayback, no file counts as QuickTime-playable.
				return QtPlayback != null && QtPlayback.CanPlay(fileName);
			} catch {
				return false;
			}
		}
		private bool IsMs(string fileName) {
			try {
				return Path.GetExtension(fileName).ToLower().EndsWith("avi");
			} catch {
				return false;
			}
		}
		private Bitmap QtMakeStillImage(string fileName) {
			try {
				return QtVideoPlayback.MakeStillImage(fileName);
			} catch {
				return null;
			}
		}
		private Bitmap MsMakeStillImage(string fileName) {
			try {
				Bitmap bitmap = VideoPlayback.MakeStillImage(fileName);
				// A null result from VideoPlayback is retried through QuickTime, which also
				// returns null on failure.
				if(bitmap == null) {
					bitmap = QtMakeStillImage(fileName);
				}
				return bitmap;
			} catch {
				return null;
			}
		}
		public Bitmap DefaultMakeStillImage() {
			int width = 100;
			int height = 100;
			Bitmap b = new Bitmap(width, height);
			Graphics g = Graphics.FromImage(b);
			Font drawFont = new Font("Arial", 10);
			Brush drawBrush = Brushes.Red;
			// The result is 100x100 pixels filled entirely red.
			g.FillRectangle(drawBrush, new RectangleF(0.0f, 0.0f, b.Width, b.Height)); 
			drawFont.Dispose();
			g.Dispose();
			return b;
		}	   
		public string GetVideoInfoAsString() {
			// Requires QtPlayback to have been assigned first.
			return _qtPlayback.QuickTimeInstallInfo();
		}
	}
}
