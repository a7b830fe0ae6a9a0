using System.Collections.Generic;
using App.Export;
using Xunit;

namespace App.Tests
{
    /// <summary>
    /// The session under its several names: what one window sets is what the canvas reads.
    /// </summary>
    public class SessionTests
    {
        [Fact]
        public void PageExportSetsTheBmkThatTheTitleBlockRenders()
        {
            AppEnvironment2.nt(new cu());
            AppEnvironment2.Current().Ext_Xml_Alt(new List<TemplateToken>
            {
                NamingRulesTests.Regel("=", "span", ""),
                NamingRulesTests.Regel("+", "bidr_maennlich", ""),
                NamingRulesTests.Regel(".", "bidr_weiblich", ""),
            });
            AppEnvironment2.Current().Ext_Xml_Funktion(new List<TemplateToken> { NamingRulesTests.Regel("=", "spanAuswahl", "") });

            // ExportWindow2 sets them per category before the page is loaded ...
            AppSession.Instance().SetVorBmk("V1");
            AppSession.Instance().SetBmk("B1");
            AppSession.Instance().SetAnlageGewerk("?");
            AppSession.Instance().SetAnlageBmk("A1");

            // ... and DiagramCanvas builds the title block from them.
            cu session = AppEnvironment2.nt();
            TemplateToken formatter = new TemplateToken();
            Assert.Equal("=V1+A1", formatter.RenderPrimary(session.gbs(), session.gbu(), session.gbv(), session.gbw()));
            Assert.Equal("=B1", formatter.RenderSecondary(session.gbs(), session.gbu(), session.gbv(), session.gbw()));
            Assert.Equal("V1", BmkConstants.VorBmkItem);
        }
    }
}
