/*
 * Writes the page's grid data as two XML files in the current export folder. The public export
 * method builds one root element holding several sections. Each section holds named lists of rows,
 * and the tree ends with a product-group list and a detail section. It then builds a second
 * document that holds only the detail part. All element and attribute names come from StringTable
 * by integer key, and the private builders below turn one row collection each into a list element.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;

namespace App.Export
{
    public sealed partial class CatalogPage : Page
    {
        /// <summary>
        /// Runs with no parameters. It reads only the page's row collections and the current
        /// context, and it returns no result.
        /// </summary>
        public void ExportXmlReports()
        {
            // Any exception from building or saving ends up in one message box. The first file is
            // saved before the second is built, so a failure in the second part can leave the
            // first file on disk on its own.
            try
            {
                // Both saved documents use this same key for their root element.
                XElement root = new XElement(StringTable.Get(1641614799));

                // Sections are added in the order the code runs, not in the order of the row
                // fields' numbers. This section uses Rows23 to Rows37 but is written first.
                XElement nameSection = new XElement(StringTable.Get(1641627198));
                nameSection.Add(BuildNameList(1641624551, Rows23));
                nameSection.Add(BuildNameList(1641624327, Rows24));
                nameSection.Add(BuildNameList(1641624360, Rows25));
                nameSection.Add(BuildNameList(1641624413, Rows26));
                nameSection.Add(BuildNameList(1641624148, Rows27));
                nameSection.Add(BuildNameList(1641624142, Rows28));
                nameSection.Add(BuildNameList(1641627458, Rows29));
                nameSection.Add(BuildNameList(1641627516, Rows30));
                nameSection.Add(BuildNameList(1641613668, Rows31));
                nameSection.Add(BuildNameList(1641613684, Rows32));
                nameSection.Add(BuildNameList(1641623714, Rows33));
                nameSection.Add(BuildNameList(1641627510, Rows34));
                nameSection.Add(BuildNameList(1641627494, Rows35));
                nameSection.Add(BuildNameList(1641626763, Rows36));
                nameSection.Add(BuildNameList(1641624460, Rows37));
                root.Add(nameSection);

                // This section holds a single list whose items carry many attributes per record.
                // The other sections hold lists of name-only items.
                XElement productGroupSection = new XElement(StringTable.Get(1641626809));
                productGroupSection.Add(BuildProductGroupList());
                root.Add(productGroupSection);

                // The same list key, for example 1641613641, is reused in this section and the
                // next two, so list element names repeat across sections with different rows.
                XElement firstSection = new XElement(StringTable.Get(1641614848));
                firstSection.Add(BuildNameList(1641613641, Rows01));
                firstSection.Add(BuildNameList(1641611374, Rows02));
                firstSection.Add(BuildNameList(1641611666, Rows03));
                firstSection.Add(BuildNameList(1641611388, Rows04));
                firstSection.Add(BuildNameList(1641611339, Rows05));
                root.Add(firstSection);

                XElement secondSection = new XElement(StringTable.Get(1641627138));
                secondSection.Add(BuildNameList(1641613641, Rows13));
                secondSection.Add(BuildNameList(1641613623, Rows14));
                secondSection.Add(BuildNameList(1641626786, Rows15));
                secondSection.Add(BuildNameList(1641613690, Rows16));
                secondSection.Add(BuildNameList(1641624474, Rows17));
                secondSection.Add(BuildNameList(1641624460, Rows18));
                secondSection.Add(BuildNameList(1641613668, Rows19));
                secondSection.Add(BuildNameList(1641613684, Rows20));
                root.Add(secondSection);

                XElement thirdSection = new XElement(StringTable.Get(1641626835));
                thirdSection.Add(BuildNameList(1641613641, Rows06));
                thirdSection.Add(BuildNameList(1641613623, Rows07));
                thirdSection.Add(BuildNameList(1641613606, Rows08));
                thirdSection.Add(BuildNameList(1641613668, Rows09));
                thirdSection.Add(BuildNameList(1641613684, Rows10));
                thirdSection.Add(BuildNameList(1641626820, Rows11));
                thirdSection.Add(BuildNameList(1641614996, Rows12));
                root.Add(thirdSection);

                XElement fourthSection = new XElement(StringTable.Get(1641626869));
                fourthSection.Add(BuildNameList(1641626850, Rows21));
                fourthSection.Add(BuildNameList(1641613623, Rows22));
                root.Add(fourthSection);

                // An empty element comes right before the detail section. The detail-only document
                // below repeats the same pair in the same order.
                root.Add(new XElement(StringTable.Get(1641628164)));
                root.Add(BuildDetailSection());
                // The file name is appended directly to the folder string without a separator, so
                // any path separator must come from one of the two strings.
                root.Save(ContextHolder.GetCurrent().GetExportFolder() + StringTable.Get(1641627446));

                // The detail section is built again from DetailRows for this second tree, so both
                // files reflect the rows as they are at each call.
                XElement detailRoot = new XElement(StringTable.Get(1641614799));
                detailRoot.Add(new XElement(StringTable.Get(1641628164)));
                detailRoot.Add(BuildDetailSection());
                detailRoot.Save(ContextHolder.GetCurrent().GetExportFolder() + StringTable.Get(1641626641));
            }
            catch (Exception ex)
            {
                // The stack trace goes in the message body and the exception message in the
                // caption. Nothing is rethrown, so callers never see the failure.
                MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Produces one list element named by listKey, with one item child per row holding a single
        /// name attribute. An empty collection still yields the list element, with no children.
        /// </summary>
        private static XElement BuildNameList(int listKey, IEnumerable<GridRow> rows)
        {
            XElement list = new XElement(StringTable.Get(listKey));
            foreach (GridRow row in rows)
            {
                // XAttribute rejects a null value, so a row with a null Name throws here. That
                // aborts the whole export through the catch in ExportXmlReports.
                list.Add(new XElement(StringTable.Get(1641627482),
                    new XAttribute(StringTable.Get(1641627477), row.Name)));
            }
            return list;
        }

        /// <summary>
        /// Shared helper for the wide records below, which looks up the attribute name by key. A
        /// null value throws in the XAttribute constructor.
        /// </summary>
        private static XAttribute Attr(int key, object value)
        {
            return new XAttribute(StringTable.Get(key), value);
        }

        /// <summary>
        /// Builds one item per product-group record with sixteen attributes in a fixed order: the
        /// group followed by fifteen extra fields.
        /// </summary>
        private XElement BuildProductGroupList()
        {
            XElement list = new XElement(StringTable.Get(1641626793));
            foreach (ProductGroupRecord group in ProductGroupRows)
            {
                // Uses the same item element key as the name lists. The attribute key for the
                // group, 1641624551, is also a list key in the first section.
                list.Add(new XElement(StringTable.Get(1641627482), new object[]
                {
                    Attr(1641624551, group.Produktgruppe),
                    Attr(1641623954, group.ExtraField1),
                    Attr(1641623948, group.ExtraField2),
                    Attr(1641623942, group.ExtraField3),
                    Attr(1641623984, group.ExtraField4),
                    Attr(1641623978, group.ExtraField5),
                    Attr(1641623972, group.ExtraField6),
                    Attr(1641624030, group.ExtraField7),
                    Attr(1641624008, group.ExtraField8),
                    Attr(1641624002, group.ExtraField9),
                    Attr(1641624060, group.ExtraField10),
                    Attr(1641624055, group.ExtraField11),
                    Attr(1641624034, group.ExtraField12),
                    Attr(1641623837, group.ExtraField13),
                    Attr(1641623816, group.ExtraField14),
                    Attr(1641623811, group.ExtraField15)
                }));
            }
            return list;
        }

        /// <summary>
        /// Wraps a single list in an outer section element, so the detail data sits two levels
        /// below the root.
        /// </summary>
        private XElement BuildDetailSection()
        {
            XElement section = new XElement(StringTable.Get(1641626683));
            XElement list = new XElement(StringTable.Get(1641611681));
            // One item is written for each DetailRows entry, and the rows are read again on every
            // call.
            foreach (DescriptionRow row in DetailRows)
            {
                // Each item gets forty-two attributes: the description, the values numbered 11
                // through 50, and a remark. The remark's key, 1641613668, is also used as a list
                // key in two sections.
                list.Add(new XElement(StringTable.Get(1641627482), new object[]
                {
                    Attr(1641624565, row.Bezeichnung),
                    Attr(1641626660, row.VdiValue11),
                    Attr(1641626704, row.VdiValue12),
                    Attr(1641626700, row.VdiValue13),
                    Attr(1641626744, row.VdiValue14),
                    Attr(1641626740, row.VdiValue15),
                    Attr(1641626720, row.VdiValue16),
                    Attr(1641627036, row.VdiValue17),
                    Attr(1641627016, row.VdiValue18),
                    Attr(1641627012, row.VdiValue19),
                    Attr(1641627056, row.VdiValue20),
                    Attr(1641627052, row.VdiValue21),
                    Attr(1641627096, row.VdiValue22),
                    Attr(1641627092, row.VdiValue23),
                    Attr(1641627072, row.VdiValue24),
                    Attr(1641627132, row.VdiValue25),
                    Attr(1641627112, row.VdiValue26),
                    Attr(1641627108, row.VdiValue27),
                    Attr(1641626896, row.VdiValue28),
                    Attr(1641626892, row.VdiValue29),
                    Attr(1641626936, row.VdiValue30),
                    Attr(1641626932, row.VdiValue31),
                    Attr(1641626912, row.VdiValue32),
                    Attr(1641626972, row.VdiValue33),
                    Attr(1641626952, row.VdiValue34),
                    Attr(1641626948, row.VdiValue35),
                    Attr(1641626992, row.VdiValue36),
                    Attr(1641626988, row.VdiValue37),
                    Attr(1641628312, row.VdiValue38),
                    Attr(1641628308, row.VdiValue39),
                    Attr(1641628288, row.VdiValue40),
                    Attr(1641628348, row.VdiValue41),
                    Attr(1641628328, row.VdiValue42),
                    Attr(1641628324, row.VdiValue43),
                    Attr(1641628368, row.VdiValue44),
                    Attr(1641628364, row.VdiValue45),
                    Attr(1641628408, row.VdiValue46),
                    Attr(1641628404, row.VdiValue47),
                    Attr(1641628384, row.VdiValue48),
                    Attr(1641628188, row.VdiValue49),
                    Attr(1641628168, row.VdiValue50),
                    Attr(1641613668, row.Bemerkung)
                }));
            }
            // The list is attached only after every row is added. An exception on any row
            // therefore leaves nothing attached to the section, and the export stops.
            section.Add(list);
            return section;
        }
    }
}
