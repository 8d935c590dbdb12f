/*
 * Contract for writing a device's parameters to a PDF while reporting progress as it goes.
 */
using System;
using System.Threading;

namespace Galaxy.ImportExport
{
    public interface IExportParameters
    {
        event EventHandler<ProgressChangedEventArgs> ProgressValueChanged;

        void WriteToPdf(bool withDescriptions, string pdfFilePath, CancellationToken cancellationToken);
    }
}
