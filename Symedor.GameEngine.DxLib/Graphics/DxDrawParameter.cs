/*
 * Holds draw options that drawables apply around a single draw. Apply sets only the blend mode in
 * the library and, for blending, returns the previous blend state as a new parameter, which the
 * caller applies after drawing to restore it. Rotation, magnification and mirroring are not used
 * by Apply; image drawing reads them itself.
 */
using System;

namespace Symedor.GameEngine.DxLib.Graphics
{
    public class DxDrawParameter
    {
        /// <summary>
        /// 元に戻す必要がある関数。
        /// </summary>
        const Functions RESTORE_REQUIRED_FUNCTION = Functions.Blend;

        /// <summary>
        ///ブレンドパラメータの最大値。
        /// </summary>
        public const int MAX_BLEND_PARAMETER_VALUE = 255;

        /// <summary>
        /// Flags combine, e.g. Blend | Rotation = 3.
        /// </summary>
        [Flags]
        public enum Functions
        {
            None = 0,
            Blend = 1,

            Rotation = 2,
            Magnify = 4,
        }

        public enum EBlendMode
        {
            NoBlend = 0,
            AlphaBlend = 1,
            Add = 2,
            Subtract = 3,
            Multiply = 4,
            MultiplyAlpha = 11,
            InverseSource = 10,

        }

        public Functions Function { get; set; }

        public EBlendMode BlendMode { get; set; }

        public int BlendParameter { get; set; }

        public double RotationAngle { get; set; }

        /// <summary>
        /// Percent scale read by image drawing: 100 is the original size, 150 is one and a half
        /// times.
        /// </summary>
        public int MagnifyRateX { get; set; }

        public int MagnifyRateY { get; set; }

        public bool Mirrored { get; set; }

        /// <summary>
        /// 現在のパラメーターの値を取得する。
        /// </summary>
        public static DxDrawParameter GetCurrentValue()
        {
            int mode;
            int param;
            DxLibDLL.DX.GetDrawBlendMode(out mode, out param);
            var current = new DxDrawParameter();
            // The result carries only the Blend flag, so applying it restores the blend mode and
            // nothing else.
            current.Function = Functions.Blend;
            current.BlendMode = (EBlendMode)mode;
            current.BlendParameter = param;
            return current;
        }

        /// <summary>
        /// このパラメーターを適用し、以前のパラメーターを返却する。
        /// </summary>
        public DxDrawParameter Apply()
        {
            DxDrawParameter old;
            // Only Blend is in RESTORE_REQUIRED_FUNCTION, so a parameter without Blend returns
            // null and callers skip the restore.
            if ((Function & RESTORE_REQUIRED_FUNCTION) != 0)
            {
                old = GetCurrentValue();
            }
            else
            {
                old = null;
            }

            if ((Function & Functions.Blend) != 0)
            {
                DxLibDLL.DX.SetDrawBlendMode((int)BlendMode, BlendParameter);
            }
            return old;
        }
    }
}
