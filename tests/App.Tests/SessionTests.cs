using System.Collections.Generic;
using App.Export;
using Xunit;

namespace App.Tests
{
    /// <summary>
    /// The session and the settings under their several names: what one window sets is what the
    /// canvas, the loaders and the other windows read.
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

        [Fact]
        public void OpenedProjectFolderIsWhereTreeAndFolderSelectionLook()
        {
            AppEnvironment2.nt(new cu());
            AppEnvironment.SetCurrent(new SettingsStore());

            AppSession.nt().bdg("/projekte/p1");

            Assert.Equal("/projekte/p1", AppEnvironment2.Current().ProjectPath());
            Assert.Equal("/projekte/p1", ContextHolder.GetCurrent().ajg());
        }

        [Fact]
        public void DataFolderIsTheProgramFolderUntilTheRegistryNamesOne()
        {
            // As LoadSettings: a new store with the program folder, the data path only if the registry has one.
            AppEnvironment.SetCurrent(new SettingsStore());
            AppEnvironment.GetCurrent().SetBaseDirectory("/programm/");

            Assert.Equal("/programm/", ContextHolder.GetCurrent().GetBasePath());
            Assert.Equal("/programm/", AppEnvironment.rq().ajf());

            AppEnvironment.GetCurrent().SetDataPath("/daten/");

            Assert.Equal("/daten/", AppEnvironment.rq().ajf());
            Assert.Equal("/programm/", ContextHolder.GetCurrent().aje());
        }
    }
}
