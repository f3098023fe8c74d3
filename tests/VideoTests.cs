/*
 * Tests video and audio elements: importing generated AVI and WAV files through the catalog
 * importer, the still image a VideoSource produces, playback on the main window's edit canvas, and
 * behaviour when a file has gone. Media files are built byte by byte by NewAvi and NewWav from the
 * RIFF helpers Wrap and Chunk, and are written into fresh folders under the run's data folder.
 * Canvas tests run through OnEditCanvas on the UI thread, on a new album. They use Pump to let
 * player events and dialogs run while waiting, and DialogCatcher closes modal messages while
 * keeping their text.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DalnoLio;
using Elm;
using Elm.Catalog.Core;
using Elm.Catalog.Element;
using Elm.DataLayer;
using Elm.Draw;
using Elm.Piccolo;
using Xunit;

namespace BraneDor.Tests
{
	/// <summary>
	/// Video and audio: the still of an imported video, playing a page's video and audio on the
	/// edit canvas through the Windows Media Player path, and a video whose file is gone.
	/// </summary>
	[Collection(TestEnv.MainWindowCollection)]
	public class VideoTests
	{
		/// <summary>
		/// Written into every pixel of every generated AVI frame. Stills are compared against it
		/// with an 8-per-channel tolerance.
		/// </summary>
		private static readonly Color FrameColor = Color.FromArgb(250, 128, 10);

		[Fact]
		public void LoadVideo_UncompressedAvi_ItemAndElementShowItsFirstFrame()
		{
			// A null compression gives "DIB " frames holding raw 24-bit pixels.
			string avi = NewAvi("clip", null);

			// Saves the file as an item in the first subcategory of the Video catalog and returns
			// that item.
			DLItem item = Import("Video", avi, "video");

			Assert.NotNull(item);
			Assert.NotNull(item.ThumbNail);
			// IsType fails unless the builder makes exactly this video element type from the item.
			Elm.Draw.DalnoLio video = Assert.IsType<Elm.Draw.DalnoLio>(new ElmDbbuilder(item).MakeElement());
			Assert.Equal(avi, video.VideoSource.Filename);
			Bitmap still = (Bitmap)video.VideoSource.Image;
			// Samples the centre pixel: on a 64x48 still that is (32, 24).
			AssertNear(FrameColor, still.GetPixel(still.Width / 2, still.Height / 2));
		}

		[Fact]
		public void LoadImage_AfterSetFile_TakesTheStillOfTheNewFile()
		{
			Elm.Draw.DalnoLio video = (Elm.Draw.DalnoLio)new ElmDbbuilder(Import("Video", NewAvi("first", null), "video")).MakeElement();
			string movie = Path.Combine(TestEnv.NewFolder("movie"), "clip.mov");
			// 256 zero bytes under a .mov name, which is enough for a file to exist with no
			// playable content.
			File.WriteAllBytes(movie, new byte[256]);

			// The element was built from the AVI first, so this checks that LoadImage follows the
			// new file rather than a cached still.
			video.SetFile(movie);
			video.LoadImage();

			// A movie without QuickTime has the red placeholder as its still.
			Bitmap still = (Bitmap)video.VideoSource.Image;
			Assert.True(TestEnv.IsRed(still.GetPixel(still.Width / 2, still.Height / 2)));
		}

		[Fact]
		public void PicVideo_HighlightTurnedOffWhileOff_StaysOff()
		{
			// The source names a file that does not exist; only the node's Highlight flag is
			// exercised.
			PicVideo node = new PicVideo(new VideoSource("clip.mov"));

			node.Highlight = false;

			Assert.False(node.Highlight);
		}

		[Fact]
		public void MediaHeader_MarshalsItsTableOfAHundredEntries()
		{
			// The 16-byte magic number, then 100 entries of a 64-character name and an offset.
			Assert.Equal(16 + 100 * (64 + 4), System.Runtime.InteropServices.Marshal.SizeOf(typeof(MediaHeader)));
		}

		[Fact]
		public void VideoStill_CompressedAvi_ComesFromMediaDetectorAtItsSize()
		{
			// The AVI reader reads only uncompressed frames; for the rest VideoPlayback asks the
			// media detector for a 320x240 frame.
			string avi = NewAvi("compressed", "MJPG");

			Image still = new VideoSource(avi).Image;

			Assert.NotNull(still);
			Assert.Equal(new Size(320, 240), still.Size);
		}

		[Fact]
		public void VideoStill_MovieWithoutQuickTime_IsRedPlaceholder()
		{
			string movie = Path.Combine(TestEnv.NewFolder("movie"), "clip.mov");
			File.WriteAllBytes(movie, new byte[256]);

			Bitmap still = (Bitmap)new VideoSource(movie).Image;

			// The test expects a 100x100 placeholder whose pixels are exactly Color.Red.
			Assert.Equal(new Size(100, 100), still.Size);
			Assert.Equal(Color.Red.ToArgb(), still.GetPixel(50, 50).ToArgb());
		}

		[Fact]
		public void DoubleClickVideoOnPage_PlaysThenStops_ThenPageAudioResumes()
		{
			string avi = NewAvi("page", null);
			// 0.3 seconds at 8000 Hz, which is 2400 silent samples.
			string wav = NewWav("song", 0.3);
			OnEditCanvas((config, canvas) =>
			{
				Elm.Draw.DalnoLio video = (Elm.Draw.DalnoLio)new ElmDbbuilder(Import("Video", avi, "video")).MakeElement();
				ElmAudio audio = (ElmAudio)new ElmDbbuilder(Import("Audio", wav, "audio")).MakeElement();
				// Both elements go onto the selected page of the new album OnEditCanvas made.
				config.Commander.Execute("AddNewElement", video);
				config.Commander.Execute("AddNewElement", audio);

				// The canvases hand their players to VideoUtil when they start.
				Assert.NotNull(VideoUtil.GetInstance().MsPlayback);
				Assert.NotNull(VideoUtil.GetInstance().QtPlayback);
				// The first VideoPlayback found depth first under the canvas; its state changes
				// are recorded below.
				VideoPlayback player = TestEnv.Find<VideoPlayback>(canvas);
				List<PositionChangedEventArgs.State> states = new List<PositionChangedEventArgs.State>();
				player.StateChange += (s, e) => states.Add(((PositionChangedEventArgs)e).CurrentState);

				// Double-clicks the video's node directly, with null event arguments.
				canvas.ElementNodeMap[video].OnDoubleClick(null);
				// Pumps messages until four states arrive or 10 seconds pass.
				Pump(() => states.Count >= 4, 10);

				// The video plays and stops, then the page's audio plays and stops.
				Assert.Equal("Playing,Done,Playing,Done", string.Join(",", states));
				Assert.False(player.Playing);
			});
		}

		[Fact]
		public void DoubleClickVideoOnPage_FileRemoved_ShowsMessageInsteadOfPlaying()
		{
			string avi = NewAvi("removed", null);
			OnEditCanvas((config, canvas) =>
			{
				Elm.Draw.DalnoLio video = (Elm.Draw.DalnoLio)new ElmDbbuilder(Import("Video", avi, "video")).MakeElement();
				config.Commander.Execute("AddNewElement", video);
				// Deleted after the element is placed, so the node exists but its file does not.
				File.Delete(avi);
				VideoPlayback player = TestEnv.Find<VideoPlayback>(canvas);
				List<PositionChangedEventArgs.State> states = new List<PositionChangedEventArgs.State>();
				player.StateChange += (s, e) => states.Add(((PositionChangedEventArgs)e).CurrentState);

				// Started before the double-click so its timer can close any message box that
				// blocks OnDoubleClick.
				DialogCatcher dialogs = new DialogCatcher();
				canvas.ElementNodeMap[video].OnDoubleClick(null);
				// The condition is never true, so this always pumps for the full half second.
				Pump(() => false, 0.5);
				dialogs.Stop();

				// The message must name the missing file's full path.
				Assert.Contains(dialogs.Texts, t => t.Contains(avi));
				Assert.Empty(states);
				Assert.False(player.Playing);
			});
		}

		[Fact]
		public void VideoCarryingItsData_FileAndVideoFolderGone_KeepsTheData()
		{
			string avi = NewAvi("kept", null);
			// As a library item loaded with its data is made.
			Elm.Draw.DalnoLio video = new Elm.Draw.DalnoLio(new VideoSource(avi));
			// The element now carries the file's bytes independently of the file itself.
			video.VideoData = File.ReadAllBytes(avi);
			File.Delete(avi);
			// The data folder's "video" subfolder is removed as well, so no copy of the file is
			// left there.
			string folder = Path.Combine(TestEnv.NewDataFolder(), "video");
			Directory.Delete(folder, true);
			try
			{
				Assert.False(video.IsValid());
				Assert.NotNull(video.VideoData);
			}
			finally
			{
				// Recreated, empty, whether or not the assertions pass.
				Directory.CreateDirectory(folder);
			}
		}

		#region test plumbing

		/// <summary>
		/// Closes the modal dialogs shown on the UI thread, keeping every text they showed.
		/// </summary>
		private class DialogCatcher
		{
			/// <summary>
			/// A Windows Forms timer ticks on the UI thread, even inside the modal loop of a
			/// message box shown there.
			/// </summary>
			private readonly System.Windows.Forms.Timer _timer = new System.Windows.Forms.Timer();
			public readonly List<string> Texts = new List<string>();

			public DialogCatcher()
			{
				_timer.Interval = 100;
				_timer.Tick += OnTick;
				_timer.Start();
			}

			public void Stop()
			{
				_timer.Stop();
				_timer.Dispose();
			}

			private void OnTick(object sender, EventArgs e)
			{
				// ToArray takes a snapshot, because closing forms changes Application.OpenForms
				// during the loop.
				foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
				{
					Collect(form);
					// Reading string fields by reflection also catches message text that a form
					// keeps in fields rather than in controls.
					foreach (FieldInfo field in form.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public))
					{
						if (field.FieldType == typeof(string) && field.GetValue(form) != null)
							Texts.Add((string)field.GetValue(form));
					}
					form.Close();
				}
			}

			private void Collect(Control control)
			{
				// A null Text is stored as "" so that callers can run Contains on every entry.
				Texts.Add(control.Text ?? "");
				foreach (Control child in control.Controls)
					Collect(child);
			}
		}

		/// <summary>Imports a file into a catalog as the Load Videos / Load Audio Clips worker does.</summary>
		private static DLItem Import(string category, string file, string type)
		{
			TestEnv.NewDataFolder();
			// Single throws unless exactly one category has that name.
			IElmCategory store = new ElmCategoryManager().Categories.Single(c => c.CategoryName == category);
			AddElements importer = new AddElements { ElmSubCategory = store.SubCategories.First() };
			DLItem item = importer.AddItem(Path.GetFileName(file), type, file, "");
			importer.Save();
			return item;
		}

		private static void Pump(Func<bool> done, double seconds)
		{
			// The deadline is checked together with done() before each pass. DoEvents runs pending
			// messages, timers and player events, and the 10 ms sleep keeps the loop from
			// spinning.
			DateTime end = DateTime.Now.AddSeconds(seconds);
			while (!done() && DateTime.Now < end)
			{
				Application.DoEvents();
				Thread.Sleep(10);
			}
		}

		/// <summary>
		/// Runs the test on the UI thread with the main window and a new album.
		/// </summary>
		private static void OnEditCanvas(Action<BraneDorConfig, ECanvas> test)
		{
			TestEnv.MainWindow window = TestEnv.Window();
			TestEnv.OnUi(() =>
			{
				// A Guid in the name keeps each new album's name unique in the database the whole
				// run shares.
				window.Config.Commander.Execute("AddNewAlbum", "album " + Guid.NewGuid().ToString("N"));
				test(window.Config, window.Config.EditCanvas);
			});
		}

		private static void AssertNear(Color expected, Color actual)
		{
			// Passes when each of R, G and B is within 8 of the expected value.
			Assert.True(Math.Abs(expected.R - actual.R) <= 8 && Math.Abs(expected.G - actual.G) <= 8 && Math.Abs(expected.B - actual.B) <= 8,
				"expected " + expected + ", got " + actual);
		}

		/// <summary>
		/// An AVI of five 64x48 frames at 10 frames a second (half a second) in FrameColor:
		/// uncompressed 24-bit frames, or, when compression names a codec, frames marked as
		/// compressed with it.
		/// </summary>
		private static string NewAvi(string name, string compression)
		{
			const int width = 64, height = 48, frames = 5, fps = 10;
			// Rows are padded to a multiple of 4 bytes: (64·24 + 31) / 32 · 4 = 192, the same as
			// 64·3, so these rows need no padding. A frame is 192·48 = 9216 bytes.
			int stride = (width * 24 + 31) / 32 * 4;
			int frameSize = stride * height;
			byte[] frame = new byte[frameSize];
			for (int y = 0; y < height; y++)
			{
				for (int x = 0; x < width; x++)
				{
					// Pixels are stored in blue, green, red order.
					frame[y * stride + x * 3] = FrameColor.B;
					frame[y * stride + x * 3 + 1] = FrameColor.G;
					frame[y * stride + x * 3 + 2] = FrameColor.R;
				}
			}

			MemoryStream avih = new MemoryStream();
			BinaryWriter w = new BinaryWriter(avih);
			// The main header starts with microseconds per frame (100000), maximum bytes per
			// second (9216·10) and padding, followed by flags and then the total of 5 frames.
			w.Write(1000000 / fps); w.Write(frameSize * fps); w.Write(0); w.Write(0x10); w.Write(frames);
			// Initial frames, one stream, suggested buffer size, then width and height, and
			// finally 16 reserved bytes.
			w.Write(0); w.Write(1); w.Write(frameSize); w.Write(width); w.Write(height); w.Write(new byte[16]);

			MemoryStream strh = new MemoryStream();
			w = new BinaryWriter(strh);
			// A video stream whose handler is the compression code, or "DIB " when there is none.
			w.Write(Encoding.ASCII.GetBytes("vids")); w.Write(Encoding.ASCII.GetBytes(compression ?? "DIB "));
			// Flags, priority, language and initial frames come first. Scale 1 and rate 10 give
			// 10/1 = 10 frames a second, starting at 0.
			w.Write(0); w.Write((short)0); w.Write((short)0); w.Write(0); w.Write(1); w.Write(fps); w.Write(0);
			// Length in frames, buffer size, quality -1, and sample size 0.
			w.Write(frames); w.Write(frameSize); w.Write(-1); w.Write(0);
			// The frame rectangle, as four shorts: left 0, top 0, right width, bottom height.
			w.Write((short)0); w.Write((short)0); w.Write((short)width); w.Write((short)height);

			MemoryStream strf = new MemoryStream();
			w = new BinaryWriter(strf);
			// The bitmap header: its 40-byte size, width, height, one plane and 24 bits per pixel.
			w.Write(40); w.Write(width); w.Write(height); w.Write((short)1); w.Write((short)24);
			// 0 means uncompressed. Otherwise the four ASCII bytes are read as a little-endian
			// int, the same code as the stream handler.
			w.Write(compression == null ? 0 : BitConverter.ToInt32(Encoding.ASCII.GetBytes(compression), 0));
			w.Write(frameSize); w.Write(0); w.Write(0); w.Write(0); w.Write(0);

			byte[] hdrl = Wrap("LIST", "hdrl", Chunk("avih", avih.ToArray()),
				Wrap("LIST", "strl", Chunk("strh", strh.ToArray()), Chunk("strf", strf.ToArray())));
			// Five identical "00db" chunks of one frame each inside the movi list.
			byte[] movi = Wrap("LIST", "movi", Enumerable.Range(0, frames).Select(i => Chunk("00db", frame)).ToArray());

			string path = Path.Combine(TestEnv.NewFolder("video"), name + ".avi");
			File.WriteAllBytes(path, Wrap("RIFF", "AVI ", hdrl, movi));
			return path;
		}

		/// <summary>A silent 8-bit mono WAV of the given length.</summary>
		private static string NewWav(string name, double seconds)
		{
			// At one byte per mono sample, 8000 samples a second is also 8000 bytes a second.
			const int rate = 8000;
			MemoryStream fmt = new MemoryStream();
			BinaryWriter w = new BinaryWriter(fmt);
			// PCM format 1, one channel, the sample rate, a byte rate equal to it, block align 1
			// and 8 bits per sample.
			w.Write((short)1); w.Write((short)1); w.Write(rate); w.Write(rate); w.Write((short)1); w.Write((short)8);
			// 128 is the silent midpoint of unsigned 8-bit samples; the count is truncated, so 0.3
			// seconds gives 2400 bytes.
			byte[] data = Enumerable.Repeat((byte)128, (int)(rate * seconds)).ToArray();

			string path = Path.Combine(TestEnv.NewFolder("audio"), name + ".wav");
			File.WriteAllBytes(path, Wrap("RIFF", "WAVE", Chunk("fmt ", fmt.ToArray()), Chunk("data", data)));
			return path;
		}

		private static byte[] Wrap(string id, string type, params byte[][] parts)
		{
			MemoryStream body = new MemoryStream();
			// Only the first 4 bytes of the type are written, so types must be exactly four
			// characters.
			body.Write(Encoding.ASCII.GetBytes(type), 0, 4);
			foreach (byte[] part in parts)
				body.Write(part, 0, part.Length);
			return Chunk(id, body.ToArray());
		}

		/// <summary>
		/// A chunk is its 4-byte id, its data length as a little-endian int32, then the data.
		/// </summary>
		private static byte[] Chunk(string id, byte[] data)
		{
			MemoryStream chunk = new MemoryStream();
			BinaryWriter w = new BinaryWriter(chunk);
			w.Write(Encoding.ASCII.GetBytes(id));
			w.Write(data.Length);
			w.Write(data);
			// A pad byte keeps chunks at even offsets; it is not counted in the written length.
			if (data.Length % 2 == 1)
				w.Write((byte)0);
			return chunk.ToArray();
		}

		#endregion
	}
}
