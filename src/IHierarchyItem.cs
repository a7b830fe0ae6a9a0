/*
 * Describes a tree node by a fixed ID, a settable parent ID and a group flag.
 */
using System;

public interface IHierarchyItem
{
    Guid ID
    {
        get;
    }

    Guid ParentID
    {
        get;
        set;
    }

    bool IsGroup
    {
        get;
        set;
    }
}
