/*
 * Groups child drawables so they can be drawn as one. Each child is stored under a
 * DrawablePosition key together with the parameter it will receive. Draw walks the children in the
 * sorted order of their keys and shifts each key's X and Y by the origin it is given. Because the
 * container is itself an IDrawable, containers can be nested, with each level adding its origin to
 * the positions below it.
 */
using System.Collections.Generic;
using Symedor.GameEngine.Geometry;

namespace Symedor.GameEngine.Graphics
{
    public class DrawableContainer<T> : IDrawable<T>
    {
        /// <summary>
        /// 描画するIDrawableのリスト。
        /// </summary>
        protected readonly SortedList<DrawablePosition, DrawableWithParameter> m_childList;

        /// <summary>
        /// コンストラクタです。
        /// </summary>
        public DrawableContainer()
        {
            // Without a comparer, the list orders its keys with the default comparer for
            // DrawablePosition.
            m_childList = new SortedList<DrawablePosition, DrawableWithParameter>();
        }

        /// <summary>
        /// コンストラクタです。
        /// </summary>
        /// <param name="comparer">コンパレータ</param>
        public DrawableContainer(IComparer<DrawablePosition> comparer)
        {
            m_childList = new SortedList<DrawablePosition, DrawableWithParameter>(comparer);
        }

        /// <summary>
        /// 管理下のDrawableにitemを追加します。
        /// </summary>
        /// <param name="drawable">追加するDrawable</param>
        /// <param name="parent">他のDrawableの基準となるポジション</param>
        /// <param name="offsetX">parentのx座標からのオフセット</param>
        /// <param name="offsetY">parentのy座標からのオフセット</param>
        /// <param name="zOrder">描画順序</param>
        /// <param name="parameter">描画時に他のDrawableに渡すパラメータ</param>
        public void Add(IDrawable<T> drawable, IPositionable parent, int offsetX, int offsetY, int zOrder, T parameter)
        {
            Add(drawable, new DrawablePosition(parent, offsetX, offsetY, zOrder), parameter);
        }

        /// <summary>
        /// 管理下のDrawableにitemを追加します。
        /// </summary>
        /// <param name="drawable">追加するDrawable</param>
        /// <param name="position">他のDrawableからの位置</param>
        /// <param name="parameter">描画時に他のDrawableに渡すパラメータ</param>
        public void Add(IDrawable<T> drawable, DrawablePosition position, T parameter)
        {
            // SortedList.Add throws ArgumentException when the comparer judges the position equal
            // to a key already present, so two children with equal keys cannot both be added.
            m_childList.Add(position, new DrawableWithParameter(drawable, parameter));
        }

        /// <summary>
        /// 管理下のDrawableをすべて破棄します。
        /// </summary>
        public void Clear()
        {
            m_childList.Clear();
        }

        public void Draw(int x, int y, T parameter)
        {
            foreach (KeyValuePair<DrawablePosition, DrawableWithParameter> pair in m_childList)
            {
                // The key's X and Y are added to the container's origin. For example, a child
                // keyed at (10, 5) in a container drawn at (100, 200) is drawn at (110, 205). Each
                // child gets its own stored parameter; the parameter passed to this Draw is not
                // forwarded.
                pair.Value.Drawable.Draw(pair.Key.X + x, pair.Key.Y + y, pair.Value.Parameter);
            }
        }
        
        protected class DrawableWithParameter
        {
            public IDrawable<T> Drawable { get; private set; }
            public T Parameter { get; private set; }

            public DrawableWithParameter(IDrawable<T> drawable, T parameter)
            {
                Drawable = drawable;
                Parameter = parameter;
            }
        }
    }
}
