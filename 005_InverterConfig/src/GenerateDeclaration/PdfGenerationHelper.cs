using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.MigraDoc.DocumentObjectModel.Shapes;
using MigraDocCore.Rendering;
using PdfSharpCore.Fonts;
using PdfSharpCore.Utils;
using SixLabors.ImageSharp.PixelFormats;
using LogManager = log4net.LogManager;
using ILog = log4net.ILog;

namespace InverterConfig.GenerateDeclaration
{
    /// <summary>
    /// Builds the declaration PDF in one section. GenerateDeclaration must run once the declaration
    /// object is set.
    /// </summary>
    public class PdfGenerationHelper
    {
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private Section section;

        private Document document;

        private double pageWidth;

        private double columnSize;

        public DeclarationOfInverterOutputPowerLimitation DeclarationOfInverterOutputPowerLimitation { get; set; }

        public string? FileName { get; set; }

        public bool OpenDeclarationAfterGeneration { get; set; }

        /// <summary>
        /// Returns true once saved (and opened, if asked). It returns false only for an IOException
        /// from saving or opening. Errors from building or rendering reach the caller.
        /// </summary>
        public bool GenerateDeclaration()
        {
            // This must run first, because every later step uses section, pageWidth and
            // columnSize. The calls that follow add content in the order it appears on the page.
            CreateDocument();
            CreateHeader();
            CreateTitle();
            CreateFirstPart();
            CreateSecondPart();
            CreateThirdPart();
            CreateSignature();
            CreateFooter();
            // With unicode false, text is encoded without Unicode, so glyphs outside that encoding
            // may not show.
            PdfDocumentRenderer pdfRenderer = new PdfDocumentRenderer(unicode: false)
            {
                Document = document
            };
            pdfRenderer.RenderDocument();
            try
            {
                pdfRenderer.PdfDocument.Save(FileName);
                if (OpenDeclarationAfterGeneration)
                {
                    Process.Start(FileName);
                }
                return true;
            }
            catch (IOException exception)
            {
                // Formatting the exception itself puts its type, message and stack trace into the
                // log.
                Log.Error(string.Format("The document is already opened. It must be closed before generating it again {0}", exception));
                return false;
            }
        }

        /// <summary>
        /// The Normal and Heading1 font names must be family names that FontResolver knows. Unknown
        /// names fall back to Regular.
        /// </summary>
        private void CreateDocument()
        {
            document = new Document();
            Style style = document.Styles["Normal"];
            style.Font.Name = "Roboto-Regular";
            style.Font.Size = 12;
            style = document.Styles["Heading1"];
            style.Font.Name = "Roboto-Medium";
            style.Font.Size = 25;
            section = document.AddSection();
            section.PageSetup = document.DefaultPageSetup.Clone();
            section.PageSetup.PageFormat = PageFormat.A4;
            // The header logo and footer go only on the first-page header and footer, so they
            // appear on page one alone.
            section.PageSetup.DifferentFirstPageHeaderFooter = true;
            // Usable width in cm. For example, a 21 cm page with 2.5 cm margins gives 16 cm, and
            // each column is then 5.33 cm.
            pageWidth = section.PageSetup.PageWidth.Centimeter - section.PageSetup.RightMargin.Centimeter - section.PageSetup.LeftMargin.Centimeter;
            columnSize = pageWidth / 3.0;
        }

        private void CreateSecondPart()
        {
            Paragraph paragraph = section.AddParagraph();
            paragraph.Format.SpaceBefore = 20;
            paragraph.Format.SpaceAfter = 20;
            // Exactly fixes every line at 18 pt, whatever the font size, so the lines of this text
            // block stay evenly spaced.
            paragraph.Format.LineSpacingRule = LineSpacingRule.Exactly;
            paragraph.Format.LineSpacing = 18;
            paragraph.AddFormattedText(Resources.DeclarationOfInverterOutputPowerLimitation.Description2 + "\n");
            // The tab after the line break sets the power value in from the left edge.
            paragraph.AddFormattedText(Resources.DeclarationOfInverterOutputPowerLimitation.Description3 + "\n").AddTab();
            paragraph.AddFormattedText(DeclarationOfInverterOutputPowerLimitation.MaxAcOutputPower ?? "", TextFormat.Bold);
        }

        /// <summary>
        /// Label column is one third of the width, value column two thirds. Together they fill
        /// pageWidth.
        /// </summary>
        private void CreateThirdPart()
        {
            MigraDocCore.DocumentObjectModel.Tables.Table table = section.AddTable();
            table.Format.LineSpacingRule = LineSpacingRule.Exactly;
            table.Format.LineSpacing = 18;
            MigraDocCore.DocumentObjectModel.Tables.Column column = table.AddColumn(Unit.FromCentimeter(columnSize));
            column.Format.Alignment = ParagraphAlignment.Left;
            // A plain double Unit is in points, so this is a 35 pt indent.
            column.Format.LeftIndent = 35;
            MigraDocCore.DocumentObjectModel.Tables.Column column2 = table.AddColumn(Unit.FromCentimeter(columnSize * 2.0));
            column2.Format.Alignment = ParagraphAlignment.Left;
            MigraDocCore.DocumentObjectModel.Tables.Row row = table.AddRow();
            row.Cells[0].AddParagraph().AddFormattedText(Resources.DeclarationOfInverterOutputPowerLimitation.DateAndTime);
            // 24-hour day.month.year format, independent of the current culture.
            row.Cells[1].AddParagraph().AddFormattedText(DeclarationOfInverterOutputPowerLimitation.DateAndTime.ToString("dd.MM.yyyy HH:mm"));
            MigraDocCore.DocumentObjectModel.Tables.Row row2 = table.AddRow();
            row2.Cells[0].AddParagraph().AddFormattedText(Resources.DeclarationOfInverterOutputPowerLimitation.NameAndCompany);
            // A null name or company leaves an extra space at that end.
            row2.Cells[1].AddParagraph().AddFormattedText(DeclarationOfInverterOutputPowerLimitation.UserName + " " + DeclarationOfInverterOutputPowerLimitation.CompanyName);
            MigraDocCore.DocumentObjectModel.Tables.Row row3 = table.AddRow();
            row3.Cells[0].AddParagraph().AddFormattedText(Resources.DeclarationOfInverterOutputPowerLimitation.Location);
            row3.Cells[1].AddParagraph().AddFormattedText(DeclarationOfInverterOutputPowerLimitation.Location);
        }

        /// <summary>
        /// Same column layout as the third part, so the labels and values of both tables line up.
        /// </summary>
        private void CreateFirstPart()
        {
            Paragraph paragraph = section.AddParagraph();
            paragraph.AddFormattedText(Resources.DeclarationOfInverterOutputPowerLimitation.Description1 + "\n");
            MigraDocCore.DocumentObjectModel.Tables.Table table = section.AddTable();
            table.Format.LineSpacingRule = LineSpacingRule.Exactly;
            table.Format.LineSpacing = 18;
            MigraDocCore.DocumentObjectModel.Tables.Column column = table.AddColumn(Unit.FromCentimeter(columnSize));
            column.Format.Alignment = ParagraphAlignment.Left;
            column.Format.LeftIndent = 35;
            MigraDocCore.DocumentObjectModel.Tables.Column column2 = table.AddColumn(Unit.FromCentimeter(columnSize * 2.0));
            column2.Format.Alignment = ParagraphAlignment.Left;
            MigraDocCore.DocumentObjectModel.Tables.Row row = table.AddRow();
            row.Cells[0].AddParagraph().AddFormattedText(Resources.DeclarationOfInverterOutputPowerLimitation.InverterType ?? "", TextFormat.Bold);
            // The leading space separates the value from the label's cell edge. A null value
            // prints just the space.
            row.Cells[1].AddParagraph().AddFormattedText(" " + DeclarationOfInverterOutputPowerLimitation.InverterType, TextFormat.Bold);
            MigraDocCore.DocumentObjectModel.Tables.Row row2 = table.AddRow();
            row2.Cells[0].AddParagraph().AddFormattedText(Resources.DeclarationOfInverterOutputPowerLimitation.SerialNumber ?? "", TextFormat.Bold);
            row2.Cells[1].AddParagraph().AddFormattedText(" " + DeclarationOfInverterOutputPowerLimitation.SerialNumber, TextFormat.Bold);
        }

        private void CreateTitle()
        {
            Paragraph paragraph = section.AddParagraph();
            paragraph.Format.SpaceBefore = 20;
            paragraph.Format.SpaceAfter = 40;
            paragraph.Format.Font.Size = 25;
            paragraph.AddFormattedText(Resources.DeclarationOfInverterOutputPowerLimitation.Title + "\n");
            // The explicit 25 pt size on the paragraph overrides the style size, so changing
            // Heading1 alone won't resize the title.
            paragraph.Style = "Heading1";
        }

        private void CreateHeader()
        {
            // CodeBase is a file URI. UnescapeDataString turns %20 and similar back into real
            // characters so the path can be used on disk.
            UriBuilder uri = new UriBuilder(Assembly.GetExecutingAssembly().CodeBase);
            string unescapedUri = Uri.UnescapeDataString(uri.Path);
            // The logo must sit in an Images folder next to the assembly, or image loading fails.
            // MigraDocCore reads image files through the ImageSource set here once per process.
            ImageSource.ImageSourceImpl ??= new ImageSharpImageSource<Rgba32>();
            MigraDocCore.DocumentObjectModel.Shapes.Image image = section.Headers.FirstPage.AddImage(ImageSource.FromFile(Path.GetDirectoryName(unescapedUri) + "\\Images\\Logo.png"));
            image.Left = MigraDocCore.DocumentObjectModel.Shapes.ShapePosition.Right;
            image.Width = 140;
            image.Height = 25;
        }

        private void CreateSignature()
        {
            Paragraph paragraph = section.AddParagraph();
            paragraph.Format.SpaceBefore = 40;
            MigraDocCore.DocumentObjectModel.Tables.Table table = section.AddTable();
            table.Borders.Visible = false;
            // Has no width, so the library default applies. Only the line column is sized.
            MigraDocCore.DocumentObjectModel.Tables.Column column = table.AddColumn();
            column.Format.Alignment = ParagraphAlignment.Left;
            MigraDocCore.DocumentObjectModel.Tables.Column column2 = table.AddColumn(Unit.FromCentimeter(columnSize));
            MigraDocCore.DocumentObjectModel.Tables.Row row = table.AddRow();
            row.Cells[0].AddParagraph(Resources.DeclarationOfInverterOutputPowerLimitation.Signature);
            Paragraph? paragraph2 = row.Cells[1].AddParagraph();
            // An empty paragraph with only a bottom border draws the line to sign on.
            paragraph2.Format = new ParagraphFormat
            {
                Borders = new Borders
                {
                    Bottom = new Border
                    {
                        Style = BorderStyle.Single,
                        Color = Colors.Black
                    }
                }
            };
        }

        /// <summary>
        /// Two half-width columns fill the page width. Only the light grey top border is visible.
        /// </summary>
        private void CreateFooter()
        {
            MigraDocCore.DocumentObjectModel.Tables.Table table = section.Footers.FirstPage.AddTable();
            table.Borders.Top.Color = Colors.LightGray;
            table.Borders.Left.Visible = false;
            table.Borders.Right.Visible = false;
            table.Borders.Bottom.Visible = false;
            MigraDocCore.DocumentObjectModel.Tables.Column column = table.AddColumn(Unit.FromCentimeter(pageWidth / 2.0));
            column.Format.Alignment = ParagraphAlignment.Left;
            MigraDocCore.DocumentObjectModel.Tables.Column column2 = table.AddColumn(Unit.FromCentimeter(pageWidth / 2.0));
            column2.Format.Alignment = ParagraphAlignment.Right;
            MigraDocCore.DocumentObjectModel.Tables.Row row = table.AddRow();
            row.Cells[0].AddParagraph("Sample Power Systems Inc.");
            // The same timestamp as in the table, in the same format.
            row.Cells[1].AddParagraph(DeclarationOfInverterOutputPowerLimitation.DateAndTime.ToString("dd.MM.yyyy HH:mm"));
        }
    }
}
