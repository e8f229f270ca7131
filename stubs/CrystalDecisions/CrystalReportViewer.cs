// Part of the Crystal Reports stand-in (see ReportDocument.cs): the viewer control. It shows a
// report as its text objects, caption and text, above a grid of its data rows.
using System.Text;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;

namespace CrystalDecisions.Windows.Forms
{
    public class CrystalReportViewer : UserControl
    {
        private object reportSource;

        /// <summary>
        /// This and the three properties below are only stored, and nothing here reads them, so no
        /// view switching, group tree or record selection happens, unlike the real viewer.
        /// </summary>
        public int ActiveViewIndex { get; set; }

        public bool DisplayGroupTree { get; set; }

        public string SelectionFormula { get; set; }

        public string ViewTimeSelectionFormula { get; set; }

        public object ReportSource
        {
            get { return reportSource; }
            // The real viewer renders formatted report pages, but here the report becomes a
            // read-only box of caption and text pairs above a plain grid of its data rows.
            set
            {
                reportSource = value;
                Controls.Clear();
                ReportDocument report = value as ReportDocument;
                if (report == null)
                    return;
                StringBuilder texts = new StringBuilder();
                int lines = 0;
                foreach (ReportObject item in report.ReportDefinition.ReportObjects)
                {
                    TextObject text = item as TextObject;
                    if (text != null)
                    {
                        texts.AppendLine(text.Caption + "：" + text.Text);
                        lines++;
                    }
                }
                DataGridView grid = new DataGridView();
                grid.Dock = DockStyle.Fill;
                grid.ReadOnly = true;
                grid.AllowUserToAddRows = false;
                grid.DataSource = report.DataSource;
                TextBox header = new TextBox();
                header.Dock = DockStyle.Top;
                header.Multiline = true;
                header.ReadOnly = true;
                header.Height = (lines + 1) * header.Font.Height;
                header.Text = texts.ToString();
                Controls.Add(grid);
                Controls.Add(header);
            }
        }
    }
}
