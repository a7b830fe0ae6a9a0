/*
 * Checks how TemplateToken builds tags from rule lists held in the process-wide session. Each test
 * installs a fresh SessionState through AppEnvironment2.SetInstance, loads one or more rule lists
 * with the Ext_Xml_* setters, then calls a render method on a new TemplateToken and compares the
 * string it returns. The Regel helper builds each rule from a prefix, a field name and a suffix.
 * Because the session is one shared slot, every test resets it before loading rules, and parallel
 * test runs are turned off for the whole assembly.
 */
using System.Collections.Generic;
using App.Export;
using Xunit;

// The session, the settings and the catalogue are process-wide slots, as in the program.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace App.Tests
{
    /// <summary>
    /// The naming rules (TemplateToken): the main window sets up the session with
    /// AppEnvironment2.SetInstance(new SessionState()), LoadTree fills the rule lists, and the
    /// exports render tags through AppSession's Get*Einstellungen.
    /// </summary>
    public class NamingRulesTests
    {
        // One rule as LoadTree reads it: prefix, field name, suffix.
        internal static TemplateToken Regel(string vor, string feld, string nach)
        {
            // Prefix and suffix are plain properties, but the field name goes in through SetText;
            // the render methods pick each rule's value by this name.
            TemplateToken token = new TemplateToken();
            token.Vorzeichen = vor;
            token.SetText(feld);
            token.Nachzeichen = nach;
            return token;
        }

        [Fact]
        public void CableTagFollowsTheTextRulesAndDropsEmptyAndQuestionMarkValues()
        {
            // Resetting the session first keeps rules loaded by an earlier test out of this one.
            AppEnvironment2.SetInstance(new SessionState());
            AppEnvironment2.Current().Ext_Xml_Schaltzeichen(new List<TemplateToken>
            {
                Regel("=", "span", ""),
                Regel("+", "bidr_maennlich", ""),
                Regel("-", "feld01", ""),
                Regel("(", "feld02", ")"),
                Regel(".", "feld03", ""),
                Regel("[", "feld99", "]"),
            });

            // As ExportWindow2.CableListView calls it: feld03 is the last argument.
            string tag = new TemplateToken().RenderTokens("P1", "X", "?", "W", "M1", "", "f4", "f5", "f6", "3");

            // Traced from the expected value: span "P1" gives "=P1", the "?" for bidr_maennlich
            // drops the "+" rule, feld01 gives "-M1", the empty feld02 drops the whole "(…)" rule,
            // feld03 gives ".3", and feld99 adds nothing.
            Assert.Equal("=P1-M1.3", tag);
        }

        [Fact]
        public void DataPointTagTakesTheOutOfOrderFieldsByNameFromTheExtendedRules()
        {
            AppEnvironment2.SetInstance(new SessionState());
            // The single main-list rule is there so the result can show that RenderTokensFull
            // reads only the extended list: no "!f1" appears in the tag.
            AppEnvironment2.Current().Ext_Xml_Schaltzeichen(new List<TemplateToken> { Regel("!", "feld01", "") });
            // The first extended rule has an empty prefix, so the tag starts directly with the
            // feld03 value.
            AppEnvironment2.Current().Ext_Xml_Schaltzeichen_Unter(new List<TemplateToken>
            {
                Regel("", "feld03", ""),
                Regel("/", "feld12", ""),
                Regel("/", "feld13", ""),
                Regel("/", "feld14", ""),
                Regel("/", "feld17", ""),
                Regel("/", "feld18", ""),
            });

            // Argument order of ExportWindow.cs: ..., Funktion (13), FunktionKurz (14), Signal (12), ...
            string tag = new TemplateToken().RenderTokensFull("S", "SA", "A", "G", "f1", "f2", "f4", "f5", "f6", "f3",
                "f7", "f8", "f9", "f10", "f11", "f13", "f14", "f12", "f15", "f16", "f17", "f18");

            // f13, f14 and f12 are passed out of field order, yet the tag lists f12, f13, f14 in
            // rule order, so values are matched by field name and not by argument position.
            Assert.Equal("f3/f12/f13/f14/f17/f18", tag);

            // The canvas (DiagramCanvas.PageFile) renders the same rules with ersatzMaennlich after feld03.
            string canvasTag = new TemplateToken().RenderTokensFullDefaulted("S", "SA", "A", "G", "f1", "f2", "f4", "f5", "f6", "f3", "E",
                "f7", "f8", "f9", "f10", "f11", "f13", "f14", "f12", "f15", "f16", "f17", "f18");

            // The defaulted variant takes "E" as an extra argument after feld03; with no
            // bidr_maennlich rule in this list, the tag stays the same.
            Assert.Equal(tag, canvasTag);
        }

        [Fact]
        public void SheetTagAndDescriptionKeepPrefixAndSuffixOfEmptyAndUnknownFields()
        {
            AppEnvironment2.SetInstance(new SessionState());
            List<TemplateToken> regeln = new List<TemplateToken>
            {
                Regel("=", "span", ""),
                Regel("+", "bidr_maennlich", ""),
                Regel("(", "unbekannt", ")"),
                Regel(".", "bidr_weiblich", ""),
            };
            // The same list goes into both settings, so RenderPrimary and RenderSecondary are
            // compared on identical rules.
            AppEnvironment2.Current().Ext_Xml_Alt(regeln);
            AppEnvironment2.Current().Ext_Xml_Funktion(regeln);

            // Unlike RenderTokens, only "?" drops a rule here.
            TemplateToken formatter = new TemplateToken();
            // Traced: the empty span still keeps its "=", the "+" rule yields "+B", the unknown
            // field keeps its "()" with nothing inside, and the "?" for bidr_weiblich drops the
            // "." rule.
            Assert.Equal("=+B()", formatter.RenderPrimary("", "x", "B", "?"));
            Assert.Equal("=+B()", formatter.RenderSecondary("", "x", "B", "?"));
        }

        [Fact]
        public void ExtendedTagDropsQuestionMarkAndEmptyValuesAndTheCanvasPutsInTheSubstitute()
        {
            AppEnvironment2.SetInstance(new SessionState());
            AppEnvironment2.Current().Ext_Xml_Schaltzeichen_Unter(new List<TemplateToken>
            {
                Regel("+", "bidr_maennlich", ""),
                Regel("-", "feld03", ""),
                Regel("/", "feld12", ""),
                Regel("/", "feld13", ""),
                Regel("/", "feld17", ""),
            });

            // The "?" plant tag drops the "+" rule, the empty feld13 and the "?" feld12 drop their
            // "/" rules, and only "-f3" and "/f17" are left.
            string tag = new TemplateToken().RenderTokensFull("S", "SA", "?", "G", "f1", "f2", "f4", "f5", "f6", "f3",
                "f7", "f8", "f9", "f10", "f11", "", "f14", "?", "f15", "f16", "f17", "f18");
            Assert.Equal("-f3/f17", tag);

            // The canvas variant puts "E" in place of the "?" plant tag, so the "+" rule now gives
            // "+E"; feld12 and feld13 stay dropped.
            string canvasTag = new TemplateToken().RenderTokensFullDefaulted("S", "SA", "?", "G", "f1", "f2", "f4", "f5", "f6", "f3", "E",
                "f7", "f8", "f9", "f10", "f11", "", "f14", "?", "f15", "f16", "f17", "f18");
            Assert.Equal("+E-f3/f17", canvasTag);
        }

        [Theory]
        [InlineData("B", "L", "=B")]
        [InlineData("?", "L", "=L")]
        [InlineData("?", "?", "")]
        public void CanvasEquipmentTagReplacesAQuestionMarkPlantByItsSuffix(string anlageBmk, string lAnlage, string expected)
        {
            AppEnvironment2.SetInstance(new SessionState());
            AppEnvironment2.Current().Ext_Xml_Schaltzeichen(new List<TemplateToken> { Regel("=", "bidr_maennlich", "") });

            // As DiagramCanvas exports a block: the plant tag, then the block's L_Anlage last.
            string tag = new TemplateToken().RenderTokensDefaulted("", "", anlageBmk, "", "", "", "", "", "", "", lAnlage);

            // Cases traced: plant "B" gives "=B"; plant "?" falls back to "L" and gives "=L"; when
            // both are "?", the only rule is dropped and the tag is empty.
            Assert.Equal(expected, tag);
        }

        [Theory]
        [InlineData("A1", "A1", "Anlage")]
        [InlineData("?", "L1", "L-Beschreibung")]
        public void PlantNameAndDescriptionTakeTheSuffixOnlyForQuestionMark(string anlage, string name, string beschreibung)
        {
            // SelectValue returns the plant when it is not "?", and the suffix "L1" when it is.
            TemplateToken resolver = new TemplateToken();

            // As ExportWindow2.CableListView fills a cable from its equipment.
            Assert.Equal(name, resolver.SelectValue(anlage, "L1"));
            // SelectAlternate applies the same test to choose between the plant description and
            // the L description.
            Assert.Equal(beschreibung, resolver.SelectAlternate(anlage, "L1", "Anlage", "L-Beschreibung"));
        }
    }
}
