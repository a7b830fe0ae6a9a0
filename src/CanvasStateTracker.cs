/*
 * Keeps a bounded history of recorded canvas values grouped by key text, and writes the most
 * recent group back onto a DiagramCanvas. RecordValue appends a ProcessValue tagged with a key.
 * The first time a key is seen, it also adds a TimedText snapshot holding that key and the current
 * time. Once more than five snapshots exist, the oldest snapshot and every entry carrying its key
 * are dropped. ApplyValues takes the newest snapshot's key, applies each matching entry to the
 * canvas element with the entry's ID in insertion order, then removes those entries and the
 * snapshot, so repeated calls consume groups newest first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using App.Export;

internal sealed partial class CanvasStateTracker : System.ComponentModel.INotifyPropertyChanged
{
    /// <summary>
    /// Target of ApplyValues: its Children are searched by element ID and LoadDiagram is called on
    /// it. It is set once in the constructor and never replaced.
    /// </summary>
    private DiagramCanvas canvas;

    /// <summary>
    /// Set to true by every RecordValue call and cleared only by Reset. ApplyValues leaves it
    /// unchanged.
    /// </summary>
    public bool IsModified;

    /// <summary>
    /// Recorded values in insertion order. Each carries a snapshot key that links it to one
    /// TimedText in snapshots, and many entries may share one key.
    /// </summary>
    private List<ProcessValue> entries = new List<ProcessValue>();

    /// <summary>
    /// One TimedText per distinct key, holding the key text and the time that key was first
    /// recorded. Sorting by that timestamp decides which group RecordValue evicts (oldest) and
    /// which group ApplyValues applies (newest).
    /// </summary>
    private List<TimedText> snapshots = new List<TimedText>();

    public CanvasStateTracker(DiagramCanvas canvas)
    {
        this.canvas = canvas;
        // Subscribes the class's own handler, so every raised change is echoed to the console and
        // the event has at least one handler from construction on.
        PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnPropertyChanged);
    }

    public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;


    protected void RaisePropertyChanged(string propertyName)
    {
        // Copying the event to a local first means a handler removed between the null test and the
        // call cannot turn the call into a null invocation.
        System.ComponentModel.PropertyChangedEventHandler propertyChangedEventHandler = PropertyChanged;
        if (propertyChangedEventHandler != null)
        {
            propertyChangedEventHandler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }

    
    private void OnPropertyChanged(object s, System.ComponentModel.PropertyChangedEventArgs e)
    {
        // Writes only the property name to standard output; the sender is not used.
        Console.WriteLine(e.PropertyName);
    }

    /// <summary>
    /// Stores one value under a group key. type becomes Typ and picks the element kind in
    /// ApplyValues; id is matched against element IDs; element becomes the value name that picks
    /// the property; value is kept as text and converted only when applied.
    /// </summary>
    public void RecordValue(string type, Guid id, string element, System.Type unit, string function, string value, string key)
    {
        // The key is held in a capture object so that its HasKey method can serve as the predicate
        // for Any below.
        KeyCapture keyCapture = new KeyCapture
                 {
                     Key = key
                 };

        // Any exception below is swallowed, and steps already done stay done; for example, the
        // entry may already be added when a later step fails.
        try
        {
            RemovalCapture removal = new RemovalCapture();

            // Set before anything that can throw, so even a call that fails part way marks the
            // tracker as modified.
            IsModified = true;
            ProcessValue entry = new ProcessValue
                    {
                        Typ = type
                    };
            entry.SetElementId(id);
            entry.SetValueName(element);
            entry.Einheit = unit;
            entry.Funktion = function;
            entry.SetValue(value);
            entry.SetSnapshotKey(keyCapture.Key);
            entries.Add(entry);
            // A snapshot is created only for the first entry with a given key. Later entries with
            // that key join the existing group and keep its original timestamp, so a group's age
            // is the time of its first record.
            if (!snapshots.Any(new Func<TimedText, bool>(keyCapture.HasKey)))
            {
                TimedText snapshot = new TimedText();
                snapshot.SetText(keyCapture.Key);
                snapshot.SetTimestamp(DateTime.Now);
                snapshots.Add(snapshot);
            }

            removal.RemovedKey = string.Empty;
            // Eviction fires only when a new key pushes the count past five. Example: keys A to E
            // are recorded once each, then A again (count stays 5, nothing removed), then F. The
            // count reaches 6, A is oldest, so every entry keyed A, including the second one, is
            // removed along with snapshot A, leaving B to F.
            if (snapshots.Count() > 5)
            {
                // Ascending sort by timestamp, so the first element is the oldest. The key
                // selector delegate is created on first use and cached in a static field. Because
                // OrderBy is stable, snapshots with equal timestamps keep their list order, and
                // the earlier-added one is evicted.
                removal.RemovedKey = snapshots.OrderBy<TimedText, DateTime>(SortCache.OldestTimestamp ?? (SortCache.OldestTimestamp = SortCache.Instance.GetTimestamp)).FirstOrDefault().GetText();

                // Removes the whole evicted group from entries, including values recorded after
                // the group's snapshot was created.
                entries.RemoveAll(new Predicate<ProcessValue>(removal.HasRemovedKey));
                // LOG im Programm löschen
                TimedText item = snapshots.Single(new Func<TimedText, bool>(removal.HasRemovedKey));

                // The Single lookup above expects exactly one snapshot with the evicted text.
                // RecordValue never adds a second snapshot for an existing key, so the lookup
                // finds one.
                snapshots.Remove(item);
            }
        }
        catch (Exception)
        {
            // Alles in Ordnung, tue nichts!
        }
    }

    /// <summary>
    /// Replaces both lists with new empty ones rather than clearing them, and clears the modified
    /// flag. The canvas is not touched, and GC.Collect forces a full garbage collection.
    /// </summary>
    public void Reset()
    {
        entries = new List<ProcessValue>();
        snapshots = new List<TimedText>();
        IsModified = false;
        GC.Collect();
    }


    /// <summary>
    /// Pops the newest group: every entry whose key equals the newest snapshot's text is written to
    /// the canvas, then removed, and finally that snapshot is removed. Calling it again applies the
    /// next-older group, so HasSnapshots can gate repeated calls.
    /// </summary>
    public void ApplyValues()
    {
        // The context carries the current key and the lazily created filter delegates, and reaches
        // the private lists through Owner.
        ApplyContext context = new ApplyContext()
        {
            Owner = this
        };
        
        // With no snapshots, FirstOrDefault returns null and GetText throws; the exception is
        // caught and only UpdateLayout runs. A failure part way through the loop leaves the
        // remaining entries and the snapshot in place, so the next call picks the same key and
        // continues with what is left.
        try
        {
            /// letzen LOG
            context.ValueType = context.Owner.snapshots.OrderByDescending<TimedText, DateTime>(SortCache.NewestTimestamp ?? (SortCache.NewestTimestamp = SortCache.Instance.GetTimestamp)).FirstOrDefault().GetText();

            // Each pass handles the first entry with the current key and removes it at the end, so
            // the loop runs once per entry in that group, in insertion order. Example: group F
            // holds a block X position followed by a block Z index; pass one sets X and removes
            // it, pass two sets Z and removes it, and Any then returns false.
            while (context.Owner.entries.Any(context.RecordFilter91 ?? (context.RecordFilter91 = context.IsCurrent)))
            {
                // Typ is compared against fixed resource strings. An entry whose Typ matches none
                // of them is still removed at the end of the pass.
                string type = context.Owner.entries.FirstOrDefault(context.RecordFilter01 ?? (context.RecordFilter01 = context.IsCurrent)).Typ;
                // For this type, only the value name tested next causes an action; the stored
                // value is passed to the canvas to load a diagram.
                if (type == Resources.sj(1641613108))
                {
                    if (context.Owner.entries.FirstOrDefault(context.RecordFilter02 ?? (context.RecordFilter02 = context.IsCurrent)).GetValueName() == Resources.sj(1641625336))
                    {
                        context.Owner.canvas.LoadDiagram(context.Owner.entries.FirstOrDefault(context.RecordFilter03 ?? (context.RecordFilter03 = context.IsCurrent)).GetValue());
                    }
                }
                else if (type == Resources.sj(1641612463))
                {
                    // Block branch: the value name selects which property receives the converted
                    // value, and the target is the first BlockElement whose ID equals the entry's
                    // element ID.
                    string element = context.Owner.entries.FirstOrDefault(context.RecordFilter04 ?? (context.RecordFilter04 = context.IsCurrent)).GetValueName();
                    // If no block has that ID, FirstOrDefault yields null, and setting Height
                    // throws. That ends the whole apply through the outer catch.
                    if (element == Resources.sj(1641612410))
                    {
                        //// OUTER HEIGHT
                        context.Owner.canvas.Children.OfType<BlockElement>()
                                                   .FirstOrDefault(context.ShapeFilter06 ?? (context.ShapeFilter06 = context.IsCurrent))
                                      .Height = Convert.ToDouble(context.Owner.entries.FirstOrDefault(context.RecordFilter07 ?? (context.RecordFilter07 = context.IsCurrent)).GetValue());
                    }
                    else if (element == Resources.sj(1641612388))
                    {
                        //// OUTER WIDTH
                        context.Owner.canvas.Children.OfType<BlockElement>()
                                                   .FirstOrDefault(context.ShapeFilter09 ?? (context.ShapeFilter09 = context.IsCurrent))
                                      .Width = Convert.ToDouble(context.Owner.entries.FirstOrDefault(context.RecordFilter10 ?? (context.RecordFilter10 = context.IsCurrent)).GetValue());
                    }
                    else if (element == Resources.sj(1641612498))
                    {
                        /// X POSITION
                        Canvas.SetLeft(context.Owner.canvas.Children.OfType<BlockElement>().FirstOrDefault(context.ShapeFilter12 ?? (context.ShapeFilter12 = context.IsCurrent)), Convert.ToDouble(context.Owner.entries.FirstOrDefault(context.RecordFilter13 ?? (context.RecordFilter13 = context.IsCurrent)).GetValue()));
                        // Canvas.Left is set first. Position then gets the same X, while Y is read
                        // back from the element's current Position, so the layout offset and the
                        // element's own Position agree.
                        context.Owner.canvas.Children.OfType<BlockElement>()
                                                     .FirstOrDefault(context.ShapeFilter15 ?? (context.ShapeFilter15 = context.IsCurrent))
                                        .Position = new Point(Convert.ToDouble(context.Owner.entries.FirstOrDefault(context.RecordFilter16 ?? (context.RecordFilter16 = context.IsCurrent)).GetValue()),
                                                              context.Owner.canvas.Children.OfType<BlockElement>().FirstOrDefault(context.ShapeFilter18 ?? (context.ShapeFilter18 = context.IsCurrent)).Position.Y);
                    }
                    else if (element == Resources.sj(1641612541))
                    {
                        //// Y POSITION
                        Canvas.SetTop(context.Owner.canvas.Children.OfType<BlockElement>().FirstOrDefault(context.ShapeFilter20 ?? (context.ShapeFilter20 = context.IsCurrent)), Convert.ToDouble(context.Owner.entries.FirstOrDefault(context.RecordFilter21 ?? (context.RecordFilter21 = context.IsCurrent)).GetValue()));
                        // Y counterpart of the X branch: Canvas.Top is set, and Position takes the
                        // new top with the element's existing X.
                        BlockElement block = context.Owner.canvas.Children.OfType<BlockElement>()
                                                     .FirstOrDefault(context.ShapeFilter23 ?? (context.ShapeFilter23 = context.IsCurrent));
                        double top = Convert.ToDouble(context.Owner.entries.FirstOrDefault(context.RecordFilter24 ?? (context.RecordFilter24 = context.IsCurrent)).GetValue());
                        block.Position = new Point(context.Owner.canvas.Children.OfType<BlockElement>().FirstOrDefault(context.ShapeFilter26 ?? (context.ShapeFilter26 = context.IsCurrent)).Position.X,
                                                   top);
                    }
                    else if (element == Resources.sj(1641623224))
                    {
                        /// Z INDEX
                        Panel.SetZIndex(context.Owner.canvas.Children.OfType<BlockElement>().FirstOrDefault(context.ShapeFilter28 ?? (context.ShapeFilter28 = context.IsCurrent)), Convert.ToInt32(context.Owner.entries.FirstOrDefault(context.RecordFilter29 ?? (context.RecordFilter29 = context.IsCurrent)).GetValue()));
                    }
                }
                else if (type == Resources.sj(1641612301))
                {
                    // Label branch: the same X, Y and Z handling as for blocks, but there are no
                    // size properties.
                    string element = context.Owner.entries.FirstOrDefault(context.RecordFilter30 ?? (context.RecordFilter30 = context.IsCurrent)).GetValueName();
                    if (element == Resources.sj(1641612498))
                    {
                        /// X POSITION 
                        Canvas.SetLeft(context.Owner.canvas.Children.OfType<LabelElement>().FirstOrDefault(context.LabelFilter32 ?? (context.LabelFilter32 = context.IsCurrent)), Convert.ToDouble(context.Owner.entries.FirstOrDefault(context.RecordFilter33 ?? (context.RecordFilter33 = context.IsCurrent)).GetValue()));
                        // Position is kept in step with Canvas.Left, keeping the label's existing
                        // Y.
                        context.Owner.canvas.Children.OfType<LabelElement>()
                                                     .FirstOrDefault(context.LabelFilter35 ?? (context.LabelFilter35 = context.IsCurrent))
                                        .Position = new Point(Convert.ToDouble(context.Owner.entries.FirstOrDefault(context.RecordFilter36 ?? (context.RecordFilter36 = context.IsCurrent)).GetValue()),
                                                            context.Owner.canvas.Children.OfType<LabelElement>().FirstOrDefault(context.LabelFilter38 ?? (context.LabelFilter38 = context.IsCurrent)).Position.Y);
                    }
                    else if (element == Resources.sj(1641612541))
                    {
                        /// Y POSITION
                        Canvas.SetTop(context.Owner.canvas.Children.OfType<LabelElement>().FirstOrDefault(context.LabelFilter40 ?? (context.LabelFilter40 = context.IsCurrent)), Convert.ToDouble(context.Owner.entries.FirstOrDefault(context.RecordFilter41 ?? (context.RecordFilter41 = context.IsCurrent)).GetValue()));
                        // Position is kept in step with Canvas.Top, keeping the label's existing
                        // X.
                        LabelElement label = context.Owner.canvas.Children.OfType<LabelElement>()
                                                     .FirstOrDefault(context.LabelFilter43 ?? (context.LabelFilter43 = context.IsCurrent));
                        double top = Convert.ToDouble(context.Owner.entries.FirstOrDefault(context.RecordFilter44 ?? (context.RecordFilter44 = context.IsCurrent)).GetValue());
                        label.Position = new Point(context.Owner.canvas.Children.OfType<LabelElement>().FirstOrDefault(context.LabelFilter46 ?? (context.LabelFilter46 = context.IsCurrent)).Position.X,
                                                   top);
                    }
                    else if (element == Resources.sj(1641623224))
                    {
                        /// Z INDEX
                        Panel.SetZIndex(context.Owner.canvas.Children.OfType<LabelElement>().FirstOrDefault(context.LabelFilter48 ?? (context.LabelFilter48 = context.IsCurrent)), Convert.ToInt32(context.Owner.entries.FirstOrDefault(context.RecordFilter49 ?? (context.RecordFilter49 = context.IsCurrent)).GetValue()));
                    }
                }
                else if (type == Resources.sj(1641612525))
                {
                    // This branch handles CanvasChild elements by ID, with the same X, Y and Z
                    // handling.
                    string element = context.Owner.entries.FirstOrDefault(context.RecordFilter50 ?? (context.RecordFilter50 = context.IsCurrent)).GetValueName();
                    if (element == Resources.sj(1641612498))
                    {
                        /// X POSITION 
                        Canvas.SetLeft(context.Owner.canvas.Children.OfType<CanvasChild>().FirstOrDefault(context.ConnectorFilter52 ?? (context.ConnectorFilter52 = context.IsCurrent)), Convert.ToDouble(context.Owner.entries.FirstOrDefault(context.RecordFilter53 ?? (context.RecordFilter53 = context.IsCurrent)).GetValue()));
                        // Position is kept in step with Canvas.Left, keeping the child's existing
                        // Y.
                        context.Owner.canvas.Children.OfType<CanvasChild>()
                                                     .FirstOrDefault(context.ConnectorFilter55 ?? (context.ConnectorFilter55 = context.IsCurrent))
                                        .Position = new Point(Convert.ToDouble(context.Owner.entries.FirstOrDefault(context.RecordFilter56 ?? (context.RecordFilter56 = context.IsCurrent)).GetValue()),
                                                            context.Owner.canvas.Children.OfType<CanvasChild>().FirstOrDefault(context.ConnectorFilter58 ?? (context.ConnectorFilter58 = context.IsCurrent)).Position.Y);
                    }
                    else if (element == Resources.sj(1641612541))
                    {
                        /// Y POSITION
                        Canvas.SetTop(context.Owner.canvas.Children.OfType<CanvasChild>().FirstOrDefault(context.ConnectorFilter60 ?? (context.ConnectorFilter60 = context.IsCurrent)), Convert.ToDouble(context.Owner.entries.FirstOrDefault(context.RecordFilter61 ?? (context.RecordFilter61 = context.IsCurrent)).GetValue()));
                        // Position is kept in step with Canvas.Top, keeping the child's existing
                        // X.
                        CanvasChild child = context.Owner.canvas.Children.OfType<CanvasChild>()
                                                     .FirstOrDefault(context.ConnectorFilter63 ?? (context.ConnectorFilter63 = context.IsCurrent));
                        double top = Convert.ToDouble(context.Owner.entries.FirstOrDefault(context.RecordFilter64 ?? (context.RecordFilter64 = context.IsCurrent)).GetValue());
                        child.Position = new Point(context.Owner.canvas.Children.OfType<CanvasChild>().FirstOrDefault(context.ConnectorFilter66 ?? (context.ConnectorFilter66 = context.IsCurrent)).Position.X,
                                                   top);
                    }
                    else if (element == Resources.sj(1641623224))
                    {
                        /// Z INDEX
                        Panel.SetZIndex(context.Owner.canvas.Children.OfType<CanvasChild>().FirstOrDefault(context.ConnectorFilter68 ?? (context.ConnectorFilter68 = context.IsCurrent)), Convert.ToInt32(context.Owner.entries.FirstOrDefault(context.RecordFilter69 ?? (context.RecordFilter69 = context.IsCurrent)).GetValue()));
                    }
                }
                else if (type == Resources.sj(1641612316))
                {
                    // ColoredElement branch: only the attached Canvas.Left, Canvas.Top and ZIndex
                    // values are set here. Unlike the other element branches, no Position property
                    // is updated.
                    string element = context.Owner.entries.FirstOrDefault(context.RecordFilter70 ?? (context.RecordFilter70 = context.IsCurrent)).GetValueName();
                    if (element == Resources.sj(1641612498))
                    {
                        /// X POSITION 
                        Canvas.SetLeft(context.Owner.canvas.Children.OfType<ColoredElement>()
                                                        .FirstOrDefault(context.NodeFilter72 ?? (context.NodeFilter72 = context.IsCurrent)),
                                       Convert.ToDouble(context.Owner.entries.FirstOrDefault(context.RecordFilter73 ?? (context.RecordFilter73 = context.IsCurrent)).GetValue()));
                    }
                    else if (element == Resources.sj(1641612541))
                    {
                        /// Y POSITION
                        Canvas.SetTop(context.Owner.canvas.Children.OfType<ColoredElement>().FirstOrDefault(context.NodeFilter75 ?? (context.NodeFilter75 = context.IsCurrent)),
                                       Convert.ToDouble(context.Owner.entries.FirstOrDefault(context.RecordFilter76 ?? (context.RecordFilter76 = context.IsCurrent)).GetValue()));
                    }
                    else if (element == Resources.sj(1641623224))
                    {
                        /// Z INDEX
                        Panel.SetZIndex(context.Owner.canvas.Children.OfType<ColoredElement>().FirstOrDefault(context.NodeFilter78 ?? (context.NodeFilter78 = context.IsCurrent)), Convert.ToInt32(context.Owner.entries.FirstOrDefault(context.RecordFilter79 ?? (context.RecordFilter79 = context.IsCurrent)).GetValue()));
                    }
                }
                else if (type == Resources.sj(1641612348))
                {
                    // A second Typ value targets ColoredElement in the same way, with the same
                    // three properties.
                    string element = context.Owner.entries.FirstOrDefault(context.RecordFilter80 ?? (context.RecordFilter80 = context.IsCurrent)).GetValueName();
                    if (element == Resources.sj(1641612498))
                    {
                        /// X POSITION 
                        Canvas.SetLeft(context.Owner.canvas.Children.OfType<ColoredElement>()
                                                        .FirstOrDefault(context.NodeFilter82 ?? (context.NodeFilter82 = context.IsCurrent)),
                                       Convert.ToDouble(context.Owner.entries.FirstOrDefault(context.RecordFilter83 ?? (context.RecordFilter83 = context.IsCurrent)).GetValue()));
                    }
                    else if (element == Resources.sj(1641612541))
                    {
                        /// Y POSITION
                        Canvas.SetTop(context.Owner.canvas.Children.OfType<ColoredElement>()
                                                        .FirstOrDefault(context.NodeFilter85 ?? (context.NodeFilter85 = context.IsCurrent)),
                                       Convert.ToDouble(context.Owner.entries.FirstOrDefault(context.RecordFilter86 ?? (context.RecordFilter86 = context.IsCurrent)).GetValue()));
                    }
                    else if (element == Resources.sj(1641623224))
                    {
                        /// Z INDEX
                        Panel.SetZIndex(context.Owner.canvas.Children.OfType<ColoredElement>().FirstOrDefault(context.NodeFilter88 ?? (context.NodeFilter88 = context.IsCurrent)), Convert.ToInt32(context.Owner.entries.FirstOrDefault(context.RecordFilter89 ?? (context.RecordFilter89 = context.IsCurrent)).GetValue()));
                    }
                }
                // Removing the handled entry is what moves the loop forward. Without it, Any would
                // stay true and the loop would repeat the same entry forever.
                context.Owner.entries.Remove(context.Owner.entries.FirstOrDefault(context.RecordFilter90 ?? (context.RecordFilter90 = context.IsCurrent)));
            }


            // REMOVE LAST LOG 
            TimedText item2 = context.Owner.snapshots.Single(new Func<TimedText, bool>(context.IsCurrent));
            // Runs only after every entry of the group has been applied. Single expects exactly
            // one snapshot with the current text, which RecordValue guarantees by never
            // duplicating a key.
            snapshots.Remove(item2);
        }
        catch (Exception)
        {
            // tue nichts
        }

        // Runs whether or not the apply failed, so changes made before an exception are still laid
        // out.
        canvas.UpdateLayout();
    }
    
    /// <summary>
    /// Returns true when at least one group remains for ApplyValues to consume.
    /// </summary>
    public bool HasSnapshots()
    {
        if (snapshots.Count() > 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    
    [Serializable]
    private sealed partial class SortCache
    {
        /// <summary>
        /// Shared instance whose GetTimestamp method backs both cached key selectors.
        /// </summary>
        public static readonly SortCache Instance = new SortCache();

        /// <summary>
        /// Sort key for finding the oldest snapshot. It is created on first use in RecordValue and
        /// then reused.
        /// </summary>
        public static Func<TimedText, DateTime> OldestTimestamp;

        /// <summary>
        /// Sort key for finding the newest snapshot. It is created on first use in ApplyValues and
        /// points at the same method; only the sort direction differs.
        /// </summary>
        public static Func<TimedText, DateTime> NewestTimestamp;

        public SortCache()
        {
        }

        /// <summary>
        /// Reads the time at which the snapshot's key was first recorded.
        /// </summary>
        public DateTime GetTimestamp(TimedText snapshot)
        {
            return snapshot.GetTimestamp();
        }
    }

    private sealed partial class KeyCapture
    {
        /// <summary>
        /// Key of the value being recorded, compared against each snapshot's text.
        /// </summary>
        public string Key;

        public KeyCapture()
        {
        }

        /// <summary>
        /// True when this snapshot already stands for the key, which stops a second snapshot being
        /// created.
        /// </summary>
        public bool HasKey(TimedText snapshot)
        {
            return snapshot.GetText() == Key;
        }
    }

    private sealed partial class RemovalCapture
    {
        /// <summary>
        /// Text of the evicted snapshot. It is filled from the oldest snapshot only when eviction
        /// runs.
        /// </summary>
        public string RemovedKey;

        public RemovalCapture()
        {
        }

        /// <summary>
        /// Selects entries belonging to the evicted group, so RemoveAll drops the whole group.
        /// </summary>
        public bool HasRemovedKey(ProcessValue entry)
        {
            return entry.GetSnapshotKey() == RemovedKey;
        }

        /// <summary>
        /// Selects the evicted snapshot itself, using the same key text as the entry overload.
        /// </summary>
        public bool HasRemovedKey(TimedText snapshot)
        {
            return snapshot.GetText() == RemovedKey;
        }
    }

    private sealed partial class ApplyContext
    {
        /// <summary>
        /// Gives the filter methods access to the tracker's private entries list.
        /// </summary>
        public CanvasStateTracker Owner;
        /// <summary>
        /// Holds the newest snapshot's text; every IsCurrent overload compares against it.
        /// </summary>
        public string ValueType;
        /// <summary>
        /// Each delegate field is assigned on first use at one call site in ApplyValues and reused
        /// on later loop passes. Each one resolves to the IsCurrent overload for its element type.
        /// </summary>
        public Func<ProcessValue, bool> RecordFilter01;
        public Func<ProcessValue, bool> RecordFilter02;
        public Func<ProcessValue, bool> RecordFilter03;
        public Func<ProcessValue, bool> RecordFilter04;
        public Func<ProcessValue, bool> RecordFilter05;
        public Func<BlockElement, bool> ShapeFilter06;
        public Func<ProcessValue, bool> RecordFilter07;
        public Func<ProcessValue, bool> RecordFilter08;
        public Func<BlockElement, bool> ShapeFilter09;
        public Func<ProcessValue, bool> RecordFilter10;
        public Func<ProcessValue, bool> RecordFilter11;
        public Func<BlockElement, bool> ShapeFilter12;
        public Func<ProcessValue, bool> RecordFilter13;
        public Func<ProcessValue, bool> RecordFilter14;
        public Func<BlockElement, bool> ShapeFilter15;
        public Func<ProcessValue, bool> RecordFilter16;
        public Func<ProcessValue, bool> RecordFilter17;
        public Func<BlockElement, bool> ShapeFilter18;
        public Func<ProcessValue, bool> RecordFilter19;
        public Func<BlockElement, bool> ShapeFilter20;
        public Func<ProcessValue, bool> RecordFilter21;
        public Func<ProcessValue, bool> RecordFilter22;
        public Func<BlockElement, bool> ShapeFilter23;
        public Func<ProcessValue, bool> RecordFilter24;
        public Func<ProcessValue, bool> RecordFilter25;
        public Func<BlockElement, bool> ShapeFilter26;
        public Func<ProcessValue, bool> RecordFilter27;
        public Func<BlockElement, bool> ShapeFilter28;
        public Func<ProcessValue, bool> RecordFilter29;
        public Func<ProcessValue, bool> RecordFilter30;
        public Func<ProcessValue, bool> RecordFilter31;
        public Func<LabelElement, bool> LabelFilter32;
        public Func<ProcessValue, bool> RecordFilter33;
        public Func<ProcessValue, bool> RecordFilter34;
        public Func<LabelElement, bool> LabelFilter35;
        public Func<ProcessValue, bool> RecordFilter36;
        public Func<ProcessValue, bool> RecordFilter37;
        public Func<LabelElement, bool> LabelFilter38;
        public Func<ProcessValue, bool> RecordFilter39;
        public Func<LabelElement, bool> LabelFilter40;
        public Func<ProcessValue, bool> RecordFilter41;
        public Func<ProcessValue, bool> RecordFilter42;
        public Func<LabelElement, bool> LabelFilter43;
        public Func<ProcessValue, bool> RecordFilter44;
        public Func<ProcessValue, bool> RecordFilter45;
        public Func<LabelElement, bool> LabelFilter46;
        public Func<ProcessValue, bool> RecordFilter47;
        public Func<LabelElement, bool> LabelFilter48;
        public Func<ProcessValue, bool> RecordFilter49;
        public Func<ProcessValue, bool> RecordFilter50;
        public Func<ProcessValue, bool> RecordFilter51;
        public Func<CanvasChild, bool> ConnectorFilter52;
        public Func<ProcessValue, bool> RecordFilter53;
        public Func<ProcessValue, bool> RecordFilter54;
        public Func<CanvasChild, bool> ConnectorFilter55;
        public Func<ProcessValue, bool> RecordFilter56;
        public Func<ProcessValue, bool> RecordFilter57;
        public Func<CanvasChild, bool> ConnectorFilter58;
        public Func<ProcessValue, bool> RecordFilter59;
        public Func<CanvasChild, bool> ConnectorFilter60;
        public Func<ProcessValue, bool> RecordFilter61;
        public Func<ProcessValue, bool> RecordFilter62;
        public Func<CanvasChild, bool> ConnectorFilter63;
        public Func<ProcessValue, bool> RecordFilter64;
        public Func<ProcessValue, bool> RecordFilter65;
        public Func<CanvasChild, bool> ConnectorFilter66;
        public Func<ProcessValue, bool> RecordFilter67;
        public Func<CanvasChild, bool> ConnectorFilter68;
        public Func<ProcessValue, bool> RecordFilter69;
        public Func<ProcessValue, bool> RecordFilter70;
        public Func<ProcessValue, bool> RecordFilter71;
        public Func<ColoredElement, bool> NodeFilter72;
        public Func<ProcessValue, bool> RecordFilter73;
        public Func<ProcessValue, bool> RecordFilter74;
        public Func<ColoredElement, bool> NodeFilter75;
        public Func<ProcessValue, bool> RecordFilter76;
        public Func<ProcessValue, bool> RecordFilter77;
        public Func<ColoredElement, bool> NodeFilter78;
        public Func<ProcessValue, bool> RecordFilter79;
        public Func<ProcessValue, bool> RecordFilter80;
        public Func<ProcessValue, bool> RecordFilter81;
        public Func<ColoredElement, bool> NodeFilter82;
        public Func<ProcessValue, bool> RecordFilter83;
        public Func<ProcessValue, bool> RecordFilter84;
        public Func<ColoredElement, bool> NodeFilter85;
        public Func<ProcessValue, bool> RecordFilter86;
        public Func<ProcessValue, bool> RecordFilter87;
        public Func<ColoredElement, bool> NodeFilter88;
        public Func<ProcessValue, bool> RecordFilter89;
        public Func<ProcessValue, bool> RecordFilter90;
        public Func<ProcessValue, bool> RecordFilter91;

        public ApplyContext()
        {
        }

        /// <summary>
        /// The entry this pass writes back: the first with the snapshot's
        /// key. All filters below select it or the element with its ID.
        /// </summary>
        private ProcessValue Current()
        {
            // Returns null when no entry has the key, and the element overloads would then throw.
            // Inside the ApplyValues loop, Any has just confirmed a match, so a value is found.
            // The entries list is scanned again for every element tested.
            return Owner.entries.FirstOrDefault(entry => entry.GetSnapshotKey() == ValueType);
        }

        /// <summary>
        /// Entry test: matches entries that belong to the group being applied.
        /// </summary>
        public bool IsCurrent(ProcessValue entry) { return entry.GetSnapshotKey() == ValueType; }
        /// <summary>
        /// Element tests compare the element's ID with the current entry's element ID, looked up
        /// fresh on each call.
        /// </summary>
        public bool IsCurrent(BlockElement element) { return element.ID == Current().GetElementId(); }
        public bool IsCurrent(LabelElement element) { return element.ID == Current().GetElementId(); }
        public bool IsCurrent(CanvasChild element) { return element.ID == Current().GetElementId(); }
        public bool IsCurrent(ColoredElement element) { return element.ID == Current().GetElementId(); }
        /// <summary>
        /// Snapshot test used to find the applied snapshot for removal.
        /// </summary>
        public bool IsCurrent(TimedText snapshot) { return snapshot.GetText() == ValueType; }
    }

}
