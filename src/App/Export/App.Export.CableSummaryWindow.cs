/*
 * Builds a table of summed cable power, with one row per plant (Anlage) and one column per voltage
 * (Spannung), in CableGrid. The constructor stores the caller's list, sets up the grid and calls
 * BuildSummary. BuildSummary collects the distinct plants and voltages in first-seen order and
 * adds a Name column, a Beschreibung column and one column per voltage. It then sums each plant's
 * parsed Leistung per voltage into a dictionary row and ends with a "Summe:" row of grand totals.
 * Pressing Escape closes the window.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using DiagramDesigner.Klassen;

namespace App.Export
{
    public sealed partial class CableSummaryWindow : MahApps.Metro.Controls.MetroWindow
    {
        private List<ExcelExport_Kabel> cables = new List<ExcelExport_Kabel>();

        /// <summary>
        /// The ref parameter is only read; the field ends up pointing at the same list the caller
        /// holds.
        /// </summary>
        public CableSummaryWindow(ref List<ExcelExport_Kabel> source)
        {
            InitializeComponent();

            cables = source;
            // The grid is filled later through Items.Add, which WPF refuses while ItemsSource is
            // in use, so the source is cleared first.
            CableGrid.ItemsSource = null;
            CableGrid.CanUserAddRows = false;
            // Columns are built by hand in BuildSummary because each row is a dictionary whose
            // voltage keys are only known at run time.
            CableGrid.AutoGenerateColumns = false;
            BuildSummary();
        }

        public void OnWindowClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        private void OnWindowClosed(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Columns and items are appended without clearing CableGrid first.
        /// </summary>
        public void BuildSummary()
        {
            List<string> voltageColumns;
            List<string> voltages;
            List<double> totals;
            List<AnlageRow> anlageRows = new List<AnlageRow>();
            voltageColumns = new List<string>();
            voltages = new List<string>();

            foreach (ExcelExport_Kabel cable in this.cables)
            {
                // Plants are matched by name only, so a later cable with the same Anlage but
                // another description keeps the first description.
                if (!anlageRows.Select(x => x.Name).Contains(cable.Anlage))
                {
                    anlageRows.Add(new AnlageRow { Name = cable.Anlage, Beschreibung = cable.AnlageBeschreibung });
                }

                // voltageColumns and voltages are filled by identical checks, so they hold the
                // same strings in the same order; later loops index one by the other's positions.
                if (!voltageColumns.Contains(cable.Spannung))
                {
                    voltageColumns.Add(cable.Spannung);
                }

                if (!voltages.Contains(cable.Spannung))
                {
                    voltages.Add(cable.Spannung);
                }
            }

            totals = new List<double>();

            // totals has one slot per voltage; index i sums every cable whose Spannung equals
            // voltages[i].
            for (int idx = 0; idx < voltages.Count; idx++)
            {
                totals.Add(0d);
            }

            CableGrid.ItemsSource = null;

            DataGridTextColumn nameColumn;
            nameColumn = new DataGridTextColumn();
            nameColumn.Header = "Name";
            // The bracketed path binds through the dictionary indexer, reading the "Name" key of
            // each row.
            nameColumn.Binding = new Binding("[Name]");
            nameColumn.MinWidth = 120d;
            CableGrid.Columns.Add(nameColumn);

            DataGridTextColumn descriptionColumn;
            descriptionColumn = new DataGridTextColumn();
            descriptionColumn.Header = "Beschreibung";
            descriptionColumn.Binding = new Binding("[Beschreibung]");
            descriptionColumn.MinWidth = 200d;
            CableGrid.Columns.Add(descriptionColumn);

            foreach (string voltage in voltageColumns)
            {
                DataGridTextColumn voltageColumn;
                voltageColumn = new DataGridTextColumn();
                voltageColumn.Header = voltage;
                voltageColumn.Binding = new Binding("[" + voltage + "]");
                voltageColumn.MinWidth = 120d;
                CableGrid.Columns.Add(voltageColumn);
            }

            foreach (AnlageRow anlageRow in anlageRows)
            {
                List<double> rowSums;
                rowSums = new List<double>();

                for (int idx = 0; idx < voltages.Count; idx++)
                {
                    rowSums.Add(0d);
                }

                // Every cable's voltage was recorded in the first loop, so FindIndex below always
                // finds a slot and never returns -1.
                foreach (ExcelExport_Kabel cable in cables.FindAll(x => x.Anlage == anlageRow.Name))
                {
                    int voltageIndex = voltages.FindIndex(s => s == cable.Spannung);

                    double sum = rowSums[voltageIndex];
                    double power;
                    // A Leistung that does not parse as a double in the current culture adds
                    // nothing to the row or to the total.
                    if (double.TryParse(cable.Leistung, out power))
                    {
                        rowSums[voltageIndex] = sum + power;
                    }

                    sum = totals[voltageIndex];
                    double totalPower;
                    if (double.TryParse(cable.Leistung, out totalPower))
                    {
                        totals[voltageIndex] = sum + totalPower;
                    }
                }

                // A dictionary lets each row take the voltage keys, which are only known at run
                // time; bindings reach its values through the indexer.
                var rowValues = new Dictionary<string, object>();
                rowValues["Name"] = anlageRow.Name;
                rowValues["Beschreibung"] = anlageRow.Beschreibung;

                // This loop uses positions in voltageColumns to read rowSums, which works only
                // because both lists share the voltages order.
                for (int idx = 0; idx < voltageColumns.Count; idx++)
                {
                    // For example, cables of 150 and 250 at the same voltage give the text "400
                    // W"; a voltage with no parsable values shows "0 W".
                    rowValues[voltageColumns[idx]] = rowSums[idx].ToString() + " W";
                }

                CableGrid.Items.Add(rowValues);
            }

            // The total row uses the same keys, so the same column bindings display it as the last
            // row.
            var totalValues = new Dictionary<string, object>();
            totalValues["Name"] = "Summe:";
            totalValues["Beschreibung"] = string.Empty;

            for (int idx = 0; idx < voltageColumns.Count; idx++)
            {
                totalValues[voltageColumns[idx]] = totals[idx].ToString() + " W";
            }

            CableGrid.Items.Add(totalValues);
        }

        /// <summary>
        /// Holds one distinct plant name and its description, gathered by BuildSummary before the
        /// sums are built.
        /// </summary>
        public sealed class AnlageRow
        {
            private string name;
            private string beschreibung;

            public string Name
            {
                get
                {
                    return this.name;
                }
                set
                {
                    this.name = value;
                }
            }

            public string Beschreibung
            {
                get
                {
                    return this.beschreibung;
                }
                set
                {
                    this.beschreibung = value;
                }
            }
        }

        private void OnWindowKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Escape)
            {
                this.Close();
            }
        }
    }
}
