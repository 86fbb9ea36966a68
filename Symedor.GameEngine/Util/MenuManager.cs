/*
 * Each step, finds the enabled child whose SelectRegion contains the cursor point. If that child
 * differs from the selected one, it moves the selection and raises SelectionChanged with the old
 * and new items.
 */
using System;
using System.Collections.Generic;

namespace Symedor.GameEngine.Util
{
    public class MenuManager : ISteppable
    {
        public MenuManager()
        {
            Children = new List<IMenuItem>();
            SelectEnabled = true;
        }

        public void Step()
        {
            if (SelectEnabled)
            {
                if (CursorState != null)
                {
                    // A 1x1 rectangle at the cursor; parenting it to CursorState makes its
                    // position follow the cursor.
                    Region.RectangleRegion cursorRegion
                        = new Region.RectangleRegion(0, 0, 1, 1);
                    cursorRegion.Parent = CursorState;
                    IMenuItem oldSelectedItem = null, newSelectedItem = null;
                    // If several enabled children overlap the cursor, the last one enumerated
                    // wins; likewise, the last child marked Selected counts as the old selection.
                    foreach (IMenuItem child in Children)
                    {
                        if (child.Enabled && cursorRegion.Collides(child.SelectRegion))
                        {
                            newSelectedItem = child;
                        }
                        if (child.Selected)
                        {
                            oldSelectedItem = child;
                        }
                    }
                    // When the cursor is over no enabled item, the current selection is kept.
                    if (newSelectedItem != null && !Object.ReferenceEquals(newSelectedItem, oldSelectedItem))
                    {
                        newSelectedItem.Selected = true;
                        if (oldSelectedItem != null)
                        {
                            oldSelectedItem.Selected = false;
                        }
                        // Copying the delegate to a local keeps the null check and the call on the
                        // same set of handlers.
                        EventHandler<MenuManagerEventArgs> handler = SelectionChanged;
                        if (handler != null)
                        {
                            handler(this, new MenuManagerEventArgs(oldSelectedItem, newSelectedItem));
                        }
                    }
                }
            }
        }

        public bool Finished { get { return false; } }

        public bool SelectEnabled { get; set; }

        public ICollection<IMenuItem> Children { get; private set; }

        public Input.ICursorState CursorState { get; set; }

        public event EventHandler<MenuManagerEventArgs> SelectionChanged;
    }
}
