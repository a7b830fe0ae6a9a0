using System;
using System.Windows;
using System.Windows.Controls;

namespace App.Export
{
    /// <summary>
    /// Represents a control that displays a collection of items.
    /// </summary>
    public sealed class TileList : ItemsControl
    {
        Size itemSize = new Size(50, 50);

        public TileList()
        {
        }

        /// <summary>
        /// This is a plain property, not a dependency property, so bindings and styles cannot set
        /// it.
        /// </summary>
        public Size ItemSize
        {
            get { return itemSize; }
            set
            {
                itemSize = value;
            }
        }

        /// <summary>
        /// Gets the container used to display an item.
        /// </summary>
        /// <returns>
        /// The container object to display the item. This method always returns a new <see cref="DraggableImageControl" /> instance.
        /// </returns>
        protected override DependencyObject GetContainerForItemOverride()
        {
            // Every generated item gets a fresh container, so each item can be dragged on its own.
            return new DraggableImageControl();
        }

        /// <summary>
        /// Determines whether the specified item is its own container.
        /// </summary>
        /// <returns>
        /// true if the item is an instance of <see cref="DraggableImageControl" />; otherwise, false.
        /// </returns>
        /// <param name="item"><inheritdoc /></param>
        protected override Boolean IsItemItsOwnContainerOverride(Object item)
        {
            // An item that is already a DraggableImageControl is used as its own container, so a
            // new container is created only for other items.
            return item is DraggableImageControl;
        }
    }
}
