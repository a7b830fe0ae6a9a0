/*
 * Holds a fixed identity Guid, a bindable parent Guid and a bindable Visibility named Raster on a
 * ContentControl; the identity is set once in the constructor, and Raster starts Hidden.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.WindowsAPICodePack.Dialogs.Controls;
using Microsoft.WindowsAPICodePack.Dialogs;
using System.IO.Compression;

namespace App.Export
{
    public sealed class RasterContainer : ContentControl
    {
        /// <summary>
        /// Set only by the constructor and read only by GetItemId; it is a plain field, so bindings
        /// cannot see it.
        /// </summary>
        private Guid itemId;

        /// <summary>
        /// ParentIdProperty has no metadata, so ParentID is Guid.Empty until it is assigned.
        /// </summary>
        public static readonly DependencyProperty ParentIdProperty = DependencyProperty.Register(StringTable.sj(1641615326),
                typeof(Guid), typeof(RasterContainer));
        public static DependencyProperty RasterProperty = DependencyProperty.Register(StringTable.sj(1641645207),
            typeof(Visibility), typeof(RasterContainer));

        static RasterContainer()
        {

        }

        public RasterContainer(Guid questionGuid)
        {
            itemId = questionGuid;
            // Overrides the registered default, which for Visibility is Visible, so every new
            // container starts Hidden.
            Raster = Visibility.Hidden;
        }

        /// <summary>
        /// Chains to the Guid constructor with Guid.NewGuid(), so each container made this way gets
        /// its own identity.
        /// </summary>
        public RasterContainer() : this(Guid.NewGuid())
        {

        }

        public Guid GetItemId()
        {
            return itemId;
        }

        public Guid ParentID
        {
            get { return (Guid)GetValue(ParentIdProperty); }
            set
            {
                SetValue(ParentIdProperty, value);
            }
        }

        public Visibility Raster
        {
            get { return (Visibility)GetValue(RasterProperty); }
            set
            {
                SetValue(RasterProperty, value);
            }
        }
    }
}
