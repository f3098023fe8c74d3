using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Printing;
using Elm;

namespace Dvd
{
	public class PrintAlbum
	{
		private int _pageCounter;
		private PrintDocument _document = new PrintDocument();
		private ArrayList _pages = new ArrayList();

		public PrintAlbum()
		{
			InitializeDocument();
			InitializeDocumentSettings();
		}

		public PrintDocument Document
		{
            get { return _document; }
            set { _document = value; }
		}

        public void Print()
		{
			_document.Print();
		}

        public void AddPageRange(IEnumerable<Page> pages)
		{
			foreach( Page page in pages )
			{
				_pages.Add( page );
			}
		}

		private void InitializeDocument()
		{
			_document.BeginPrint += new PrintEventHandler( _document_BeginPrint );
			_document.PrintPage += new PrintPageEventHandler( _document_PrintPage );
			_document.EndPrint += new PrintEventHandler( _document_EndPrint );
		}

		private void InitializeDocumentSettings()
		{
			_document.DefaultPageSettings.Landscape = true;
			// An empty Margins object sets every margin to zero, so PrintPage scales against the
			// full page bounds.
			_document.DefaultPageSettings.Margins = new Margins();
		}

		private void _document_BeginPrint( object sender, PrintEventArgs e )
		{
			// The counter resets at the start of each print run, so the same document can be
			// printed again. A run without pages is cancelled, so no page is asked for.
			_pageCounter = 0;
			e.Cancel = ( _pages.Count == 0 );
		}

		private void _document_PrintPage( object sender, PrintPageEventArgs e )
		{
			// BeginPrint cancels a run without pages, so there is a page at the counter.
			Page page = (Page)_pages[ _pageCounter ];

			PrintPage printPage = new PrintPage( _document );
			printPage.SetPage( page );
			printPage.Print( e.Graphics );

			// The page is flushed after it is drawn, as the build loop also does.
			page.FlushPage();

			// Increment page counter and check to see if done
			// if not then set HasMorePages to true
			e.HasMorePages = ( ( ++_pageCounter ) != _pages.Count );
		}

		private void _document_EndPrint( object sender, PrintEventArgs e )
		{
		}
	}
}
