using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace App.Export
{
    /// <summary>
    /// Function group: a dot with order, group name and description to its right.
    /// Betriebsmittel belong to the group through ApparatusSymbol connections.
    /// </summary>
    public sealed class LabelElement : DiagramElement
    {
        private int reihenfolge;

        private string funktionsgruppe = string.Empty;

        private string beschreibung = string.Empty;

        private string text = string.Empty;

        /// <summary>
        /// Template with the port in the middle of the dot, where the connections to the
        /// Betriebsmittel start (FindConnectorPort).
        /// </summary>
        private static readonly ControlTemplate PortTemplate = CreateTemplate(string.Empty, PortXaml("ConnectorPort", 1641611806, string.Empty), string.Empty);

        public LabelElement(Guid id)
            : base(id)
        {
            Template = PortTemplate;
        }

        public LabelElement()
        {
            Template = PortTemplate;
        }

        public int Reihenfolge
        {
            get { return reihenfolge; }
            set
            {
                reihenfolge = value;
                InvalidateVisual();
            }
        }

        public string Funktionsgruppe
        {
            get { return funktionsgruppe; }
            set
            {
                funktionsgruppe = value;
                InvalidateVisual();
            }
        }

        public string Beschreibung
        {
            get { return beschreibung; }
            set
            {
                beschreibung = value;
                InvalidateVisual();
            }
        }

        public string Text
        {
            get { return text; }
            set { text = value; }
        }

        /// <summary>
        /// Order, function group and description stand one below the other right of the dot, in
        /// Verdana 10 as in DiagramCanvas.MeasureTextWidth.
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            drawingContext.DrawEllipse(null, new Pen(IsSelected ? Brushes.DodgerBlue : Brushes.Black, 1.0), new Point(ActualWidth / 2, ActualHeight / 2), ActualWidth / 2, ActualHeight / 2);
            double top = 0;
            foreach (string line in new string[] { reihenfolge.ToString(), funktionsgruppe, beschreibung })
            {
                if (!string.IsNullOrEmpty(line))
                {
                    FormattedText formattedText = new FormattedText(line, CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface("Verdana"), 10, Brushes.Black, 1.0);
                    drawingContext.DrawText(formattedText, new Point(ActualWidth + 3, top));
                    top += formattedText.Height;
                }
            }
        }
    }
}
