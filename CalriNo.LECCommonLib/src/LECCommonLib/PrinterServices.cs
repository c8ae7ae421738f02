/*
 * Prints lines of text through System.Drawing.Printing: either lines read from a file under a
 * title header, or a caller's list with no header. Each entry point fills the shared fields (line
 * list, font, header flag, title) and resets currentDocLineIndex before calling
 * PrintDocument.Print. Print raises pd_PrintPage once per page, and that handler resumes at
 * currentDocLineIndex and asks for another page while lines remain. Because these fields hold
 * per-job state, calls on one instance must not overlap.
 */
using System;
using System.IO;
using System.Net.Sockets;

using CalriNo.LECDefinitions;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;

namespace CalriNo.LECCommonLib
{
    public sealed class PrinterServices
    {
        private System.Drawing.Font printFont;
        private List<string> stringList;
        private string documentTitle;
        private string documentName;
        private bool printHeader;
        /// <summary>
        /// Font family name and size in points used for every page; the constructor replaces both
        /// defaults.
        /// </summary>
        private string fontStyle = "Microsoft Sans Serif";
        private int fontSize = 10;
        /// <summary>
        /// Index of the next line to draw. It is carried across PrintPage calls so each page
        /// continues where the previous one stopped.
        /// </summary>
        private int currentDocLineIndex;

        public PrinterServices(string fontStyle, int fontSize)
        {
            this.fontStyle = fontStyle;
            this.fontSize = fontSize;
        }

        public LECResponse PrintFile(string printerName, 
                                   Margins printMargins,
                                   string fileName, 
                                   string documentName,
                                   string documentTitle)
        {
            StreamReader sr = null;
            this.currentDocLineIndex = 0;
            try
            {
                sr = new StreamReader(fileName);
                this.documentTitle = documentTitle;
                this.documentName = documentName;

                string strLine = null;
                this.stringList = new List<string>();

                // Every line of the file is loaded into memory before printing starts.
                while ((strLine = sr.ReadLine()) != null)
                {
                    this.stringList.Add(strLine);
                }

                this.printHeader = true;

                try
                {
                    this.printFont = new System.Drawing.Font(this.fontStyle, this.fontSize);

                    PrintDocument pd = new PrintDocument();
                    
                    pd.DocumentName = documentName;
                    // An empty printer name keeps the system default printer.
                    if (printerName != "")
                    {
                        pd.PrinterSettings.PrinterName = printerName;
                    }
                    pd.DefaultPageSettings.Margins = printMargins;

                    pd.PrintPage += new PrintPageEventHandler(this.pd_PrintPage);
                    if (!pd.PrinterSettings.IsValid)
                    {
                        // Returning here still runs the finally block, so the file reader is
                        // closed.
                        return LECResponse.LEC_ERROR_NO_PRINTDEST;
                    }
                    pd.Print();
                }
                finally
                {
                    if (sr != null)
                        sr.Close();
                }
                return LECResponse.LEC_SUCCESS;
            }
            catch
            {
                // Any exception, including a missing or unreadable file, comes back as
                // LEC_ERROR_PRINT.
                return LECResponse.LEC_ERROR_PRINT;
            }
        }//printFile()

        // No Header! More flexible printing out generic list without writing to a file.
        public LECResponse PrintGenericList(string printerName,
                                            Margins printMargins,
                                            List<string> stringsToPrint,
                                            string documentName)
        {
            this.currentDocLineIndex = 0;
            this.printHeader = false;
            try
            {
                // The caller's list is used directly rather than copied, so it must not change
                // while printing.
                this.stringList = stringsToPrint;
                this.printFont = new System.Drawing.Font(this.fontStyle, this.fontSize);
                PrintDocument pd = new PrintDocument();
                if (printerName != "")
                {
                    pd.PrinterSettings.PrinterName = printerName;
                }
                pd.DocumentName = documentName;
                pd.DefaultPageSettings.Margins = printMargins;

                pd.PrintPage += new PrintPageEventHandler(this.pd_PrintPage);

                if (!pd.PrinterSettings.IsValid)
                {
                    return LECResponse.LEC_ERROR_NO_PRINTDEST;
                }
                pd.Print();
                return LECResponse.LEC_SUCCESS;
            }
            catch
            {
                return LECResponse.LEC_ERROR_PRINT;
            }
        }//printGenericList()

        /// <summary>
        /// Draws one page. It is called repeatedly by PrintDocument and relies on the fields set by
        /// PrintFile or PrintGenericList.
        /// </summary>
        private void pd_PrintPage(object sender, PrintPageEventArgs ev)
        {
            float linesPerPage = 0;
            float yPos = 0;
            float leftMargin = ev.MarginBounds.Left;
            float topMargin = ev.MarginBounds.Top;
            string outputString = null;
            int count = 0;

            // Print the Header. Do nothing if print header was not sent.
            // Not every file or gerneric string collection has a header.
            if (this.printHeader)
            {
                ev.Graphics.DrawString(documentTitle,
                                     this.printFont,
                                     Brushes.Black,
                                     leftMargin,
                                     ev.MarginBounds.Top + 0);
                // Body lines start 50 page units below the title so the header does not overlap
                // them.
                topMargin += 50;
            }

            // Calculate the number of lines per page;
            linesPerPage = (float)ev.MarginBounds.Height / (float)printFont.GetHeight(ev.Graphics);

            // linesPerPage keeps its fraction and count is compared against it, so a partly
            // fitting last line is still drawn. For example, a 900-unit margin height with a
            // 16-unit line gives 56.25, and count runs 0 to 56, drawing 57 lines.
            for (count = 0; count < linesPerPage && currentDocLineIndex < stringList.Count; count++)
            {
                outputString = stringList[currentDocLineIndex];

                yPos = topMargin + (count * printFont.GetHeight(ev.Graphics));
                ev.Graphics.DrawString(outputString,
                                     this.printFont,
                                     Brushes.Black,
                                     leftMargin,
                                     yPos);
                currentDocLineIndex++;

            }

            // Setting HasMorePages to true makes PrintDocument raise this handler again for the
            // next page; false ends the job.
            if (currentDocLineIndex < stringList.Count)
            {
                ev.HasMorePages = true;
                return;
            }
            ev.HasMorePages = false;
        }//pd_PrintPage()
    }
}
