/*
 * Copies shared formatting from one part of the current selection onto the rest when the apply
 * command runs. The first selected item decides the route by its exact runtime type. For block
 * elements, its Funktion label also chooses a group of target elements, and each of their
 * properties is read from the selected element whose Funktion names that property. For lines and
 * coloured elements, the first selected item is the source for all others of that type. Any
 * exception ends the run and is shown in a message box, and edits made before the throw stay in
 * place.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Xceed.Wpf.Toolkit;

namespace App.Export
{
   public sealed partial class DiagramCanvas : Canvas
   {

      #region Eigenschaften ändern
      /// <summary>
      /// Handles the apply command. Everything it needs comes from
      /// GetModelManager().GetSelectedItems(), which is called again for each check. Its result is
      /// the side effect of property assignments on the selected items. There is no return value
      /// and no undo step here.
      /// </summary>
      private void OnApplyCommandExecuted(object sender, ExecutedRoutedEventArgs e)
      {

         try
         {
            // Only a null first entry is filtered here. An empty selection makes First() throw
            // InvalidOperationException, which goes to the catch block below.
            if (GetModelManager().GetSelectedItems().First() != null)
            {
               // The comparison is by exact type, so an instance of a subclass of BlockElement
               // does not enter this branch.
               if (GetModelManager().GetSelectedItems().First().GetType() == typeof(BlockElement))
               {
                  var ur = GetModelManager().GetSelectedItems().OfType<BlockElement>();
                  // The first selected item must be the one carrying the group label ("Alle BMKn",
                  // "Alle Texte" or "BliSy"). If it carries any other Funktion, no case matches
                  // and nothing changes. String comparison is ordinal and case-sensitive.
                  switch (ur.First().Funktion)
                  {
                     case "Alle BMKn":
                        // Each selected element labelled "Alle BMKn" is a target, and the others
                        // act as value carriers, one per property. Every line below finds the
                        // first selected element with an exact Funktion string and copies that one
                        // property. If no carrier has that label, First() throws, the remaining
                        // assignments are skipped, and the ones already made stay.
                        foreach (var bm2 in ur.Where(o => o.Funktion == "Alle BMKn"))
                        {
                           bm2.BmkVorzeichenSchriftgröße = ur.Where(o => o.Funktion == "BMK Vorzeichen Schriftgröße").First().BmkVorzeichenSchriftgröße;
                           bm2.BmkVorzeichenStyle = ur.Where(o => o.Funktion == "BMK Vorzeichen Style").First().BmkVorzeichenStyle;
                           bm2.BmkVorzeichenGröße = ur.Where(o => o.Funktion == "BMK Vorzeichen Größe").First().BmkVorzeichenGröße;
                           bm2.BmkVorzeichenFarbe = ur.Where(o => o.Funktion == "BMK Vorzeichen Farbe").First().BmkVorzeichenFarbe;
                           bm2.BmkVorzeichenSchriftart = ur.Where(o => o.Funktion == "BMK Vorzeichen Schriftart").First().BmkVorzeichenSchriftart;
                           bm2.BmkVorzeichenVertikal = ur.Where(o => o.Funktion == "BMK Vorzeichen vertikale Ausrichtung").First().BmkVorzeichenVertikal;
                           bm2.BmkVorzeichenHorizontal = ur.Where(o => o.Funktion == "BMK Vorzeichen horizontale Ausrichtung").First().BmkVorzeichenHorizontal;
                           bm2.BmkVorzeichenX = ur.Where(o => o.Funktion == "BMK Vorzeichen X").First().BmkVorzeichenX;
                           bm2.BmkVorzeichenY = ur.Where(o => o.Funktion == "BMK Vorzeichen Y").First().BmkVorzeichenY;

                           bm2.TechnischeAngabeSchriftgröße = ur.Where(o => o.Funktion == "Technische Angabe Schriftgröße").First().TechnischeAngabeSchriftgröße;
                           bm2.TechnischeAngabeStyle = ur.Where(o => o.Funktion == "Technische Angabe Style").First().TechnischeAngabeStyle;
                           bm2.TechnischeAngabeGröße = ur.Where(o => o.Funktion == "Technische Angabe Größe").First().TechnischeAngabeGröße;
                           bm2.TechnischeAngabeFarbe = ur.Where(o => o.Funktion == "Technische Angabe Farbe").First().TechnischeAngabeFarbe;
                           bm2.TechnischeAngabeSchriftart = ur.Where(o => o.Funktion == "Technische Angabe Schriftart").First().TechnischeAngabeSchriftart;
                           bm2.TechnischeAngabeVertikal = ur.Where(o => o.Funktion == "Technische Angabe vertikale Ausrichtung").First().TechnischeAngabeVertikal;
                           bm2.TechnischeAngabeHorizontal = ur.Where(o => o.Funktion == "Technische Angabe horizontale Ausrichtung").First().TechnischeAngabeHorizontal;
                           bm2.TechnischeAngabeX = ur.Where(o => o.Funktion == "Technische Angabe X").First().TechnischeAngabeX;
                           bm2.TechnischeAngabeY = ur.Where(o => o.Funktion == "Technische Angabe Y").First().TechnischeAngabeY;

                           bm2.FunktionstextSchriftgröße = ur.Where(o => o.Funktion == "Funktionstext Schriftgröße").First().FunktionstextSchriftgröße;
                           bm2.FunktionstextStyle = ur.Where(o => o.Funktion == "Funktionstext Style").First().FunktionstextStyle;
                           bm2.FunktionstextGröße = ur.Where(o => o.Funktion == "Funktionstext Größe").First().FunktionstextGröße;
                           bm2.FunktionstextFarbe = ur.Where(o => o.Funktion == "Funktionstext Farbe").First().FunktionstextFarbe;
                           bm2.FunktionstextSchriftart = ur.Where(o => o.Funktion == "Funktionstext Schriftart").First().FunktionstextSchriftart;
                           bm2.FunktionstextVertikal = ur.Where(o => o.Funktion == "Funktionstext vertikale Ausrichtung").First().FunktionstextVertikal;
                           bm2.FunktionstextHorizontal = ur.Where(o => o.Funktion == "Funktionstext horizontale Ausrichtung").First().FunktionstextHorizontal;
                           bm2.FunktionstextX = ur.Where(o => o.Funktion == "Funktionstext X").First().FunktionstextX;
                           bm2.FunktionstextY = ur.Where(o => o.Funktion == "Funktionstext Y").First().FunktionstextY;

                           // The labels use "Gravieraufschrift" and "Montageortaufschrift" while
                           // the properties use Graviertext and Montageort. Matching depends only
                           // on these literal strings, so renaming a label on either side breaks
                           // the lookup.
                           bm2.GraviertextSchriftgröße = ur.Where(o => o.Funktion == "Gravieraufschrift Schriftgröße").First().GraviertextSchriftgröße;
                           bm2.GraviertextStyle = ur.Where(o => o.Funktion == "Gravieraufschrift Style").First().GraviertextStyle;
                           bm2.GraviertextGröße = ur.Where(o => o.Funktion == "Gravieraufschrift Größe").First().GraviertextGröße;
                           bm2.GraviertextFarbe = ur.Where(o => o.Funktion == "Gravieraufschrift Farbe").First().GraviertextFarbe;
                           bm2.GraviertextSchriftart = ur.Where(o => o.Funktion == "Gravieraufschrift Schriftart").First().GraviertextSchriftart;
                           bm2.GraviertextVertikal = ur.Where(o => o.Funktion == "Gravieraufschrift vertikale Ausrichtung").First().GraviertextVertikal;
                           bm2.GraviertextHorizontal = ur.Where(o => o.Funktion == "Gravieraufschrift horizontale Ausrichtung").First().GraviertextHorizontal;
                           bm2.GraviertextX = ur.Where(o => o.Funktion == "Gravieraufschrift X").First().GraviertextX;
                           bm2.GraviertextY = ur.Where(o => o.Funktion == "Gravieraufschrift Y").First().GraviertextY;

                           bm2.MontageortSchriftgröße = ur.Where(o => o.Funktion == "Montageortaufschrift Schriftgröße").First().MontageortSchriftgröße;
                           bm2.MontageortStyle = ur.Where(o => o.Funktion == "Montageortaufschrift Style").First().MontageortStyle;
                           bm2.MontageortGröße = ur.Where(o => o.Funktion == "Montageortaufschrift Größe").First().MontageortGröße;
                           bm2.MontageortFarbe = ur.Where(o => o.Funktion == "Montageortaufschrift Farbe").First().MontageortFarbe;
                           bm2.MontageortSchriftart = ur.Where(o => o.Funktion == "Montageortaufschrift Schriftart").First().MontageortSchriftart;
                           bm2.MontageortVertikal = ur.Where(o => o.Funktion == "Montageortaufschrift vertikale Ausrichtung").First().MontageortVertikal;
                           bm2.MontageortHorizontal = ur.Where(o => o.Funktion == "Montageortaufschrift horizontale Ausrichtung").First().MontageortHorizontal;
                           bm2.MontageortX = ur.Where(o => o.Funktion == "Montageortaufschrift X").First().MontageortX;
                           bm2.MontageortY = ur.Where(o => o.Funktion == "Montageortaufschrift Y").First().MontageortY;

                        }
                        break;

                     case "Alle Texte":
                        // Example: the selection holds A ("Alle Texte"), B ("Text Schriftgröße",
                        // TextSize 14) and C ("Text Schriftfarbe"). A.TextSize becomes 14 and
                        // A.TextFarbe becomes C's colour. Without a "Text Hintergrundfarbe"
                        // carrier the next line throws, so A keeps the two changes and the message
                        // box appears.
                        foreach (var text in ur.Where(o => o.Funktion == "Alle Texte"))
                        {
                           text.TextSize = ur.Where(o => o.Funktion == "Text Schriftgröße").First().TextSize;
                           text.TextFarbe = ur.Where(o => o.Funktion == "Text Schriftfarbe").First().TextFarbe;
                           text.TextFarbeHintergrund = ur.Where(o => o.Funktion == "Text Hintergrundfarbe").First().TextFarbeHintergrund;
                           text.TextFarbeRahmen = ur.Where(o => o.Funktion == "Text Rahmenfarbe").First().TextFarbeRahmen;
                           text.TextRahmen = ur.Where(o => o.Funktion == "Text Rahmenart").First().TextRahmen;
                           text.TextSchriftart = ur.Where(o => o.Funktion == "Text Schriftart").First().TextSchriftart;
                           text.TextStyle = ur.Where(o => o.Funktion == "Text Stil").First().TextStyle;
                           text.TextWeigth = ur.Where(o => o.Funktion == "Text Stärkegrad").First().TextWeigth;
                           text.TextVertical = ur.Where(o => o.Funktion == "Text vertikale Ausrichtung").First().TextVertical;
                           text.TextAlignment = ur.Where(o => o.Funktion == "Text Ausrichtung").First().TextAlignment;
                           text.TextWarp = ur.Where(o => o.Funktion == "Text Umbruch").First().TextWarp;
                        }
                        break;

                     case "BliSy":
                        // Works the same way for the five drawing-box properties. Targets labelled
                        // "BliSy" take each value from the first carrier with the matching
                        // "Zeichnungkasten …" label.
                        foreach (var bli in ur.Where(o => o.Funktion == "BliSy"))
                        {
                           bli.ZeichnungRahmenbreite = ur.Where(o => o.Funktion == "Zeichnungkasten Rahmenbreite").First().ZeichnungRahmenbreite;
                           bli.ZeichnungHintergrundfarbe = ur.Where(o => o.Funktion == "Zeichnungkasten Hintergrundfarbe").First().ZeichnungHintergrundfarbe;
                           bli.ZeichnungRahmenfarbe = ur.Where(o => o.Funktion == "Zeichnungkasten Rahmenfarbe").First().ZeichnungRahmenfarbe;
                           bli.ZeichnungRahmenart = ur.Where(o => o.Funktion == "Zeichnungkasten Rahmenart").First().ZeichnungRahmenart;
                           bli.ZeichnungOpacity = ur.Where(o => o.Funktion == "Zeichnungkasten Hintergrunddurchsichtigkeit").First().ZeichnungOpacity;
                        }
                        break;
                  }
               }

               {
                  // This block is not an else branch and runs after the BlockElement branch as
                  // well. Because each test compares the exact type of the same first item, at
                  // most one of the three branches can act in a single run.
                  if (GetModelManager().GetSelectedItems().First().GetType() == typeof(ColoredLine))
                  {
                     // The first selected line is both source and target. Assigning it to itself
                     // changes nothing, while every other selected ColoredLine takes its colour,
                     // width and type. Each line keeps its own text.
                     var ur = GetModelManager().GetSelectedItems().OfType<ColoredLine>();
                     foreach (var ur2 in ur)
                     {
                        ur2.Farbe = ur.First().Farbe;
                        ur2.Breite = ur.First().Breite;
                        ur2.ArtInt = ur.First().ArtInt;
                     }
                  }

                  if (GetModelManager().GetSelectedItems().First().GetType() == typeof(ColoredElement))
                  {
                     // The trigger test needs the exact type, but OfType also yields instances of
                     // types derived from ColoredElement. So ur.First() is the first selected item
                     // itself, and derived instances in the selection are recoloured too.
                     var ur = GetModelManager().GetSelectedItems().OfType<ColoredElement>();

                     foreach (var ur2 in ur)
                     {
                        // Only Farbe is copied. The first element receives its own value, so it
                        // stays unchanged.
                        ur2.Farbe = ur.First().Farbe;
                     }
                  }
               }
            }
         }
         catch (Exception ex)
         {
            // The stack trace is the message body and the exception message is the caption. The
            // dialog is the only report, and the method returns normally afterwards.
            Xceed.Wpf.Toolkit.MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
         }


      }
      #endregion
   }
}
