/*
 * Holds a list of steppables, steps each one every frame and drops those that have finished. The
 * container itself never finishes and can also be used as an ordinary collection.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace Symedor.GameEngine.Util
{
    public class SteppableContainer<T> : ISteppable, ICollection<T> where T : ISteppable
    {
        private readonly List<T> m_children = new List<T>();

        public bool Finished
        {
            get { return false; }
        }

        public void Step()
        {
            // Steps a copy of the list, so a child may add or remove items in the container during
            // its own Step without breaking the loop. An item added this way is first stepped on
            // the next call.
            ICollection<T> tempChildren = new List<T>(m_children);
            foreach (T child in tempChildren)
            {
                child.Step();
            }
            // Finished is checked only after every child has stepped, so a child that finishes
            // this frame is removed now and is not stepped again.
            m_children.RemoveAll(delegate(T item) { return item.Finished; });
        }

        public void Add(T item)
        {
            m_children.Add(item);
        }

        public void Clear()
        {
            m_children.Clear();
        }

        public bool Contains(T item)
        {
            return m_children.Contains(item);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            m_children.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return m_children.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public bool Remove(T item)
        {
            return m_children.Remove(item);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return m_children.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_children.GetEnumerator();
        }
    }
}
