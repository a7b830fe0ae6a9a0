using System;
using System.Windows;
using System.Windows.Controls;

namespace App.Export
{
	/// <summary>
	/// Ein erweitertes Inhaltselement mit einer zugeordneten ID
	/// </summary>
	public sealed class ImageItemControl : ContentControl
	{
		/// <summary>
		/// This field is separate from the ParentID dependency property. GetParentId returns the
		/// field, and setting ParentID does not change it.
		/// </summary>
		private Guid id;

		public static readonly DependencyProperty ParentIDProperty;

		public static DependencyProperty ImgPathStringProperty;

		public static DependencyProperty FormatProperty;

		/// <summary>
		/// ID des aktuellen Textes
		/// </summary>
		public Guid ParentID
		{
			get
			{
				return (Guid)GetValue(ParentIDProperty);
			}
			set
			{
				SetValue(ParentIDProperty, value);
			}
		}

		/// <summary>
		/// Bild Pfad falls Image ja nein
		/// </summary>
		public string ImgPathString
		{
			get
			{
				return (string)GetValue(ImgPathStringProperty);
			}
			set
			{
				SetValue(ImgPathStringProperty, value);
			}
		}

		/// <summary>
		/// Format des Textblockes
		/// </summary>
		public string Format
		{
			get
			{
				return (string)GetValue(FormatProperty);
			}
			set
			{
				SetValue(FormatProperty, value);
			}
		}

		/// <summary>
		/// Registering in the static constructor ensures the properties exist before any instance
		/// reads or writes them.
		/// </summary>
		static ImageItemControl()
		{
			ParentIDProperty = DependencyProperty.Register(StringTable.sj(1641615326), typeof(Guid), typeof(ImageItemControl));
			ImgPathStringProperty = DependencyProperty.Register(StringTable.sj(1641614951), typeof(string), typeof(ImageItemControl));
			FormatProperty = DependencyProperty.Register(StringTable.sj(1641615243), typeof(string), typeof(ImageItemControl));
		}

		/// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="guid">Id des Textblockes</param>
		public ImageItemControl(Guid guid)
		{
			id = guid;
		}

		/// <summary>
		/// Standard Konstruktor der eine neue ID ezeugt
		/// </summary>
		public ImageItemControl()
			: this(Guid.NewGuid())
		{
		}

		/// <summary>
		/// Liefert die zugewiesene ID zurück
		/// </summary>
		public Guid GetParentId()
		{
			// Returns the id given at construction, not the ParentID property value.
			return id;
		}
	}
}
