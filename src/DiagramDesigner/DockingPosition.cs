/*
 * Defines nine docking positions in top, bottom and center groups, each with a Description
 * attribute that holds a readable label.
 */
using System.ComponentModel;

namespace DiagramDesigner
{
    /// <summary>
    /// Member values are implicit, so Top is zero and reordering members renumbers them.
    /// </summary>
    public enum DockingPosition 
    {
        [Description("Top")]
        Top,

        [Description("Top Left")]
        Top_Left,

        [Description("Top Right")]
        Top_Right,

        [Description("Bottom")]
        Bottom,

        [Description("Bottom Left")]
        Bottom_Left,

        [Description("Bottom Right")]
        Bottom_Right,

        [Description("Center")]
        Center,

        [Description("Center Left")]
        Center_Left,

        [Description("Center Right")]
        Center_Right
    }
}
