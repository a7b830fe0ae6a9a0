/*
 * Exports the module selected in ExportTree to an XML file the user picks in a save dialog. The
 * handler builds a root element with fixed attributes, a header of four fixed entries and a list
 * element. Each recognised child of the selection adds a group with a fixed number of channel
 * elements, read by position from the child's Items. Each channel gets a label from JoinPath, an
 * identifier from bmkResolver.RenderTokensFull and a nested element holding its 1-based number.
 * The child's Art picks the channel count, the type strings and the number attributes, and one Art
 * writes channels straight into the list without a group. All element and attribute names and
 * fixed values come from StringTable.sj. Any exception is shown in a message box, and the window
 * is then reactivated and the cursor reset.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Windows.Markup;
using System.Xml.Linq;
using MahApps.Metro.Controls;
using Microsoft.WindowsAPICodePack.Dialogs;

namespace App.Export
{
	public sealed partial class ExportWindow : MetroWindow, IComponentConnector
	{
		/// <summary>
		/// Click handler for the XML export. It reads the current ExportTree selection and the
		/// bmkResolver and bmkSource fields, and its result is the file written by root.Save. The
		/// dialog, the build and the save run one after the other on the calling thread.
		/// </summary>
		private void ExportToXml(object sender, RoutedEventArgs e)
		{
			// One try covers the dialog, the XML build and the save, so an exception at any step
			// ends the export and is reported by the catch below. The statements after the catch
			// still run.
			try
			{
				// The dialog's title, directories, default extension, default file name and filter
				// texts are all strings from StringTable.sj.
				CommonSaveFileDialog commonSaveFileDialog = new CommonSaveFileDialog();
				commonSaveFileDialog.Title = StringTable.sj(1641622764);
				// InitialDirectory and DefaultDirectory, two lines down, get the same path: the
				// project folder from AppEnvironment2 joined to a StringTable.sj string by plain
				// concatenation. Any path separator must therefore come from one of the two parts.
				commonSaveFileDialog.InitialDirectory = AppEnvironment2.Instance().GetProjectFolder() + StringTable.sj(1641615171);
				// The chosen file is kept out of the shell's recent-files list.
				commonSaveFileDialog.AddToMostRecentlyUsedList = false;
				commonSaveFileDialog.DefaultDirectory = AppEnvironment2.Instance().GetProjectFolder() + StringTable.sj(1641615171);
				// EnsureFileExists is false, so a new file name is accepted. EnsurePathExists
				// requires the folder to exist and EnsureValidNames rejects invalid names before
				// the dialog returns.
				commonSaveFileDialog.EnsureFileExists = false;
				commonSaveFileDialog.EnsurePathExists = true;
				commonSaveFileDialog.EnsureReadOnly = false;
				commonSaveFileDialog.EnsureValidNames = true;
				commonSaveFileDialog.ShowPlacesList = true;
				// DefaultExtension is appended when the typed name has no extension.
				commonSaveFileDialog.DefaultExtension = StringTable.sj(1641615200);
				commonSaveFileDialog.DefaultFileName = StringTable.sj(1641647834);
				// Adds a single filter. Per the CommonFileDialogFilter constructor, the first
				// string is the display name and the second is the extension list.
				commonSaveFileDialog.Filters.Add(new CommonFileDialogFilter(StringTable.sj(1641646626), StringTable.sj(1641646677)));
				// Any result other than Ok, such as a cancel, skips the build and the save and
				// goes straight to GC.Collect, and the cursor is not changed.
				if (commonSaveFileDialog.ShowDialog() == CommonFileDialogResult.Ok)
				{
					// The wait cursor is set only on this path and is cleared after the catch
					// block. It stays up through the build and the save, and also through the
					// error box if a later step throws.
					Mouse.OverrideCursor = Cursors.Wait;
					// Any existing file at the chosen path is deleted before the tree is built,
					// and root.Save writes the new file at the end.
					if (File.Exists(commonSaveFileDialog.FileName))
					{
						File.Delete(commonSaveFileDialog.FileName);
					}
					// The export works on the selected tree node only. The 'as' cast gives null
					// when nothing is selected or the selection is not a DeviceTreeItem; the
					// foreach below then throws, and the catch block reports it.
					DeviceTreeItem selectedItem = this.ExportTree.SelectedItem as DeviceTreeItem;
					// A 1-based module counter, used in each group's name attribute. See its
					// increment at the end of the loop.
					int index = 1;
					// Root element with three fixed attributes. The name and value used for its
					// first attribute reappear below as the first header entry's element name and
					// attribute value.
					XElement root = new XElement(StringTable.sj(1641647819), new object[]
					{
						new XAttribute(StringTable.sj(1641647867), StringTable.sj(1641623370)),
						new XAttribute(StringTable.sj(1641647852), StringTable.sj(1641647847)),
						new XAttribute(StringTable.sj(1641647624), StringTable.sj(1641647622))
					});
					// The header holds four entries. Each one is an element with one attribute,
					// under the same attribute name that the number elements later use for the
					// channel number.
					XElement header = new XElement(StringTable.sj(1641647670));
					XElement content = new XElement(StringTable.sj(1641647867), new XAttribute(StringTable.sj(1641647708), StringTable.sj(1641623370)));
					XElement content2 = new XElement(StringTable.sj(1641647688), new XAttribute(StringTable.sj(1641647708), StringTable.sj(1641647622)));
					XElement content3 = new XElement(StringTable.sj(1641647741), new XAttribute(StringTable.sj(1641647708), StringTable.sj(1641647622)));
					XElement content4 = new XElement(StringTable.sj(1641647713), new XAttribute(StringTable.sj(1641647708), StringTable.sj(1641648022)));
					// The entries are added in this order, so they appear in the file as content,
					// content2, content3, content4.
					header.Add(content);
					header.Add(content2);
					header.Add(content3);
					header.Add(content4);
					// The header is added before the list, so it comes before the module list in
					// the saved document.
					root.Add(header);
					// Container for all module output. Most branches add one group element per
					// child, and one branch adds bare channel elements here instead.
					XElement list = new XElement(StringTable.sj(1641648006));
					// Children are visited in order. Each child yields at most one group, so the
					// group order in the file follows the child order.
					foreach (DeviceTreeItem item in selectedItem.Items)
					{
						XElement group = new XElement(StringTable.sj(1641648044));
						// Art selects the branch. The comparisons use string ==, which is exact
						// and case-sensitive, and the first match wins. A child whose Art matches
						// none writes nothing but still advances index.
						string art = item.Art;
						if (art == StringTable.sj(1641648077))
						{
							// Group name attribute = a shared prefix string + index + a suffix
							// that differs per branch. Example: for the third child of the
							// selection, index is 3, so the name is the prefix, then "3", then
							// this branch's suffix.
							group = new XElement(StringTable.sj(1641648044), new object[]
							{
								new XAttribute(StringTable.sj(1641647320), StringTable.sj(1641628473) + index.ToString() + StringTable.sj(1641647194)),
								new XAttribute(StringTable.sj(1641647299), StringTable.sj(1641647177))
							});
							// This branch reads positions 0–7 of item.Items, so the child needs at
							// least eight entries, each a DeviceTreeItem. A null from the 'as'
							// cast makes the channel.IO access throw.
							for (int i = 0; i < 8; i++)
							{
								DeviceTreeItem channel = item.Items[i] as DeviceTreeItem;
								// A channel is written as a nested element with the same name as a
								// group. Its label comes from JoinPath over four channel fields,
								// and its identifier comes from bmkResolver.RenderTokensFull over the shared
								// prefix sources and the channel's own fields.
								XElement channelElement = new XElement(StringTable.sj(1641648044), new object[]
								{
									new XAttribute(StringTable.sj(1641647320), this.JoinPath(channel.IO, channel.AnlageBeschreibung, channel.Betriebsmittel_Funktionstext, channel.Funktion)),
									new XAttribute(StringTable.sj(1641647342), this.bmkResolver.RenderTokensFull(this.bmkSource.VorBmkItem, this.bmkSource.BmkItem, channel.Anlage, channel.Gewerk, channel.Betriebsmittel_Vorzeichen, channel.Betriebsmittel_Zähler, channel.Betriebsmittel_Funktionstext, channel.Betriebsmittel_TechnischeAngabe, channel.Betriebsmittel_Graviertext, channel.Betriebsmittel_Montageort, channel.Vorzeichen, channel.Zähler, channel.Kommunikation, channel.Art, channel.Typ, channel.Funktion, channel.FunktionKurz, channel.Signal, channel.Bemerkung, channel.Sonstiges, channel.ZF_1, channel.ZF_2).ToString()),
									new XAttribute(StringTable.sj(1641647299), StringTable.sj(1641647130))
								});
								// Number element nested in each channel. It holds a fixed
								// attribute plus the 1-based position, so i = 0 writes "1" and i =
								// 7 writes "8".
								XElement numberElement = new XElement(StringTable.sj(1641647111), new object[]
								{
									new XAttribute(StringTable.sj(1641623901), StringTable.sj(1641647152)),
									new XAttribute(StringTable.sj(1641647708), (i + 1).ToString())
								});
								// The number element goes inside the channel, and the channel goes
								// inside the group, so the group's children follow index order.
								channelElement.Add(numberElement);
								group.Add(channelElement);
							}
							// The group is appended to the list only after all of its channels are
							// in it.
							list.Add(group);
						}
						else if (art == StringTable.sj(1641648037))
						{
							group = new XElement(StringTable.sj(1641648044), new object[]
							{
								new XAttribute(StringTable.sj(1641647320), StringTable.sj(1641628473) + index.ToString() + StringTable.sj(1641647315)),
								new XAttribute(StringTable.sj(1641647299), StringTable.sj(1641647358))
							});
							// Same pattern as the first branch, but with twelve channels from
							// positions 0–11, numbered 1 to 12. The child needs at least twelve
							// entries.
							for (int i = 0; i < 12; i++)
							{
								DeviceTreeItem channel = item.Items[i] as DeviceTreeItem;
								XElement channelElement = new XElement(StringTable.sj(1641648044), new object[]
								{
									new XAttribute(StringTable.sj(1641647320), this.JoinPath(channel.IO, channel.AnlageBeschreibung, channel.Betriebsmittel_Funktionstext, channel.Funktion)),
									new XAttribute(StringTable.sj(1641647342), this.bmkResolver.RenderTokensFull(this.bmkSource.VorBmkItem, this.bmkSource.BmkItem, channel.Anlage, channel.Gewerk, channel.Betriebsmittel_Vorzeichen, channel.Betriebsmittel_Zähler, channel.Betriebsmittel_Funktionstext, channel.Betriebsmittel_TechnischeAngabe, channel.Betriebsmittel_Graviertext, channel.Betriebsmittel_Montageort, channel.Vorzeichen, channel.Zähler, channel.Kommunikation, channel.Art, channel.Typ, channel.Funktion, channel.FunktionKurz, channel.Signal, channel.Bemerkung, channel.Sonstiges, channel.ZF_1, channel.ZF_2).ToString()),
									new XAttribute(StringTable.sj(1641647299), StringTable.sj(1641647130))
								});
								XElement numberElement = new XElement(StringTable.sj(1641647111), new object[]
								{
									new XAttribute(StringTable.sj(1641623901), StringTable.sj(1641647152)),
									new XAttribute(StringTable.sj(1641647708), (i + 1).ToString())
								});
								channelElement.Add(numberElement);
								group.Add(channelElement);
							}
							list.Add(group);
						}
						else if (art == StringTable.sj(1641647898))
						{
							group = new XElement(StringTable.sj(1641648044), new object[]
							{
								new XAttribute(StringTable.sj(1641647320), StringTable.sj(1641628473) + index.ToString() + StringTable.sj(1641647489)),
								new XAttribute(StringTable.sj(1641647299), StringTable.sj(1641647549))
							});
							// Eight channels again, but with a different channel type attribute
							// from the first branch. The number elements use the same fixed
							// attribute as the first two branches.
							for (int i = 0; i < 8; i++)
							{
								DeviceTreeItem channel = item.Items[i] as DeviceTreeItem;
								XElement channelElement = new XElement(StringTable.sj(1641648044), new object[]
								{
									new XAttribute(StringTable.sj(1641647320), this.JoinPath(channel.IO, channel.AnlageBeschreibung, channel.Betriebsmittel_Funktionstext, channel.Funktion)),
									new XAttribute(StringTable.sj(1641647342), this.bmkResolver.RenderTokensFull(this.bmkSource.VorBmkItem, this.bmkSource.BmkItem, channel.Anlage, channel.Gewerk, channel.Betriebsmittel_Vorzeichen, channel.Betriebsmittel_Zähler, channel.Betriebsmittel_Funktionstext, channel.Betriebsmittel_TechnischeAngabe, channel.Betriebsmittel_Graviertext, channel.Betriebsmittel_Montageort, channel.Vorzeichen, channel.Zähler, channel.Kommunikation, channel.Art, channel.Typ, channel.Funktion, channel.FunktionKurz, channel.Signal, channel.Bemerkung, channel.Sonstiges, channel.ZF_1, channel.ZF_2).ToString()),
									new XAttribute(StringTable.sj(1641647299), StringTable.sj(1641647204))
								});
								XElement numberElement = new XElement(StringTable.sj(1641647111), new object[]
								{
									new XAttribute(StringTable.sj(1641623901), StringTable.sj(1641647152)),
									new XAttribute(StringTable.sj(1641647708), (i + 1).ToString())
								});
								channelElement.Add(numberElement);
								group.Add(channelElement);
							}
							list.Add(group);
						}
						else if (art == StringTable.sj(1641647886))
						{
							group = new XElement(StringTable.sj(1641648044), new object[]
							{
								new XAttribute(StringTable.sj(1641647320), StringTable.sj(1641628473) + index.ToString() + StringTable.sj(1641647530)),
								new XAttribute(StringTable.sj(1641647299), StringTable.sj(1641647527))
							});
							// Sixteen channels from positions 0–15, numbered 1 to 16. Both the
							// channel type and the number element's fixed attribute differ from
							// the eight- and twelve-channel branches.
							for (int i = 0; i < 16; i++)
							{
								DeviceTreeItem channel = item.Items[i] as DeviceTreeItem;
								XElement channelElement = new XElement(StringTable.sj(1641648044), new object[]
								{
									new XAttribute(StringTable.sj(1641647320), this.JoinPath(channel.IO, channel.AnlageBeschreibung, channel.Betriebsmittel_Funktionstext, channel.Funktion)),
									new XAttribute(StringTable.sj(1641647342), this.bmkResolver.RenderTokensFull(this.bmkSource.VorBmkItem, this.bmkSource.BmkItem, channel.Anlage, channel.Gewerk, channel.Betriebsmittel_Vorzeichen, channel.Betriebsmittel_Zähler, channel.Betriebsmittel_Funktionstext, channel.Betriebsmittel_TechnischeAngabe, channel.Betriebsmittel_Graviertext, channel.Betriebsmittel_Montageort, channel.Vorzeichen, channel.Zähler, channel.Kommunikation, channel.Art, channel.Typ, channel.Funktion, channel.FunktionKurz, channel.Signal, channel.Bemerkung, channel.Sonstiges, channel.ZF_1, channel.ZF_2).ToString()),
									new XAttribute(StringTable.sj(1641647299), StringTable.sj(1641647573))
								});
								XElement numberElement = new XElement(StringTable.sj(1641647111), new object[]
								{
									new XAttribute(StringTable.sj(1641623901), StringTable.sj(1641647601)),
									new XAttribute(StringTable.sj(1641647708), (i + 1).ToString())
								});
								channelElement.Add(numberElement);
								group.Add(channelElement);
							}
							list.Add(group);
						}
						else if (art == StringTable.sj(1641647923))
						{
							group = new XElement(StringTable.sj(1641648044), new object[]
							{
								new XAttribute(StringTable.sj(1641647320), StringTable.sj(1641628473) + index.ToString() + StringTable.sj(1641647386)),
								new XAttribute(StringTable.sj(1641647299), StringTable.sj(1641647371))
							});
							// Writes the same channel and number attributes as the branch above.
							// Only the group's name suffix and type attribute differ.
							for (int i = 0; i < 16; i++)
							{
								DeviceTreeItem channel = item.Items[i] as DeviceTreeItem;
								XElement channelElement = new XElement(StringTable.sj(1641648044), new object[]
								{
									new XAttribute(StringTable.sj(1641647320), this.JoinPath(channel.IO, channel.AnlageBeschreibung, channel.Betriebsmittel_Funktionstext, channel.Funktion)),
									new XAttribute(StringTable.sj(1641647342), this.bmkResolver.RenderTokensFull(this.bmkSource.VorBmkItem, this.bmkSource.BmkItem, channel.Anlage, channel.Gewerk, channel.Betriebsmittel_Vorzeichen, channel.Betriebsmittel_Zähler, channel.Betriebsmittel_Funktionstext, channel.Betriebsmittel_TechnischeAngabe, channel.Betriebsmittel_Graviertext, channel.Betriebsmittel_Montageort, channel.Vorzeichen, channel.Zähler, channel.Kommunikation, channel.Art, channel.Typ, channel.Funktion, channel.FunktionKurz, channel.Signal, channel.Bemerkung, channel.Sonstiges, channel.ZF_1, channel.ZF_2).ToString()),
									new XAttribute(StringTable.sj(1641647299), StringTable.sj(1641647573))
								});
								XElement numberElement = new XElement(StringTable.sj(1641647111), new object[]
								{
									new XAttribute(StringTable.sj(1641623901), StringTable.sj(1641647601)),
									new XAttribute(StringTable.sj(1641647708), (i + 1).ToString())
								});
								channelElement.Add(numberElement);
								group.Add(channelElement);
							}
							list.Add(group);
						}
						else if (art == StringTable.sj(1641647964))
						{
							group = new XElement(StringTable.sj(1641648044), new object[]
							{
								new XAttribute(StringTable.sj(1641647320), StringTable.sj(1641628473) + index.ToString() + StringTable.sj(1641647420)),
								new XAttribute(StringTable.sj(1641647299), StringTable.sj(1641647401))
							});
							// Sixteen channels with another channel type attribute. The number
							// elements share their fixed attribute with the two sixteen-channel
							// branches above.
							for (int i = 0; i < 16; i++)
							{
								DeviceTreeItem channel = item.Items[i] as DeviceTreeItem;
								XElement channelElement = new XElement(StringTable.sj(1641648044), new object[]
								{
									new XAttribute(StringTable.sj(1641647320), this.JoinPath(channel.IO, channel.AnlageBeschreibung, channel.Betriebsmittel_Funktionstext, channel.Funktion)),
									new XAttribute(StringTable.sj(1641647342), this.bmkResolver.RenderTokensFull(this.bmkSource.VorBmkItem, this.bmkSource.BmkItem, channel.Anlage, channel.Gewerk, channel.Betriebsmittel_Vorzeichen, channel.Betriebsmittel_Zähler, channel.Betriebsmittel_Funktionstext, channel.Betriebsmittel_TechnischeAngabe, channel.Betriebsmittel_Graviertext, channel.Betriebsmittel_Montageort, channel.Vorzeichen, channel.Zähler, channel.Kommunikation, channel.Art, channel.Typ, channel.Funktion, channel.FunktionKurz, channel.Signal, channel.Bemerkung, channel.Sonstiges, channel.ZF_1, channel.ZF_2).ToString()),
									new XAttribute(StringTable.sj(1641647299), StringTable.sj(1641647399))
								});
								XElement numberElement = new XElement(StringTable.sj(1641647111), new object[]
								{
									new XAttribute(StringTable.sj(1641623901), StringTable.sj(1641647601)),
									new XAttribute(StringTable.sj(1641647708), (i + 1).ToString())
								});
								channelElement.Add(numberElement);
								group.Add(channelElement);
							}
							list.Add(group);
						}
						else if (art == StringTable.sj(1641647937))
						{
							group = new XElement(StringTable.sj(1641648044), new object[]
							{
								new XAttribute(StringTable.sj(1641647320), StringTable.sj(1641628473) + index.ToString() + StringTable.sj(1641647431)),
								new XAttribute(StringTable.sj(1641647299), StringTable.sj(1641647464))
							});
							// Mixed module. This first run writes positions 0–7 as channels
							// numbered 1 to 8, with the channel type and number attribute of the
							// sixteen-channel branch just above.
							for (int i = 0; i < 8; i++)
							{
								DeviceTreeItem channel = item.Items[i] as DeviceTreeItem;
								XElement channelElement = new XElement(StringTable.sj(1641648044), new object[]
								{
									new XAttribute(StringTable.sj(1641647320), this.JoinPath(channel.IO, channel.AnlageBeschreibung, channel.Betriebsmittel_Funktionstext, channel.Funktion)),
									new XAttribute(StringTable.sj(1641647342), this.bmkResolver.RenderTokensFull(this.bmkSource.VorBmkItem, this.bmkSource.BmkItem, channel.Anlage, channel.Gewerk, channel.Betriebsmittel_Vorzeichen, channel.Betriebsmittel_Zähler, channel.Betriebsmittel_Funktionstext, channel.Betriebsmittel_TechnischeAngabe, channel.Betriebsmittel_Graviertext, channel.Betriebsmittel_Montageort, channel.Vorzeichen, channel.Zähler, channel.Kommunikation, channel.Art, channel.Typ, channel.Funktion, channel.FunktionKurz, channel.Signal, channel.Bemerkung, channel.Sonstiges, channel.ZF_1, channel.ZF_2).ToString()),
									new XAttribute(StringTable.sj(1641647299), StringTable.sj(1641647399))
								});
								XElement numberElement = new XElement(StringTable.sj(1641647111), new object[]
								{
									new XAttribute(StringTable.sj(1641623901), StringTable.sj(1641647601)),
									new XAttribute(StringTable.sj(1641647708), (i + 1).ToString())
								});
								channelElement.Add(numberElement);
								group.Add(channelElement);
							}
							// The second run reads positions 8–11 and writes the numbers 9 to 12
							// with another channel type attribute. The module needs at least 12
							// children.
							for (int i = 8; i < 12; i++)
							{
								DeviceTreeItem channel = item.Items[i] as DeviceTreeItem;
								XElement channelElement = new XElement(StringTable.sj(1641648044), new object[]
								{
									new XAttribute(StringTable.sj(1641647320), this.JoinPath(channel.IO, channel.AnlageBeschreibung, channel.Betriebsmittel_Funktionstext, channel.Funktion)),
									new XAttribute(StringTable.sj(1641647342), this.bmkResolver.RenderTokensFull(this.bmkSource.VorBmkItem, this.bmkSource.BmkItem, channel.Anlage, channel.Gewerk, channel.Betriebsmittel_Vorzeichen, channel.Betriebsmittel_Zähler, channel.Betriebsmittel_Funktionstext, channel.Betriebsmittel_TechnischeAngabe, channel.Betriebsmittel_Graviertext, channel.Betriebsmittel_Montageort, channel.Vorzeichen, channel.Zähler, channel.Kommunikation, channel.Art, channel.Typ, channel.Funktion, channel.FunktionKurz, channel.Signal, channel.Bemerkung, channel.Sonstiges, channel.ZF_1, channel.ZF_2).ToString()),
									new XAttribute(StringTable.sj(1641647299), StringTable.sj(1641647204))
								});
								XElement numberElement = new XElement(StringTable.sj(1641647111), new object[]
								{
									new XAttribute(StringTable.sj(1641623901), StringTable.sj(1641647152)),
									new XAttribute(StringTable.sj(1641647708), (i + 1).ToString())
								});
								channelElement.Add(numberElement);
								group.Add(channelElement);
							}
							list.Add(group);
						}
						else if (art == StringTable.sj(1641647978))
						{
							group = new XElement(StringTable.sj(1641648044), new object[]
							{
								new XAttribute(StringTable.sj(1641647320), StringTable.sj(1641628473) + index.ToString() + StringTable.sj(1641648792)),
								new XAttribute(StringTable.sj(1641647299), StringTable.sj(1641648779))
							});
							// Same layout as the branch above: eight channels with the first
							// channel type, then four from positions 8–11 with the second. Only
							// the group name suffix and type attribute differ.
							for (int i = 0; i < 8; i++)
							{
								DeviceTreeItem channel = item.Items[i] as DeviceTreeItem;
								XElement channelElement = new XElement(StringTable.sj(1641648044), new object[]
								{
									new XAttribute(StringTable.sj(1641647320), this.JoinPath(channel.IO, channel.AnlageBeschreibung, channel.Betriebsmittel_Funktionstext, channel.Funktion)),
									new XAttribute(StringTable.sj(1641647342), this.bmkResolver.RenderTokensFull(this.bmkSource.VorBmkItem, this.bmkSource.BmkItem, channel.Anlage, channel.Gewerk, channel.Betriebsmittel_Vorzeichen, channel.Betriebsmittel_Zähler, channel.Betriebsmittel_Funktionstext, channel.Betriebsmittel_TechnischeAngabe, channel.Betriebsmittel_Graviertext, channel.Betriebsmittel_Montageort, channel.Vorzeichen, channel.Zähler, channel.Kommunikation, channel.Art, channel.Typ, channel.Funktion, channel.FunktionKurz, channel.Signal, channel.Bemerkung, channel.Sonstiges, channel.ZF_1, channel.ZF_2).ToString()),
									new XAttribute(StringTable.sj(1641647299), StringTable.sj(1641647399))
								});
								XElement numberElement = new XElement(StringTable.sj(1641647111), new object[]
								{
									new XAttribute(StringTable.sj(1641623901), StringTable.sj(1641647601)),
									new XAttribute(StringTable.sj(1641647708), (i + 1).ToString())
								});
								channelElement.Add(numberElement);
								group.Add(channelElement);
							}
							// As in the branch above, the child needs at least twelve entries for
							// this run.
							for (int i = 8; i < 12; i++)
							{
								DeviceTreeItem channel = item.Items[i] as DeviceTreeItem;
								XElement channelElement = new XElement(StringTable.sj(1641648044), new object[]
								{
									new XAttribute(StringTable.sj(1641647320), this.JoinPath(channel.IO, channel.AnlageBeschreibung, channel.Betriebsmittel_Funktionstext, channel.Funktion)),
									new XAttribute(StringTable.sj(1641647342), this.bmkResolver.RenderTokensFull(this.bmkSource.VorBmkItem, this.bmkSource.BmkItem, channel.Anlage, channel.Gewerk, channel.Betriebsmittel_Vorzeichen, channel.Betriebsmittel_Zähler, channel.Betriebsmittel_Funktionstext, channel.Betriebsmittel_TechnischeAngabe, channel.Betriebsmittel_Graviertext, channel.Betriebsmittel_Montageort, channel.Vorzeichen, channel.Zähler, channel.Kommunikation, channel.Art, channel.Typ, channel.Funktion, channel.FunktionKurz, channel.Signal, channel.Bemerkung, channel.Sonstiges, channel.ZF_1, channel.ZF_2).ToString()),
									new XAttribute(StringTable.sj(1641647299), StringTable.sj(1641647204))
								});
								XElement numberElement = new XElement(StringTable.sj(1641647111), new object[]
								{
									new XAttribute(StringTable.sj(1641623901), StringTable.sj(1641647152)),
									new XAttribute(StringTable.sj(1641647708), (i + 1).ToString())
								});
								channelElement.Add(numberElement);
								group.Add(channelElement);
							}
							list.Add(group);
						}
						else if (art == StringTable.sj(1641647253))
						{
							group = new XElement(StringTable.sj(1641648044), new object[]
							{
								new XAttribute(StringTable.sj(1641647320), StringTable.sj(1641628473) + index.ToString() + StringTable.sj(1641648828)),
								new XAttribute(StringTable.sj(1641647299), StringTable.sj(1641648800))
							});
							// Also eight plus four channels. The last four use the channel type
							// attribute of the first two branches, not the one used by the two
							// mixed branches above.
							for (int i = 0; i < 8; i++)
							{
								DeviceTreeItem channel = item.Items[i] as DeviceTreeItem;
								XElement channelElement = new XElement(StringTable.sj(1641648044), new object[]
								{
									new XAttribute(StringTable.sj(1641647320), this.JoinPath(channel.IO, channel.AnlageBeschreibung, channel.Betriebsmittel_Funktionstext, channel.Funktion)),
									new XAttribute(StringTable.sj(1641647342), this.bmkResolver.RenderTokensFull(this.bmkSource.VorBmkItem, this.bmkSource.BmkItem, channel.Anlage, channel.Gewerk, channel.Betriebsmittel_Vorzeichen, channel.Betriebsmittel_Zähler, channel.Betriebsmittel_Funktionstext, channel.Betriebsmittel_TechnischeAngabe, channel.Betriebsmittel_Graviertext, channel.Betriebsmittel_Montageort, channel.Vorzeichen, channel.Zähler, channel.Kommunikation, channel.Art, channel.Typ, channel.Funktion, channel.FunktionKurz, channel.Signal, channel.Bemerkung, channel.Sonstiges, channel.ZF_1, channel.ZF_2).ToString()),
									new XAttribute(StringTable.sj(1641647299), StringTable.sj(1641647399))
								});
								XElement numberElement = new XElement(StringTable.sj(1641647111), new object[]
								{
									new XAttribute(StringTable.sj(1641623901), StringTable.sj(1641647601)),
									new XAttribute(StringTable.sj(1641647708), (i + 1).ToString())
								});
								channelElement.Add(numberElement);
								group.Add(channelElement);
							}
							for (int i = 8; i < 12; i++)
							{
								DeviceTreeItem channel = item.Items[i] as DeviceTreeItem;
								XElement channelElement = new XElement(StringTable.sj(1641648044), new object[]
								{
									new XAttribute(StringTable.sj(1641647320), this.JoinPath(channel.IO, channel.AnlageBeschreibung, channel.Betriebsmittel_Funktionstext, channel.Funktion)),
									new XAttribute(StringTable.sj(1641647342), this.bmkResolver.RenderTokensFull(this.bmkSource.VorBmkItem, this.bmkSource.BmkItem, channel.Anlage, channel.Gewerk, channel.Betriebsmittel_Vorzeichen, channel.Betriebsmittel_Zähler, channel.Betriebsmittel_Funktionstext, channel.Betriebsmittel_TechnischeAngabe, channel.Betriebsmittel_Graviertext, channel.Betriebsmittel_Montageort, channel.Vorzeichen, channel.Zähler, channel.Kommunikation, channel.Art, channel.Typ, channel.Funktion, channel.FunktionKurz, channel.Signal, channel.Bemerkung, channel.Sonstiges, channel.ZF_1, channel.ZF_2).ToString()),
									new XAttribute(StringTable.sj(1641647299), StringTable.sj(1641647130))
								});
								XElement numberElement = new XElement(StringTable.sj(1641647111), new object[]
								{
									new XAttribute(StringTable.sj(1641623901), StringTable.sj(1641647152)),
									new XAttribute(StringTable.sj(1641647708), (i + 1).ToString())
								});
								channelElement.Add(numberElement);
								group.Add(channelElement);
							}
							list.Add(group);
						}
						else if (art == StringTable.sj(1641647281))
						{
							// This branch writes no group. It reads positions 4–11 and adds each
							// channel element straight to the list, beside the groups of other
							// modules. The numbers run 5 to 12 because they follow i + 1.
							// Positions 0–3 are not read, but the child still needs at least
							// twelve entries.
							for (int i = 4; i < 12; i++)
							{
								DeviceTreeItem channel = item.Items[i] as DeviceTreeItem;
								XElement channelElement = new XElement(StringTable.sj(1641648044), new object[]
								{
									new XAttribute(StringTable.sj(1641647320), this.JoinPath(channel.IO, channel.AnlageBeschreibung, channel.Betriebsmittel_Funktionstext, channel.Funktion)),
									new XAttribute(StringTable.sj(1641647342), this.bmkResolver.RenderTokensFull(this.bmkSource.VorBmkItem, this.bmkSource.BmkItem, channel.Anlage, channel.Gewerk, channel.Betriebsmittel_Vorzeichen, channel.Betriebsmittel_Zähler, channel.Betriebsmittel_Funktionstext, channel.Betriebsmittel_TechnischeAngabe, channel.Betriebsmittel_Graviertext, channel.Betriebsmittel_Montageort, channel.Vorzeichen, channel.Zähler, channel.Kommunikation, channel.Art, channel.Typ, channel.Funktion, channel.FunktionKurz, channel.Signal, channel.Bemerkung, channel.Sonstiges, channel.ZF_1, channel.ZF_2).ToString()),
									new XAttribute(StringTable.sj(1641647299), StringTable.sj(1641647130))
								});
								// Number elements here carry one extra fixed attribute, three in
								// total; no other branch writes it.
								XElement numberElement = new XElement(StringTable.sj(1641647111), new object[]
								{
									new XAttribute(StringTable.sj(1641623901), StringTable.sj(1641647152)),
									new XAttribute(StringTable.sj(1641648850), StringTable.sj(1641648845)),
									new XAttribute(StringTable.sj(1641647708), (i + 1).ToString())
								});
								channelElement.Add(numberElement);
								// The channel is added to list rather than to a group. index still
								// advances for this child even though no group name uses it.
								list.Add(channelElement);
							}
						}
						else if (art == StringTable.sj(1641648116))
						{
							// Eight channels from positions 0–7, with the channel type attribute
							// of the third branch and the number attribute of the first.
							group = new XElement(StringTable.sj(1641648044), new object[]
							{
								new XAttribute(StringTable.sj(1641647320), StringTable.sj(1641628473) + index.ToString() + StringTable.sj(1641647224)),
								new XAttribute(StringTable.sj(1641647299), StringTable.sj(1641647222))
							});
							for (int i = 0; i < 8; i++)
							{
								DeviceTreeItem channel = item.Items[i] as DeviceTreeItem;
								XElement channelElement = new XElement(StringTable.sj(1641648044), new object[]
								{
									new XAttribute(StringTable.sj(1641647320), this.JoinPath(channel.IO, channel.AnlageBeschreibung, channel.Betriebsmittel_Funktionstext, channel.Funktion)),
									new XAttribute(StringTable.sj(1641647342), this.bmkResolver.RenderTokensFull(this.bmkSource.VorBmkItem, this.bmkSource.BmkItem, channel.Anlage, channel.Gewerk, channel.Betriebsmittel_Vorzeichen, channel.Betriebsmittel_Zähler, channel.Betriebsmittel_Funktionstext, channel.Betriebsmittel_TechnischeAngabe, channel.Betriebsmittel_Graviertext, channel.Betriebsmittel_Montageort, channel.Vorzeichen, channel.Zähler, channel.Kommunikation, channel.Art, channel.Typ, channel.Funktion, channel.FunktionKurz, channel.Signal, channel.Bemerkung, channel.Sonstiges, channel.ZF_1, channel.ZF_2).ToString()),
									new XAttribute(StringTable.sj(1641647299), StringTable.sj(1641647204))
								});
								XElement numberElement = new XElement(StringTable.sj(1641647111), new object[]
								{
									new XAttribute(StringTable.sj(1641623901), StringTable.sj(1641647152)),
									new XAttribute(StringTable.sj(1641647708), (i + 1).ToString())
								});
								channelElement.Add(numberElement);
								group.Add(channelElement);
							}
							list.Add(group);
						}
						// index rises once per child, whether or not a branch matched. Group
						// numbers therefore follow position among the children, not the count of
						// groups written. Example: for children A, B, C where only B's Art is
						// unrecognised, the groups are numbered 1 and 3.
						index++;
					}
					// The list is attached to the root only after every child is processed. If an
					// exception occurs partway through, Save is never reached and no file is
					// written.
					root.Add(list);
					// XElement.Save with a file name writes the whole document in one call.
					root.Save(commonSaveFileDialog.FileName);
				}
				// This sits inside the try after the if, so it runs after a save and after a
				// cancelled dialog, but not after an exception.
				GC.Collect();
			}
			catch (Exception ex)
			{
				// Any exception from the dialog, the build or the save lands here. The box shows
				// the stack trace as its text and the message as its caption, with an OK button
				// only.
				Xceed.Wpf.Toolkit.MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
			}
			// Brings this window back to the front after the dialog or the error box. It follows
			// the try/catch, so it runs on every path.
			base.Activate();
			// Clears the wait cursor on every path, including the error path, where it stayed set
			// while the error box was open.
			Mouse.OverrideCursor = null;
		}
	}
}
