/*
 * Holds the string and horizontal alignment shared by text-drawing subclasses, with the color set
 * through the inherited Color property; drawing the text is left to subclasses.
 */
using System.Drawing;

namespace Symedor.GameEngine.Graphics
{
    /// <summary>
    /// テキスト描画
    /// </summary>
    public abstract class DrawableTextBase<T> : FillableBase<T>
    {
        /// <summary>
        /// 文字列。
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// 水平方向に関するテキストの描画位置。
        /// </summary>
        public HorizontalTextAlignment HorizontalTextAlignment { get; set; }

        public DrawableTextBase()
        {
            HorizontalTextAlignment = HorizontalTextAlignment.Left;
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the alignment still starts as Left
        /// when text and color are given.
        /// </summary>
        public DrawableTextBase(string text, Color color)
            : this()
        {
            Text = text;
            Color = color;
        }
    }

    public enum HorizontalTextAlignment
    {
        /// <summary>
        /// 左揃え。x座標が示す位置が文章の左端になります。
        /// </summary>
        Left,
        /// <summary>
        /// 中央揃え。x座標が示す位置が文章の中央になります。
        /// </summary>
        Center,
        /// <summary>
        /// 右揃え。x座標が示す位置が文章の右端になります。
        /// </summary>
        Right,
    }
}
