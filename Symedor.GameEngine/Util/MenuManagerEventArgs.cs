using System;

namespace Symedor.GameEngine.Util
{
    /// <summary>
    /// Carries the previously selected item, which is null when none was selected, and the newly
    /// selected item for SelectionChanged.
    /// </summary>
    public class MenuManagerEventArgs : EventArgs
    {
        public MenuManagerEventArgs(IMenuItem oldSelectedItem,
            IMenuItem newSelectedItem)
        {
            OldSelectedItem = oldSelectedItem;
            NewSelectedItem = newSelectedItem;
        }

        public IMenuItem OldSelectedItem { get; private set; }

        public IMenuItem NewSelectedItem { get; private set; }
    }
}
