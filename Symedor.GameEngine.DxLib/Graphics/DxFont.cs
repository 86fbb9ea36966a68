/*
 * Owns a DX Library font handle created in the constructor and released by Dispose or by the
 * finalizer.
 */
using System;

namespace Symedor.GameEngine.DxLib.Graphics
{
    public class DxFont : IDisposable
    {
        public int Handle { get; private set; }


        public DxFont()
            : this(null, -1, -1, -1)
        {
        }


        public DxFont(string name, int size, int thickness, int type)
        {
            Handle = DxLibDLL.DX.CreateFontToHandle(name, size, thickness, type);
        }


        public DxFont(string name, int size, int thickness, int type, int charSet, int edgeSize, bool italic)
        {
            Handle = DxLibDLL.DX.CreateFontToHandle(name, size, thickness, type, charSet, edgeSize, italic ? 1 : 0);
        }


        ~DxFont()
        {
            Dispose();
        }


        public void Dispose()
        {
            DxLibDLL.DX.DeleteFontToHandle(Handle);
            // Zeroing Handle marks the font as released; the finalizer still runs later and calls
            // Dispose again with 0.
            Handle = 0;
        }
    }
}
