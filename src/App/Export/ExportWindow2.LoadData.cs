/*
 * Builds the export window's in-memory catalog from two XML sources. LoadData installs a fresh
 * CatalogContext in CatalogStore and gives a long series of its lists new empty instances. If
 * RH.xml exists under the base path's Daten\files folder, it copies attribute values from the
 * settings XML into those lists. If RG.xml exists, it builds version strings and CatalogEntry
 * records from the layout XML. All results live in the shared context reached through
 * CatalogStore.GetContext(), not in the window. An exception during reading is shown in a message
 * box and ends the load, with the lists filled only up to the failing element.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Xml.Linq;

namespace App.Export
{
    public sealed partial class ExportWindow2 : MahApps.Metro.Controls.MetroWindow
    {
        /// <summary>
        /// Runs in three phases: reset, settings read, then layout read. The read loops only ever
        /// call Add on the lists the getters return, so they rely on the setters before the try
        /// having put a list in place for each of them.
        /// </summary>
        public void LoadData()
        {
            // RH und VDI einlesen

            CatalogStore.SetContext(new CatalogContext());

            // Every setter gets its own new List. Sharing one instance between two setters would
            // make additions to one appear in the other. That matters here because several lists
            // below are filled from the same XML section.
            CatalogStore.GetContext().SetGeneralList(new List<string>());
            CatalogStore.GetContext().SetRhFiles(new List<string>());
            CatalogStore.GetContext().SetRhHealth(new List<string>());
            CatalogStore.GetContext().SetRhPsole(new List<string>());
            CatalogStore.GetContext().SetRhLrStatus(new List<string>());
            CatalogStore.GetContext().SetVdiNis(new List<string>());
            CatalogStore.GetContext().SetVdi11(new List<string>());
            CatalogStore.GetContext().SetVdi12(new List<string>());
            CatalogStore.GetContext().SetVdi13(new List<string>());
            CatalogStore.GetContext().SetVdi14(new List<string>());
            CatalogStore.GetContext().SetVersions(new List<string>());
            CatalogStore.GetContext().SetVdi16(new List<string>());
            CatalogStore.GetContext().SetVdi17(new List<string>());
            CatalogStore.GetContext().SetVdi18(new List<string>());
            CatalogStore.GetContext().SetVdi19(new List<string>());
            CatalogStore.GetContext().SetVdi20(new List<string>());
            CatalogStore.GetContext().SetVdi21(new List<string>());
            CatalogStore.GetContext().SetVdi22(new List<string>());
            CatalogStore.GetContext().SetVdi23(new List<string>());
            CatalogStore.GetContext().SetVdi24(new List<string>());
            CatalogStore.GetContext().SetVdi25(new List<string>());
            CatalogStore.GetContext().SetFiles(new List<string>());
            CatalogStore.GetContext().SetVdi26(new List<string>());
            CatalogStore.GetContext().SetHealth(new List<string>());
            CatalogStore.GetContext().SetPsole(new List<string>());
            CatalogStore.GetContext().SetLrStatus(new List<string>());
            CatalogStore.GetContext().SetNis(new List<string>());
            CatalogStore.GetContext().SetOffen(new List<string>());
            CatalogStore.GetContext().SetBdDisk(new List<string>());
            CatalogStore.GetContext().SetKlassic9(new List<string>());
            CatalogStore.GetContext().SetRLog(new List<string>());
            CatalogStore.GetContext().SetRLogX(new List<string>());

            CatalogStore.GetContext().SetLastZuweisung(new List<string>());
            CatalogStore.GetContext().SetUnknown(new List<string>());
            CatalogStore.GetContext().SetRpex(new List<string>());
            CatalogStore.GetContext().SetKasse(new List<string>());
            CatalogStore.GetContext().SetMisc(new List<string>());
            CatalogStore.GetContext().SetRdsAudit(new List<string>());
            CatalogStore.GetContext().SetSoftware(new List<string>());
            CatalogStore.GetContext().SetLicenceRpex(new List<string>());

            // ProductGroups holds typed ProductGroupItem records built from the pgrp section
            // rather than plain strings.
            CatalogStore.GetContext().SetProductGroups(new List<ProductGroupItem>());

            // CatalogEntries receives one CatalogEntry per version element of the layout XML.
            CatalogStore.GetContext().SetCatalogEntries(new List<CatalogEntry>());

            // Only the reading is guarded. An exception thrown by the resets above escapes to the
            // caller instead of reaching the message box.
            try
            {
                // The base path is joined to the file names by plain string concatenation with a
                // leading backslash, so the resulting paths depend on basePath's exact form.
                string basePath = ContextHolder.GetCurrent().GetBasePath();

                // RH.xml is only checked for existence here, and LoadSettingsXml is called only
                // when it is present. If the file is absent, the whole settings block is skipped
                // and its lists stay empty, but the RG.xml block below still runs.
                if (File.Exists(basePath + "\\Daten\\files\\RH.xml"))
                {
                    XElement settings = LoadSettingsXml();

                    // A null result returns from LoadData itself, not just from this block. The
                    // RG.xml section is therefore skipped too, and every list stays empty.
                    if (settings == null)
                    {
                        return;
                    }

                    // Elements on a sequence yields only direct children with the given name, so a
                    // missing schema or files element simply gives an empty loop. A file element
                    // without a content attribute is different: Attribute returns null and reading
                    // Value throws. Control then jumps to the catch, with the lists before it
                    // already filled and all later ones still empty.
                    foreach (var element in settings.Elements("schema").Elements("files").Elements("file"))
                    {
                        CatalogStore.GetContext().GetFiles().Add(element.Attribute("content").Value);
                    }

                    // The schema loops all follow one pattern: the child element name picks the
                    // target list, and values are added in document order with duplicates kept.
                    foreach (var element in settings.Elements("schema").Elements("health").Elements("file"))
                    {
                        CatalogStore.GetContext().GetHealth().Add(element.Attribute("content").Value);
                    }

                    foreach (var element in settings.Elements("schema").Elements("psole").Elements("file"))
                    {
                        CatalogStore.GetContext().GetPsole().Add(element.Attribute("content").Value);
                    }

                    foreach (var element in settings.Elements("schema").Elements("lrstatus").Elements("file"))
                    {
                        CatalogStore.GetContext().GetLrStatus().Add(element.Attribute("content").Value);
                    }

                    foreach (var element in settings.Elements("schema").Elements("nis").Elements("file"))
                    {
                        CatalogStore.GetContext().GetNis().Add(element.Attribute("content").Value);
                    }

                    foreach (var element in settings.Elements("schema").Elements("offen").Elements("file"))
                    {
                        CatalogStore.GetContext().GetOffen().Add(element.Attribute("content").Value);
                    }

                    foreach (var element in settings.Elements("schema").Elements("bddisk").Elements("file"))
                    {
                        CatalogStore.GetContext().GetBdDisk().Add(element.Attribute("content").Value);
                    }

                    foreach (var element in settings.Elements("schema").Elements("klassic9").Elements("file"))
                    {
                        CatalogStore.GetContext().GetKlassic9().Add(element.Attribute("content").Value);
                    }

                    foreach (var element in settings.Elements("schema").Elements("rlog").Elements("file"))
                    {
                        CatalogStore.GetContext().GetRLog().Add(element.Attribute("content").Value);
                    }

                    foreach (var element in settings.Elements("schema").Elements("rlogx").Elements("file"))
                    {
                        CatalogStore.GetContext().GetRLogX().Add(element.Attribute("content").Value);
                    }

                    foreach (var element in settings.Elements("schema").Elements("unknown").Elements("file"))
                    {
                        CatalogStore.GetContext().GetUnknown().Add(element.Attribute("content").Value);
                    }

                    foreach (var element in settings.Elements("schema").Elements("rpex").Elements("file"))
                    {
                        CatalogStore.GetContext().GetRpex().Add(element.Attribute("content").Value);
                    }

                    foreach (var element in settings.Elements("schema").Elements("kasse").Elements("file"))
                    {
                        CatalogStore.GetContext().GetKasse().Add(element.Attribute("content").Value);
                    }

                    foreach (var element in settings.Elements("schema").Elements("rdsaudit").Elements("file"))
                    {
                        CatalogStore.GetContext().GetRdsAudit().Add(element.Attribute("content").Value);
                    }

                    // The same child name lastzuweisung under schemavdi later fills Vdi23, so the
                    // parent element, not the child name alone, decides the target list.
                    foreach (var element in settings.Elements("schema").Elements("lastzuweisung").Elements("file"))
                    {
                        CatalogStore.GetContext().GetLastZuweisung().Add(element.Attribute("content").Value);
                    }

                    // Product groups come from a separate schemarh child of the settings element.
                    // Each file element there must carry files and content1 to content15, or the
                    // first missing attribute throws.
                    foreach (var element in settings.Elements("schemarh").Elements("pgrp").Elements("file"))
                    {
                        // The fifteen content attributes are mapped in reverse, so FXn takes
                        // content(16 − n). For example, FX1 gets content15, FX8 gets content8 and
                        // FX15 gets content1. An element with content1="A" therefore yields FX15 =
                        // "A".
                        CatalogStore.GetContext().GetProductGroups().Add(new ProductGroupItem
                        {
                            Produktgruppe = element.Attribute("files").Value,
                            FX1 = element.Attribute("content15").Value, // eingedreht

                            FX2 = element.Attribute("content14").Value,
                            FX3 = element.Attribute("content13").Value,
                            FX4 = element.Attribute("content12").Value,
                            FX5 = element.Attribute("content11").Value,
                            FX6 = element.Attribute("content10").Value,
                            FX7 = element.Attribute("content9").Value,
                            FX8 = element.Attribute("content8").Value,
                            FX9 = element.Attribute("content7").Value,
                            FX10 = element.Attribute("content6").Value,
                            FX11 = element.Attribute("content5").Value,
                            FX12 = element.Attribute("content4").Value,
                            FX13 = element.Attribute("content3").Value,
                            FX14 = element.Attribute("content2").Value,
                            FX15 = element.Attribute("content1").Value,
                        });
                    }

                    // Cost centers are the only list filled here without a matching setter call
                    // above. Values are added to whatever list the new CatalogContext supplies for
                    // them.
                    foreach (var element in settings.Elements("kostenstellenbank").Elements("kst").Elements("file"))
                    {
                        CatalogStore.GetContext().GetCostCenters().Add(element.Attribute("content").Value);
                    }

                    // The kostenstellenbank section feeds the Rh-prefixed lists, while same-named
                    // children under schema fed the unprefixed lists above. The children files,
                    // health, psole and lrstatus exist under both parents.
                    foreach (var element in settings.Elements("kostenstellenbank").Elements("files").Elements("file"))
                    {
                        CatalogStore.GetContext().GetRhFiles().Add(element.Attribute("content").Value);
                    }

                    foreach (var element in settings.Elements("kostenstellenbank").Elements("health").Elements("file"))
                    {
                        CatalogStore.GetContext().GetRhHealth().Add(element.Attribute("content").Value);
                    }

                    foreach (var element in settings.Elements("kostenstellenbank").Elements("psole").Elements("file"))
                    {
                        CatalogStore.GetContext().GetRhPsole().Add(element.Attribute("content").Value);
                    }

                    foreach (var element in settings.Elements("kostenstellenbank").Elements("lrstatus").Elements("file"))
                    {
                        CatalogStore.GetContext().GetRhLrStatus().Add(element.Attribute("content").Value);
                    }

                    // Several schemavdi children are read twice into different lists: kst into
                    // Vdi18 and VdiNis, vdi19 into Vdi19 and Vdi11, rlog into Vdi24 and Vdi13, and
                    // rlogx into Vdi25 and Vdi14. Each pair ends with the same values in the same
                    // order. Because every list got its own instance, a later change to one list
                    // leaves its partner untouched.
                    foreach (var element in settings.Elements("schemavdi").Elements("kst").Elements("file"))
                    {
                        CatalogStore.GetContext().GetVdi18().Add(element.Attribute("content").Value);
                    }

                    foreach (var element in settings.Elements("schemavdi").Elements("vdi19").Elements("file"))
                    {
                        CatalogStore.GetContext().GetVdi19().Add(element.Attribute("content").Value);
                    }

                    foreach (var element in settings.Elements("schemavdi").Elements("vdi20").Elements("file"))
                    {
                        CatalogStore.GetContext().GetVdi20().Add(element.Attribute("content").Value);
                    }

                    foreach (var element in settings.Elements("schemavdi").Elements("vdi21").Elements("file"))
                    {
                        CatalogStore.GetContext().GetVdi21().Add(element.Attribute("content").Value);
                    }

                    foreach (var element in settings.Elements("schemavdi").Elements("vdi22").Elements("file"))
                    {
                        CatalogStore.GetContext().GetVdi22().Add(element.Attribute("content").Value);
                    }

                    // The lastzuweisung child of schemavdi fills Vdi23, not a list named after the
                    // element.
                    foreach (var element in settings.Elements("schemavdi").Elements("lastzuweisung").Elements("file"))
                    {
                        CatalogStore.GetContext().GetVdi23().Add(element.Attribute("content").Value);
                    }

                    foreach (var element in settings.Elements("schemavdi").Elements("rlog").Elements("file"))
                    {
                        CatalogStore.GetContext().GetVdi24().Add(element.Attribute("content").Value);
                    }

                    foreach (var element in settings.Elements("schemavdi").Elements("rlogx").Elements("file"))
                    {
                        CatalogStore.GetContext().GetVdi25().Add(element.Attribute("content").Value);
                    }

                    foreach (var element in settings.Elements("schemavdi").Elements("kst").Elements("file"))
                    {
                        CatalogStore.GetContext().GetVdiNis().Add(element.Attribute("content").Value);
                    }

                    foreach (var element in settings.Elements("schemavdi").Elements("vdi19").Elements("file"))
                    {
                        CatalogStore.GetContext().GetVdi11().Add(element.Attribute("content").Value);
                    }

                    // The vdi12 child is read only once, into Vdi12. Vdi16 and Vdi17 below are
                    // likewise filled from their own same-named children.
                    foreach (var element in settings.Elements("schemavdi").Elements("vdi12").Elements("file"))
                    {
                        CatalogStore.GetContext().GetVdi12().Add(element.Attribute("content").Value);
                    }

                    foreach (var element in settings.Elements("schemavdi").Elements("rlog").Elements("file"))
                    {
                        CatalogStore.GetContext().GetVdi13().Add(element.Attribute("content").Value);
                    }

                    foreach (var element in settings.Elements("schemavdi").Elements("rlogx").Elements("file"))
                    {
                        CatalogStore.GetContext().GetVdi14().Add(element.Attribute("content").Value);
                    }

                    foreach (var element in settings.Elements("schemavdi").Elements("vdi16").Elements("file"))
                    {
                        CatalogStore.GetContext().GetVdi16().Add(element.Attribute("content").Value);
                    }

                    foreach (var element in settings.Elements("schemavdi").Elements("vdi17").Elements("file"))
                    {
                        CatalogStore.GetContext().GetVdi17().Add(element.Attribute("content").Value);
                    }

                    // The schemalicence section fills LicenceRpex from its rpex child and Software
                    // from its vdi19 child. The vdi19 child name is also used under schemavdi, but
                    // these are separate elements with their own values.
                    foreach (var element in settings.Elements("schemalicence").Elements("rpex").Elements("file"))
                    {
                        CatalogStore.GetContext().GetLicenceRpex().Add(element.Attribute("content").Value);
                    }

                    foreach (var element in settings.Elements("schemalicence").Elements("vdi19").Elements("file"))
                    {
                        CatalogStore.GetContext().GetSoftware().Add(element.Attribute("content").Value);
                    }
                }

                // RG.xml is checked independently of RH.xml. The layout data therefore loads even
                // when RH.xml is missing, as long as the settings read did not return early or
                // throw.
                if (File.Exists(basePath + "\\Daten\\files\\RG.xml"))
                {
                    // LoadLayoutXml is called only when RG.xml exists, mirroring how the settings
                    // XML is gated above.
                    XElement layout = LoadLayoutXml();

                    // As above, a null layout ends the whole method. Lists filled from the
                    // settings read are kept, while Versions and CatalogEntries stay empty.
                    if (layout == null)
                    {
                        return;
                    }

                    // Versions collects just the content attribute of each version element, in
                    // document order.
                    foreach (var element in layout.Elements("schema").Elements("versions").Elements("file"))
                    {
                        CatalogStore.GetContext().GetVersions().Add(element.Attribute("content").Value);
                    }

                    // The same version elements are walked a second time to build full entries.
                    // When no exception occurs, Versions[i] equals CatalogEntries[i].Bezeichnung.
                    // If a version element has content but lacks rlog or any of content2 to
                    // content41, Versions is already complete while CatalogEntries stops at the
                    // element before it.
                    foreach (var element in layout.Elements("schema").Elements("versions").Elements("file"))
                    {
                        // Bemerkung comes from the rlog attribute. The VDI fields are offset by
                        // nine from the attribute numbers, so VDIn takes content(n − 9). For
                        // example, content2 lands in VDI11, content10 in VDI19 and content41 in
                        // VDI50.
                        CatalogStore.GetContext().GetCatalogEntries().Add(new CatalogEntry
                        {
                            Bezeichnung = element.Attribute("content").Value,
                            Bemerkung = element.Attribute("rlog").Value,
                            VDI11 = element.Attribute("content2").Value,
                            VDI12 = element.Attribute("content3").Value,
                            VDI13  = element.Attribute("content4").Value,
                            VDI14  = element.Attribute("content5").Value,
                            VDI15  = element.Attribute("content6").Value,
                            VDI16  = element.Attribute("content7").Value,
                            VDI17  = element.Attribute("content8").Value,
                            VDI18  = element.Attribute("content9").Value,
                            VDI19  = element.Attribute("content10").Value,
                            VDI20  = element.Attribute("content11").Value,
                            VDI21  = element.Attribute("content12").Value,
                            VDI22  = element.Attribute("content13").Value,
                            VDI23  = element.Attribute("content14").Value,
                            VDI24  = element.Attribute("content15").Value,
                            VDI25  = element.Attribute("content16").Value,
                            VDI26  = element.Attribute("content17").Value,
                            VDI27  = element.Attribute("content18").Value,
                            VDI28  = element.Attribute("content19").Value,
                            VDI29  = element.Attribute("content20").Value,
                            VDI30  = element.Attribute("content21").Value,
                            VDI31  = element.Attribute("content22").Value,
                            VDI32  = element.Attribute("content23").Value,
                            VDI33  = element.Attribute("content24").Value,
                            VDI34  = element.Attribute("content25").Value,
                            VDI35  = element.Attribute("content26").Value,
                            VDI36  = element.Attribute("content27").Value,
                            VDI37  = element.Attribute("content28").Value,
                            VDI38  = element.Attribute("content29").Value,
                            VDI39  = element.Attribute("content30").Value,
                            VDI40  = element.Attribute("content31").Value,
                            VDI41  = element.Attribute("content32").Value,
                            VDI42  = element.Attribute("content33").Value,
                            VDI43  = element.Attribute("content34").Value,
                            VDI44  = element.Attribute("content35").Value,
                            VDI45  = element.Attribute("content36").Value,
                            VDI46  = element.Attribute("content37").Value,
                            VDI47  = element.Attribute("content38").Value,
                            VDI48  = element.Attribute("content39").Value,
                            VDI49  = element.Attribute("content40").Value,
                            VDI50  = element.Attribute("content41").Value,
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                // The stack trace is the message body and the exception message is the caption,
                // shown with the Hand icon. After OK the method returns normally without
                // rethrowing. The caller therefore gets no signal of failure apart from the state
                // of the lists.
                MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }
    }
}
