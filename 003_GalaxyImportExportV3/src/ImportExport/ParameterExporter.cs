/*
 * Builds a MigraDoc document with a title line (device type, serial number, current time) and a
 * table whose header row repeats. It then reads the parameters in ascending number order, all
 * indices of one parameter in a single ReadParameterList call, and adds one row per value.
 * Progress is raised after each parameter, and at the end the document is rendered and saved.
 * Cancellation is checked before each parameter and throws OperationCanceledException, so a
 * canceled export saves no file.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using ComDLL.Device;
using ComDLL.Device.DeviceParameters;
using ComDLL.Protocols.Rtp;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;
using MigraDocCore.Rendering;

namespace Galaxy.ImportExport
{
    /// <summary>
    /// Writes every parameter the device lets be read into a PDF table: number, index, name,
    /// factored value (and the description when asked for).
    /// </summary>
    public class ParameterExporter : IExportParameters
    {
        private readonly IDevice device;

        public ParameterExporter(IDevice device)
        {
            this.device = device;
        }

        public event EventHandler<ProgressChangedEventArgs> ProgressValueChanged;

        public void WriteToPdf(bool withDescriptions, string pdfFilePath, CancellationToken cancellationToken)
        {
            var document = new Document();
            document.Styles[StyleNames.Normal].Font.Size = 8;
            Section section = document.AddSection();
            section.AddParagraph(string.Format("{0} {1}, {2:g}", device.Properties.DeviceType, device.Properties.SerialNumber, DateTime.Now)).Format.Font.Size = 12;

            Table table = section.AddTable();
            table.Borders.Width = 0.5;
            // Widths are in centimetres: 16.0 cm across five columns with descriptions, 12.2 cm
            // across four without.
            foreach (double width in withDescriptions ? new[] { 1.2, 1.0, 5.0, 2.3, 6.5 } : new[] { 1.2, 1.0, 7.0, 3.0 })
            {
                table.AddColumn(Unit.FromCentimeter(width));
            }
            Row header = table.AddRow();
            header.HeadingFormat = true;
            header.Format.Font.Bold = true;
            // Five texts are always passed, but AddCells fills only as many cells as there are
            // columns, so "Description" is dropped when the table has four.
            AddCells(header, "PNU", "Index", "Name", "Value", "Description");

            var parameters = device.Parameters.ParametersList.Values.OrderBy(p => p.ParameterNumber).ToList();
            for (int i = 0; i < parameters.Count; i++)
            {
                cancellationToken.ThrowIfCancellationRequested();
                DeviceParameter parameter = parameters[i];
                // One value per index 0 to ArraySize - 1; an ArraySize of 0 gives an empty list
                // and no rows.
                var values = new ParameterList(Enumerable.Range(0, parameter.ArraySize).Select(index => device.Parameters.CreateParameterValue(parameter.ParameterNumber, (byte)index)));
                try
                {
                    device.ReadParameterList(values);
                }
                catch (RtpException)
                {
                    // Not readable (e.g. above the active password level): left out.
                    values.Clear();
                }

                foreach (ParameterValue value in values)
                {
                    AddCells(table.AddRow(), value.ParameterNumber.ToString(), value.Index.ToString(), parameter.Name, value.GetFactoredValue().ToString(CultureInfo.CurrentCulture), parameter.Description);
                }
                // Counted per parameter, not per row: the 3rd of 200 parameters reports 1.5.
                ProgressValueChanged?.Invoke(this, new ProgressChangedEventArgs(100.0 * (i + 1) / parameters.Count));
            }

            // The true argument renders the text with Unicode encoding.
            var renderer = new PdfDocumentRenderer(true) { Document = document };
            renderer.RenderDocument();
            renderer.PdfDocument.Save(pdfFilePath);
        }

        private static void AddCells(Row row, params string[] texts)
        {
            for (int i = 0; i < row.Table.Columns.Count; i++)
            {
                row.Cells[i].AddParagraph(texts[i]);
            }
        }
    }
}
