// Stand-in for Spire.Pdf.Actions.PdfGoToAction: jumps to a destination.
using Spire.Pdf.General;

namespace Spire.Pdf.Actions
{
    public class PdfGoToAction
    {
        public PdfGoToAction(PdfDestination destination)
        {
            Destination = destination;
        }

        internal PdfDestination Destination { get; private set; }
    }
}
