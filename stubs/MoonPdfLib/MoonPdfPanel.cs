// Plain stand-in for MoonPdfLib: MoonPdfPanel, the panel the help view shows its manual in. There
// is no PDF renderer behind it: it keeps the opened file, the page asked for and the zoom, and
// shows the file name and page instead of the page itself.
using System;
using System.IO;
using System.Windows.Controls;

namespace MoonPdfLib
{
    /// <summary>Shows one PDF file page by page.</summary>
    public class MoonPdfPanel : UserControl
    {
        private const double ZoomStep = 0.25;
        private readonly TextBlock text = new TextBlock();
        private string currentFile;
        private int pageNumber;
        private double zoom = 1.0;

        public MoonPdfPanel()
        {
            Content = text;
        }

        /// <summary>Opens a file and shows its first page; a missing file throws.</summary>
        public void OpenFile(string pdfFilename)
        {
            if (!File.Exists(pdfFilename))
            {
                throw new FileNotFoundException("The PDF file was not found.", pdfFilename);
            }
            currentFile = pdfFilename;
            pageNumber = 1;
            zoom = 1.0;
            Show();
        }

        public void ZoomIn()
        {
            zoom += ZoomStep;
            Show();
        }

        public void ZoomOut()
        {
            zoom = Math.Max(ZoomStep, zoom - ZoomStep);
            Show();
        }

        public void GotoPreviousPage()
        {
            GotoPage(pageNumber - 1);
        }

        public void GotoNextPage()
        {
            GotoPage(pageNumber + 1);
        }

        /// <summary>Goes to a page (1-based); pages before the first are ignored.</summary>
        public void GotoPage(int pageNumber)
        {
            if (currentFile != null && pageNumber >= 1)
            {
                this.pageNumber = pageNumber;
                Show();
            }
        }

        private void Show()
        {
            text.Text = currentFile == null ? string.Empty : string.Format("{0}  {1}  {2:P0}", Path.GetFileName(currentFile), pageNumber, zoom);
        }
    }
}
