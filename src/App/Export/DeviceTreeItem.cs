/*
 * A TreeViewItem that carries the data of one device entry as WPF dependency properties, so XAML
 * and bindings can read and set each value. The static constructor registers each property under a
 * name taken from a resource string. Each CLR property only forwards to GetValue or SetValue with
 * its matching static field. The string values start as null and the five Belegung flags start as
 * false. The class also exposes PropertyChanged with a helper that raises it, but setting any of
 * these properties does not raise that event.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace App.Export
{
	public sealed class DeviceTreeItem : TreeViewItem, INotifyPropertyChanged
	{
		/// <summary>
		/// These identifier fields stay null until the static constructor assigns them, and the
		/// runtime runs that constructor before the first instance is created or any static member
		/// is used.
		/// </summary>
		public static DependencyProperty FunktionItemProperty;

		public static DependencyProperty ImgItemProperty;

		public static DependencyProperty SeitenIDProperty;

		public static DependencyProperty DatenpunktIDProperty;

		public static DependencyProperty RelationIDProperty;

		public static DependencyProperty AnlageProperty;

		public static DependencyProperty AnlageBeschreibungProperty;

		public static DependencyProperty GewerkProperty;

		public static DependencyProperty BetriebsmittelVorzeichenProperty;

		public static DependencyProperty BetriebsmittelZaehlerProperty;

		public static DependencyProperty BetriebsmittelTechnischeAngabeProperty;

		public static DependencyProperty BetriebsmittelFunktionstextProperty;

		public static DependencyProperty BetriebsmittelGraviertextProperty;

		public static DependencyProperty BetriebsmittelMontageortProperty;

		public static DependencyProperty ArtProperty;

		public static DependencyProperty KommunikationProperty;

		public static DependencyProperty FunktionProperty;

		public static DependencyProperty FunktionKurzProperty;

		/// <summary>
		/// VorzeichenProperty and ZaehlerProperty are separate from the Betriebsmittel pair above,
		/// so Zähler and Betriebsmittel_Zähler hold independent values.
		/// </summary>
		public static DependencyProperty VorzeichenProperty;

		public static DependencyProperty ZaehlerProperty;

		public static DependencyProperty TypProperty;

		public static DependencyProperty SonstigesProperty;

		public static DependencyProperty BemerkungProperty;

		public static DependencyProperty SignalProperty;

		public static DependencyProperty IOProperty;

		public static DependencyProperty ZF1Property;

		public static DependencyProperty ZF2Property;

		public static DependencyProperty KennzeichnungsschluesselProperty;

		/// <summary>
		/// The five Belegung flags starting here are the only bool properties; every other
		/// identifier in this class is registered as a string.
		/// </summary>
		public static DependencyProperty BelegungAAProperty;

		public static DependencyProperty BelegungAEProperty;

		public static DependencyProperty BelegungBAProperty;

		public static DependencyProperty BelegungBEProperty;

		public static DependencyProperty BelegungZEProperty;

		/// <summary>
		/// Unlike the flags just above, the Belegung_DP group holds strings.
		/// </summary>
		public static DependencyProperty BelegungDPNameProperty;

		public static DependencyProperty BelegungDPSIDProperty;

		public static DependencyProperty BelegungDPEIDProperty;

		public static DependencyProperty BelegungDPIDProperty;

		public static DependencyProperty BelegungDPArtProperty;

		public static DependencyProperty BelegungDPKomProperty;

		/// <summary>
		/// FunktionItem, Funktion and FunktionKurz are three separately stored values, each with
		/// its own identifier. None of the wrappers here checks or converts its input, so any
		/// string, including an empty one, is stored exactly as given.
		/// </summary>
		public string FunktionItem
		{
			get
			{
				return (string)base.GetValue(FunktionItemProperty);
			}
			// Keep these setters free of logic. XAML and bindings set the value through SetValue
			// directly and skip the CLR setter, so any extra code here would not run for them.
			set
			{
				base.SetValue(FunktionItemProperty, value);
			}
		}

		public string ImgItem
		{
			get
			{
				return (string)base.GetValue(ImgItemProperty);
			}
			set
			{
				base.SetValue(ImgItemProperty, value);
			}
		}

		/// <summary>
		/// Like every DependencyObject, an item may only be read or written on the thread that
		/// created it; GetValue or SetValue from another thread throws InvalidOperationException.
		/// </summary>
		public string SeitenID
		{
			get
			{
				return (string)base.GetValue(SeitenIDProperty);
			}
			set
			{
				base.SetValue(SeitenIDProperty, value);
			}
		}

		public string DatenpunktID
		{
			get
			{
				return (string)base.GetValue(DatenpunktIDProperty);
			}
			set
			{
				base.SetValue(DatenpunktIDProperty, value);
			}
		}

		public string RelationID
		{
			get
			{
				return (string)base.GetValue(RelationIDProperty);
			}
			set
			{
				base.SetValue(RelationIDProperty, value);
			}
		}

		public string Anlage
		{
			get
			{
				return (string)base.GetValue(AnlageProperty);
			}
			set
			{
				base.SetValue(AnlageProperty, value);
			}
		}

		public string AnlageBeschreibung
		{
			get
			{
				return (string)base.GetValue(AnlageBeschreibungProperty);
			}
			set
			{
				base.SetValue(AnlageBeschreibungProperty, value);
			}
		}

		public string Gewerk
		{
			get
			{
				return (string)base.GetValue(GewerkProperty);
			}
			set
			{
				base.SetValue(GewerkProperty, value);
			}
		}

		public string Betriebsmittel_Vorzeichen
		{
			get
			{
				return (string)base.GetValue(BetriebsmittelVorzeichenProperty);
			}
			set
			{
				base.SetValue(BetriebsmittelVorzeichenProperty, value);
			}
		}

		/// <summary>
		/// Backed by BetriebsmittelZaehlerProperty, not by ZaehlerProperty, which belongs to Zähler
		/// further down.
		/// </summary>
		public string Betriebsmittel_Zähler
		{
			get
			{
				return (string)base.GetValue(BetriebsmittelZaehlerProperty);
			}
			set
			{
				base.SetValue(BetriebsmittelZaehlerProperty, value);
			}
		}

		public string Betriebsmittel_TechnischeAngabe
		{
			get
			{
				return (string)base.GetValue(BetriebsmittelTechnischeAngabeProperty);
			}
			set
			{
				base.SetValue(BetriebsmittelTechnischeAngabeProperty, value);
			}
		}

		public string Betriebsmittel_Funktionstext
		{
			get
			{
				return (string)base.GetValue(BetriebsmittelFunktionstextProperty);
			}
			set
			{
				base.SetValue(BetriebsmittelFunktionstextProperty, value);
			}
		}

		public string Betriebsmittel_Graviertext
		{
			get
			{
				return (string)base.GetValue(BetriebsmittelGraviertextProperty);
			}
			set
			{
				base.SetValue(BetriebsmittelGraviertextProperty, value);
			}
		}

		public string Betriebsmittel_Montageort
		{
			get
			{
				return (string)base.GetValue(BetriebsmittelMontageortProperty);
			}
			set
			{
				base.SetValue(BetriebsmittelMontageortProperty, value);
			}
		}

		public string Art
		{
			get
			{
				return (string)base.GetValue(ArtProperty);
			}
			set
			{
				base.SetValue(ArtProperty, value);
			}
		}

		public string Kommunikation
		{
			get
			{
				return (string)base.GetValue(KommunikationProperty);
			}
			set
			{
				base.SetValue(KommunikationProperty, value);
			}
		}

		/// <summary>
		/// The cast to string can only meet a string or null, because SetValue rejects a value of
		/// the wrong type for a property registered as string.
		/// </summary>
		public string Funktion
		{
			get
			{
				return (string)base.GetValue(FunktionProperty);
			}
			set
			{
				base.SetValue(FunktionProperty, value);
			}
		}

		public string FunktionKurz
		{
			get
			{
				return (string)base.GetValue(FunktionKurzProperty);
			}
			set
			{
				base.SetValue(FunktionKurzProperty, value);
			}
		}

		public string Vorzeichen
		{
			get
			{
				return (string)base.GetValue(VorzeichenProperty);
			}
			set
			{
				base.SetValue(VorzeichenProperty, value);
			}
		}

		/// <summary>
		/// Reads ZaehlerProperty. A value written through Betriebsmittel_Zähler does not show up
		/// here.
		/// </summary>
		public string Zähler
		{
			get
			{
				return (string)base.GetValue(ZaehlerProperty);
			}
			set
			{
				base.SetValue(ZaehlerProperty, value);
			}
		}

		public string Typ
		{
			get
			{
				return (string)base.GetValue(TypProperty);
			}
			set
			{
				base.SetValue(TypProperty, value);
			}
		}

		public string Sonstiges
		{
			get
			{
				return (string)base.GetValue(SonstigesProperty);
			}
			set
			{
				base.SetValue(SonstigesProperty, value);
			}
		}

		public string Bemerkung
		{
			get
			{
				return (string)base.GetValue(BemerkungProperty);
			}
			set
			{
				base.SetValue(BemerkungProperty, value);
			}
		}

		public string Signal
		{
			get
			{
				return (string)base.GetValue(SignalProperty);
			}
			set
			{
				base.SetValue(SignalProperty, value);
			}
		}

		public string IO
		{
			get
			{
				return (string)base.GetValue(IOProperty);
			}
			set
			{
				base.SetValue(IOProperty, value);
			}
		}

		public string ZF_1
		{
			get
			{
				return (string)base.GetValue(ZF1Property);
			}
			set
			{
				base.SetValue(ZF1Property, value);
			}
		}

		public string ZF_2
		{
			get
			{
				return (string)base.GetValue(ZF2Property);
			}
			set
			{
				base.SetValue(ZF2Property, value);
			}
		}

		public string Kennzeichnungsschlüssel
		{
			get
			{
				return (string)base.GetValue(KennzeichnungsschluesselProperty);
			}
			set
			{
				base.SetValue(KennzeichnungsschluesselProperty, value);
			}
		}

		public bool Belegung_AA
		{
			get
			{
				// Unboxing to bool is safe even though no default was given: a value-type property
				// registered without metadata defaults to false, not null.
				return (bool)base.GetValue(BelegungAAProperty);
			}
			set
			{
				base.SetValue(BelegungAAProperty, value);
			}
		}

		public bool Belegung_AE
		{
			get
			{
				return (bool)base.GetValue(BelegungAEProperty);
			}
			set
			{
				base.SetValue(BelegungAEProperty, value);
			}
		}

		public bool Belegung_BA
		{
			get
			{
				return (bool)base.GetValue(BelegungBAProperty);
			}
			set
			{
				base.SetValue(BelegungBAProperty, value);
			}
		}

		public bool Belegung_BE
		{
			get
			{
				return (bool)base.GetValue(BelegungBEProperty);
			}
			set
			{
				base.SetValue(BelegungBEProperty, value);
			}
		}

		public bool Belegung_ZE
		{
			get
			{
				return (bool)base.GetValue(BelegungZEProperty);
			}
			set
			{
				base.SetValue(BelegungZEProperty, value);
			}
		}

		/// <summary>
		/// Returns null until a value is set, since string registrations carry no default.
		/// </summary>
		public string Belegung_DP_Name
		{
			get
			{
				return (string)base.GetValue(BelegungDPNameProperty);
			}
			set
			{
				base.SetValue(BelegungDPNameProperty, value);
			}
		}

		public string Belegung_DP_SID
		{
			get
			{
				return (string)base.GetValue(BelegungDPSIDProperty);
			}
			set
			{
				base.SetValue(BelegungDPSIDProperty, value);
			}
		}

		public string Belegung_DP_EID
		{
			get
			{
				return (string)base.GetValue(BelegungDPEIDProperty);
			}
			set
			{
				base.SetValue(BelegungDPEIDProperty, value);
			}
		}

		public string Belegung_DP_ID
		{
			get
			{
				return (string)base.GetValue(BelegungDPIDProperty);
			}
			set
			{
				base.SetValue(BelegungDPIDProperty, value);
			}
		}

		public string Belegung_DP_Art
		{
			get
			{
				return (string)base.GetValue(BelegungDPArtProperty);
			}
			set
			{
				base.SetValue(BelegungDPArtProperty, value);
			}
		}

		public string Belegung_DP_Kom
		{
			get
			{
				return (string)base.GetValue(BelegungDPKomProperty);
			}
			set
			{
				base.SetValue(BelegungDPKomProperty, value);
			}
		}

		/// <summary>
		/// This event is separate from dependency-property change notification, which bindings use
		/// anyway; only OnPropertyChanged raises it.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Runs once, before the first DeviceTreeItem is created. Registering a second property
		/// with the same name on this owner type throws, so each resource name used below must
		/// differ from all the others.
		/// </summary>
		static DeviceTreeItem()
		{
			// Registering without metadata gives no change callback or coercion, so nothing runs
			// when one of these values changes.
			FunktionItemProperty = DependencyProperty.Register(global::Resources.sj(1641612771), typeof(string), typeof(DeviceTreeItem));
			ImgItemProperty = DependencyProperty.Register(global::Resources.sj(1641612597), typeof(string), typeof(DeviceTreeItem));
			SeitenIDProperty = DependencyProperty.Register(global::Resources.sj(1641613565), typeof(string), typeof(DeviceTreeItem));
			DatenpunktIDProperty = DependencyProperty.Register(global::Resources.sj(1641613548), typeof(string), typeof(DeviceTreeItem));
			RelationIDProperty = DependencyProperty.Register(global::Resources.sj(1641613343), typeof(string), typeof(DeviceTreeItem));
			AnlageProperty = DependencyProperty.Register(global::Resources.sj(1641613312), typeof(string), typeof(DeviceTreeItem));
			AnlageBeschreibungProperty = DependencyProperty.Register(global::Resources.sj(1641613373), typeof(string), typeof(DeviceTreeItem));
			GewerkProperty = DependencyProperty.Register(global::Resources.sj(1641613350), typeof(string), typeof(DeviceTreeItem));
			BetriebsmittelVorzeichenProperty = DependencyProperty.Register(global::Resources.sj(1641613395), typeof(string), typeof(DeviceTreeItem));
			BetriebsmittelZaehlerProperty = DependencyProperty.Register(global::Resources.sj(1641613427), typeof(string), typeof(DeviceTreeItem));
			BetriebsmittelTechnischeAngabeProperty = DependencyProperty.Register(global::Resources.sj(1641613727), typeof(string), typeof(DeviceTreeItem));
			BetriebsmittelFunktionstextProperty = DependencyProperty.Register(global::Resources.sj(1641613749), typeof(string), typeof(DeviceTreeItem));
			BetriebsmittelGraviertextProperty = DependencyProperty.Register(global::Resources.sj(1641613768), typeof(string), typeof(DeviceTreeItem));
			BetriebsmittelMontageortProperty = DependencyProperty.Register(global::Resources.sj(1641613801), typeof(string), typeof(DeviceTreeItem));
			ArtProperty = DependencyProperty.Register(global::Resources.sj(1641613577), typeof(string), typeof(DeviceTreeItem));
			KommunikationProperty = DependencyProperty.Register(global::Resources.sj(1641613571), typeof(string), typeof(DeviceTreeItem));
			FunktionProperty = DependencyProperty.Register(global::Resources.sj(1641613623), typeof(string), typeof(DeviceTreeItem));
			FunktionKurzProperty = DependencyProperty.Register(global::Resources.sj(1641613606), typeof(string), typeof(DeviceTreeItem));
			VorzeichenProperty = DependencyProperty.Register(global::Resources.sj(1641613641), typeof(string), typeof(DeviceTreeItem));
			ZaehlerProperty = DependencyProperty.Register(global::Resources.sj(1641614321), typeof(string), typeof(DeviceTreeItem));
			TypProperty = DependencyProperty.Register(global::Resources.sj(1641613690), typeof(string), typeof(DeviceTreeItem));
			SonstigesProperty = DependencyProperty.Register(global::Resources.sj(1641613684), typeof(string), typeof(DeviceTreeItem));
			BemerkungProperty = DependencyProperty.Register(global::Resources.sj(1641613668), typeof(string), typeof(DeviceTreeItem));
			SignalProperty = DependencyProperty.Register(global::Resources.sj(1641614996), typeof(string), typeof(DeviceTreeItem));
			IOProperty = DependencyProperty.Register(global::Resources.sj(1641611747), typeof(string), typeof(DeviceTreeItem));
			ZF1Property = DependencyProperty.Register(global::Resources.sj(1641614977), typeof(string), typeof(DeviceTreeItem));
			ZF2Property = DependencyProperty.Register(global::Resources.sj(1641615036), typeof(string), typeof(DeviceTreeItem));
			KennzeichnungsschluesselProperty = DependencyProperty.Register(global::Resources.sj(1641615031), typeof(string), typeof(DeviceTreeItem));
			// These bool registrations start at false, which the casts in the Belegung wrappers
			// rely on.
			BelegungAAProperty = DependencyProperty.Register(global::Resources.sj(1641614111), typeof(bool), typeof(DeviceTreeItem));
			BelegungAEProperty = DependencyProperty.Register(global::Resources.sj(1641614081), typeof(bool), typeof(DeviceTreeItem));
			BelegungBAProperty = DependencyProperty.Register(global::Resources.sj(1641614131), typeof(bool), typeof(DeviceTreeItem));
			BelegungBEProperty = DependencyProperty.Register(global::Resources.sj(1641614117), typeof(bool), typeof(DeviceTreeItem));
			BelegungZEProperty = DependencyProperty.Register(global::Resources.sj(1641614167), typeof(bool), typeof(DeviceTreeItem));
			BelegungDPNameProperty = DependencyProperty.Register(global::Resources.sj(1641614201), typeof(string), typeof(DeviceTreeItem));
			BelegungDPSIDProperty = DependencyProperty.Register(global::Resources.sj(1641614176), typeof(string), typeof(DeviceTreeItem));
			BelegungDPEIDProperty = DependencyProperty.Register(global::Resources.sj(1641613462), typeof(string), typeof(DeviceTreeItem));
			BelegungDPIDProperty = DependencyProperty.Register(global::Resources.sj(1641613500), typeof(string), typeof(DeviceTreeItem));
			BelegungDPArtProperty = DependencyProperty.Register(global::Resources.sj(1641613473), typeof(string), typeof(DeviceTreeItem));
			BelegungDPKomProperty = DependencyProperty.Register(global::Resources.sj(1641613527), typeof(string), typeof(DeviceTreeItem));
			// Makes WPF look up the default style by DeviceTreeItem instead of inheriting the
			// TreeViewItem style. If the theme resources hold no style for this type, the item
			// gets no template.
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(DeviceTreeItem), new FrameworkPropertyMetadata(typeof(DeviceTreeItem)));
		}

		/// <summary>
		/// Raises PropertyChanged for the given name when at least one handler is attached, and
		/// does nothing otherwise.
		/// </summary>
		protected void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
