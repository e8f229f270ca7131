// Stand-in for the Crystal Reports engine (CrystalDecisions.CrystalReports.Engine), which runs only
// on Windows and is served by no registry. It holds only what the grade report calls: a report is
// a list of named text objects read from a plain layout file, plus one table of data rows.
using System.Collections.ObjectModel;
using System.Data;
using CrystalDecisions.Shared;

namespace CrystalDecisions.CrystalReports.Engine
{
    /// <summary>A component, as the engine's report is, so that its owner disposes it.</summary>
    public class ReportDocument : System.ComponentModel.Component
    {
        public ReportDocument()
        {
            ReportDefinition = new ReportDefinition();
        }

        public ReportDefinition ReportDefinition { get; private set; }

        /// <summary>The rows handed over by SetDataSource, shown by the viewer.</summary>
        public DataTable DataSource { get; private set; }

        /// <summary>Reads the layout file: one text object a line.</summary>
        public void Load(string filename)
        {
            ReportDefinition.ReportObjects.Clear();
            foreach (var line in ReportLayout.Read(filename))
                ReportDefinition.ReportObjects.Add(new TextObject(line.Key, line.Value));
        }

        public void SetDataSource(DataTable dataTable)
        {
            DataSource = dataTable;
        }
    }

    public class ReportDefinition
    {
        public ReportDefinition()
        {
            ReportObjects = new ReportObjects();
        }

        public ReportObjects ReportObjects { get; private set; }
    }

    /// <summary>The report's objects, found by name.</summary>
    public class ReportObjects : KeyedCollection<string, ReportObject>
    {
        protected override string GetKeyForItem(ReportObject item)
        {
            return item.Name;
        }
    }

    public class ReportObject
    {
        public ReportObject(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    /// <summary>A caption from the layout, and the text the program puts beside it.</summary>
    public class TextObject : ReportObject
    {
        public TextObject(string name, string caption) : base(name)
        {
            Caption = caption;
            Text = "";
        }

        public string Caption { get; private set; }

        public string Text { get; set; }
    }
}
