using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Elm;
using Elm.Draw;
using Elm.Piccolo;
using UMD.HCIL.Piccolo;
using Xunit;

namespace BraneDor.Tests
{
	/// <summary>
	/// The page canvases: a page rendered off-screen (thumbnail, DVD page image) shows its
	/// elements in place, and on the edit canvas of the main window a click selects an
	/// element, a drag moves it and a drag on a handle resizes it.
	/// </summary>
	[Collection(TestEnv.MainWindowCollection)]
	public class CanvasTests
	{
		#region off-screen renders

		[Fact]
		public void Thumbnail_ShowsElementScaledIntoPlace_OnAliceBlue()
		{
			Image thumb = new PicThumbMaker().MakeThumbnail(PageWithMarker(300, 200));

			Assert.Equal(new Size(125, 125), thumb.Size);
			// The 648x486 page is scaled by 125/648: the marker at (300,200)-(400,300) covers
			// about (58,39)-(77,58).
			Bitmap bitmap = (Bitmap)thumb;
			Assert.True(TestEnv.IsRed(bitmap.GetPixel(67, 48)));
			Assert.False(TestEnv.IsRed(bitmap.GetPixel(50, 48)));
			Assert.Equal(Color.AliceBlue.ToArgb(), bitmap.GetPixel(20, 110).ToArgb());
		}

		[Fact]
		public void DvdPageImage_ShowsElementInsideTheBorder()
		{
			string folder = TestEnv.NewFolder("dvd");
			Page page = new Page(0, "page");
			page.Picture = PageWithMarker(300, 200);

			new Dvd.PageBuilder(folder).AddPage(page);

			using (Bitmap image = new Bitmap(Path.Combine(folder, "P0_IMG.jpg")))
			{
				Assert.Equal(ElementConfig.FinalDvdPictureSize, image.Size);
				// The page sits 36,27 inside the 720x540 border, which is then squeezed to
				// 720x480: the marker covers x 336-436 and y about 202-291.
				Assert.True(TestEnv.IsRed(image.GetPixel(386, 246)));
				Assert.False(TestEnv.IsRed(image.GetPixel(320, 246)));
				Assert.False(TestEnv.IsRed(image.GetPixel(386, 185)));
			}
		}

		[Fact]
		public void Thumbnail_OnACanvasSetAfterwards_ShowsTheButtons()
		{
			PicThumbMaker maker = new PicThumbMaker();
			maker.Canvas = new PCanvas();

			Bitmap thumb = (Bitmap)maker.MakeThumbnail(PageWithMarker(300, 200));

			// The Prev button at (10,450)-(40,470) covers about (2,87)-(8,91).
			Color button = thumb.GetPixel(5, 89);
			Assert.True(button.G > 100 && button.R < 60 && button.B < 60);
		}

		[Fact]
		public void LoadOuterBack_AfterThePage_LeavesThePageInFront()
		{
			PCanvas canvas = new PCanvas();
			PicRenderFactory render = new PicRenderFactory(canvas);
			render.Load(PageWithMarker(300, 200));

			render.LoadOuterBack();

			Bitmap image = (Bitmap)canvas.Camera.ToImage(125, 125, Brushes.White);
			Assert.True(TestEnv.IsRed(image.GetPixel(67, 48)));
		}

		[Fact]
		public void ParseElementsOfType_TakesElementsOfDerivedTypes_NotOfBaseTypes()
		{
			ElmDieCut dieCut = new ElmDieCut(TestEnv.Blank(10, 10, Color.Red));

			Element[] images = Elm.Utility.ElementAssist.ParseElementsOfType(new Element[] { dieCut, new Element() }, typeof(ElmImage));

			Assert.Equal(new Element[] { dieCut }, images);
		}

		#endregion

		#region edit canvas

		[Fact]
		public void EditCanvas_ClickSelectsElement_WithResizeAndRotateHandles()
		{
			OnEditCanvas((config, canvas, element) =>
			{
				Click(canvas, Centre(canvas, element));

				Assert.Equal(new Element[] { element }, config.Model.SelectedElements);
				PNode node = canvas.ElementNodeMap[element];
				Assert.Equal(8, Children(node).OfType<PicBoundsHandleX>().Count());
				Assert.Single(Children(node).OfType<RotationBoundsHandles>());
			});
		}

		[Fact]
		public void EditCanvas_DragMovesElement()
		{
			OnEditCanvas((config, canvas, element) =>
			{
				Point start = Centre(canvas, element);
				Point end = new Point(start.X + 30, start.Y + 20);

				Drag(canvas, start, end);

				// The element moved by the mouse's distance in page units.
				SizeF moved = ToPage(canvas, new Size(30, 20));
				Assert.Equal(100 + moved.Width, element.LocationF.X, 1.0);
				Assert.Equal(100 + moved.Height, element.LocationF.Y, 1.0);
				Assert.Equal(new SizeF(120, 80), element.SizeF);
			});
		}

		[Fact]
		public void EditCanvas_DragOnEastHandleWidensElement()
		{
			OnEditCanvas((config, canvas, element) =>
			{
				Click(canvas, Centre(canvas, element));
				PNode node = canvas.ElementNodeMap[element];
				PicBoundsHandleX east = Children(node).OfType<PicBoundsHandleX>()
					.Single(h => ((UMD.HCIL.PiccoloX.Util.PBoundsLocator)h.Locator).Side == UMD.HCIL.PiccoloX.Util.Direction.East);
				Point handle = ToCanvas(canvas, node.LocalToGlobal(new PointF(120, 40)));

				Drag(canvas, handle, new Point(handle.X + 25, handle.Y));

				float wider = ToPage(canvas, new Size(25, 0)).Width;
				Assert.Equal(120 + wider, element.SizeF.Width, 1.0);
				Assert.Equal(80f, element.SizeF.Height);
				Assert.Equal(new PointF(100, 100), element.LocationF);
				// The element stays selected with its handles at the new edge.
				Assert.Equal(new Element[] { element }, config.Model.SelectedElements);
				Assert.Equal(120 + wider, east.Bounds.X + east.Bounds.Width / 2, 1.0);
			});
		}

		[Fact]
		public void EditCanvas_PageWithoutBackground_SendToBackAndMoveBackwardPutTheNodeBehind()
		{
			OnEditCanvas((config, canvas, element) =>
			{
				ElmImage front = new ElmImage(TestEnv.Blank(120, 80, Color.Blue));
				config.Commander.Execute("AddElement", front);
				PNode layer = canvas.ElementNodeMap[element].Parent;
				Func<bool> frontIsBehind = () =>
					layer.IndexOfChild(canvas.ElementNodeMap[front]) < layer.IndexOfChild(canvas.ElementNodeMap[element]);

				config.Commander.Execute("MoveElementToBack", front);
				Assert.True(frontIsBehind());

				config.Commander.Undo();
				Assert.False(frontIsBehind());
				config.Commander.Execute("MoveElementBackward", front);
				Assert.True(frontIsBehind());
			});
		}

		#endregion

		#region helpers

		/// <summary>
		/// A default-size page with a red 100x100 image at (x,y) and a Prev and a Next button at
		/// the bottom corners.
		/// </summary>
		private static SBPix PageWithMarker(float x, float y)
		{
			SBPix picture = new SBPix("marker");
			ElmImage marker = new ElmImage(TestEnv.Blank(100, 100, Color.Red));
			Image read = marker.Image;
			marker.LocationF = new PointF(x, y);
			marker.SizeF = new SizeF(100, 100);
			picture.Add(marker);
			picture.Add(Button(NavCommand.Prev, 10));
			picture.Add(Button(NavCommand.Next, 600));
			return picture;
		}

		private static ElmButton Button(NavCommand command, float x)
		{
			Bitmap image = TestEnv.Blank(30, 20, Color.Green);
			ElmButton button = new ElmButton(new NavigateSet(command, image, image, image, image), command);
			button.LocationF = new PointF(x, 450);
			return button;
		}

		/// <summary>
		/// Runs the test on the UI thread with the main window and a new album
		/// whose page holds a 120x80 image at (100,100), added as the image library adds it.
		/// </summary>
		private static void OnEditCanvas(Action<BraneDorConfig, ECanvas, ElmImage> test)
		{
			TestEnv.MainWindow window = TestEnv.Window();
			TestEnv.OnUi(() =>
			{
				BraneDorConfig config = window.Config;
				config.Commander.Execute("AddNewAlbum", "album " + Guid.NewGuid().ToString("N"));
				ElmImage element = new ElmImage(TestEnv.Blank(120, 80, Color.Red));
				Image read = element.Image;
				element.LocationF = new PointF(100, 100);
				element.SizeF = new SizeF(120, 80);
				config.Commander.Execute("AddElement", element);
				test(config, config.EditCanvas, element);
			});
		}

		private static IEnumerable<PNode> Children(PNode node)
		{
			for (int i = 0; i < node.ChildrenCount; i++)
			{
				yield return node[i];
			}
		}

		/// <summary>The centre of the element's node in the canvas control's pixels.</summary>
		private static Point Centre(ECanvas canvas, Element element)
		{
			PNode node = canvas.ElementNodeMap[element];
			RectangleF b = node.Bounds;
			return ToCanvas(canvas, node.LocalToGlobal(new PointF(b.X + b.Width / 2, b.Y + b.Height / 2)));
		}

		private static Point ToCanvas(ECanvas canvas, PointF pagePoint)
		{
			return canvas.ToClient(Point.Round(pagePoint));
		}

		private static SizeF ToPage(ECanvas canvas, Size pixels)
		{
			return new SizeF(canvas.ToCanvasF(pixels.Width), canvas.ToCanvasF(pixels.Height));
		}

		private static void Click(ECanvas canvas, Point p)
		{
			Mouse(canvas.PCanvas, "OnMouseDown", MouseButtons.Left, p);
			Mouse(canvas.PCanvas, "OnMouseUp", MouseButtons.Left, p);
		}

		/// <summary>Presses the left button at one point, moves in five steps to the other and releases there.</summary>
		private static void Drag(ECanvas canvas, Point from, Point to)
		{
			Mouse(canvas.PCanvas, "OnMouseDown", MouseButtons.Left, from);
			for (int step = 1; step <= 5; step++)
			{
				Point p = new Point(from.X + (to.X - from.X) * step / 5, from.Y + (to.Y - from.Y) * step / 5);
				Mouse(canvas.PCanvas, "OnMouseMove", MouseButtons.Left, p);
			}
			Mouse(canvas.PCanvas, "OnMouseUp", MouseButtons.Left, to);
		}

		private static void Mouse(Control control, string method, MouseButtons button, Point p)
		{
			typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic)
				.Invoke(control, new object[] { new MouseEventArgs(button, 1, p.X, p.Y, 0) });
		}

		#endregion
	}
}
