// Stand-in for the DX Library's .NET binding (DxLibDLL.DX), which no package registry serves.
// It holds only the members that the project calls: graphics, text and the window are done with
// System.Drawing and Windows Forms, input comes from that window (or from a test through
// SetHitKeyState, SetMouseInput and SetMousePoint), and sounds are only tracked, not heard.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Threading;
using System.Windows.Forms;

namespace DxLibDLL
{
    public static class DX
    {
        public const int TRUE = 1;
        public const int FALSE = 0;
        public const int DX_SCREEN_BACK = -2;
        public const int DX_PLAYTYPE_BACK = 1;
        public const int DX_PLAYTYPE_LOOP = 3;
        public const int DX_GRAPH_FILTER_MONO = 0;
        public const int DX_GRAPH_FILTER_GAUSS = 1;

        public struct RECT
        {
            public int left;
            public int top;
            public int right;
            public int bottom;
        }

        private class Sound
        {
            public bool Playing;
            public int Volume = 255;
            public int Pan;
        }

        private class FontEntry
        {
            public Font Font;
            public bool Edge;
        }

        private class Window : Form
        {
            public bool WindowClosed;

            public Window()
            {
                DoubleBuffered = true;
                FormBorderStyle = FormBorderStyle.FixedSingle;
                MaximizeBox = false;
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                e.Graphics.DrawImageUnscaled(s_backScreen, 0, 0);
            }

            protected override void OnPaintBackground(PaintEventArgs e)
            {
            }

            protected override void OnKeyDown(KeyEventArgs e)
            {
                SetKey(e.KeyCode, true);
            }

            protected override void OnKeyUp(KeyEventArgs e)
            {
                SetKey(e.KeyCode, false);
            }

            private static void SetKey(Keys key, bool down)
            {
                int code;
                if (KEY_CODES.TryGetValue(key, out code))
                {
                    SetHitKeyState(code, down);
                }
            }

            protected override void OnMouseMove(MouseEventArgs e)
            {
                SetMousePoint(e.X, e.Y);
            }

            protected override void OnMouseDown(MouseEventArgs e)
            {
                SetMouseInput(s_mouseInput | MouseBit(e.Button));
            }

            protected override void OnMouseUp(MouseEventArgs e)
            {
                SetMouseInput(s_mouseInput & ~MouseBit(e.Button));
            }

            private static int MouseBit(MouseButtons button)
            {
                switch (button)
                {
                    case MouseButtons.Left: return 1;
                    case MouseButtons.Right: return 2;
                    case MouseButtons.Middle: return 4;
                    default: return 0;
                }
            }

            protected override void OnFormClosed(FormClosedEventArgs e)
            {
                WindowClosed = true;
                base.OnFormClosed(e);
            }
        }

        // DirectInput key codes of the keys that the game reads.
        private static readonly Dictionary<Keys, int> KEY_CODES = new Dictionary<Keys, int>
        {
            { Keys.Escape, 1 }, { Keys.W, 17 }, { Keys.A, 30 }, { Keys.S, 31 }, { Keys.D, 32 },
            { Keys.ControlKey, 29 }, { Keys.LControlKey, 29 }, { Keys.K, 37 }, { Keys.B, 48 },
        };

        private static readonly Dictionary<int, Bitmap> s_graphs = new Dictionary<int, Bitmap>();
        private static readonly Dictionary<int, Bitmap> s_transparentGraphs = new Dictionary<int, Bitmap>();
        private static readonly Dictionary<int, Sound> s_sounds = new Dictionary<int, Sound>();
        private static readonly Dictionary<int, FontEntry> s_fonts = new Dictionary<int, FontEntry>();
        private static readonly byte[] s_keyState = new byte[256];
        private static readonly Random s_random = new Random();
        private static readonly Stopwatch s_frameWatch = Stopwatch.StartNew();
        private static int s_nextHandle = 1;
        private static double s_nextFrameTime;

        private static bool s_windowMode = true;
        private static string s_title = "";
        private static int s_screenSizeX = 640;
        private static int s_screenSizeY = 480;
        private static Window s_window;
        private static Bitmap s_backScreen = new Bitmap(640, 480, PixelFormat.Format32bppArgb);
        private static int s_drawScreen = DX_SCREEN_BACK;
        private static Graphics s_graphics;
        private static Color s_transColor = Color.Black;
        private static int s_blendMode;
        private static int s_blendParameter = 255;
        private static int s_mouseInput;
        private static int s_mouseX;
        private static int s_mouseY;

        #region window

        public static int SetOutApplicationLogValidFlag(int flag)
        {
            // Nothing is logged here either way; DxLib writes a log file unless this flag turns it
            // off.
            return 0;
        }

        public static int ChangeWindowMode(int flag)
        {
            s_windowMode = flag != FALSE;
            return 0;
        }

        public static int SetWindowText(string windowText)
        {
            s_title = windowText;
            return 0;
        }

        public static int SetGraphMode(int screenSizeX, int screenSizeY, int colorBitDepth)
        {
            s_screenSizeX = screenSizeX;
            s_screenSizeY = screenSizeY;
            // colorBitDepth is ignored and the back screen is always 32-bit ARGB, whereas DxLib
            // sets its colour depth from it.
            SetBackScreen(new Bitmap(screenSizeX, screenSizeY, PixelFormat.Format32bppArgb));
            return 0;
        }

        public static int DxLib_Init()
        {
            s_window = new Window();
            s_window.Text = s_title;
            s_window.ClientSize = new Size(s_screenSizeX, s_screenSizeY);
            if (!s_windowMode)
            {
                // A full-screen request only maximizes the window here; DxLib switches the display
                // to true full screen.
                s_window.WindowState = FormWindowState.Maximized;
            }
            s_window.Show();
            Application.DoEvents();
            return 0;
        }

        public static int ProcessMessage()
        {
            if (s_window == null)
            {
                return 0;
            }
            Application.DoEvents();
            return s_window.WindowClosed ? -1 : 0;
        }

        public static int ScreenFlip()
        {
            if (s_window != null && !s_window.WindowClosed)
            {
                using (Graphics g = s_window.CreateGraphics())
                {
                    g.DrawImageUnscaled(s_backScreen, 0, 0);
                }
            }
            // About 60 frames a second; a frame that ran late starts the count anew.
            s_nextFrameTime += 1000.0 / 60;
            // DxLib's ScreenFlip instead waits for vertical sync by default, so the frame rate
            // here does not follow the monitor's refresh rate.
            double wait = s_nextFrameTime - s_frameWatch.Elapsed.TotalMilliseconds;
            if (wait > 0)
            {
                Thread.Sleep((int)wait);
            }
            else if (wait < -100)
            {
                s_nextFrameTime = s_frameWatch.Elapsed.TotalMilliseconds;
            }
            return 0;
        }

        public static int DxLib_End()
        {
            if (s_window != null)
            {
                s_window.Close();
                s_window.Dispose();
                s_window = null;
            }
            return 0;
        }

        public static int GetWindowCRect(out RECT rect)
        {
            Rectangle r = (s_window == null)
                ? new Rectangle(0, 0, s_screenSizeX, s_screenSizeY)
                : s_window.RectangleToScreen(s_window.ClientRectangle);
            rect = new RECT { left = r.Left, top = r.Top, right = r.Right, bottom = r.Bottom };
            return 0;
        }

        #endregion

        #region graphics

        private static int AddGraph(Bitmap bitmap)
        {
            int handle = s_nextHandle++;
            s_graphs[handle] = bitmap;
            return handle;
        }

        private static Bitmap Graph(int handle)
        {
            if (handle == DX_SCREEN_BACK)
            {
                return s_backScreen;
            }
            Bitmap bitmap;
            return s_graphs.TryGetValue(handle, out bitmap) ? bitmap : null;
        }

        private static void SetBackScreen(Bitmap bitmap)
        {
            s_backScreen.Dispose();
            s_backScreen = bitmap;
            SetDrawScreen(DX_SCREEN_BACK);
        }

        private static Graphics Target
        {
            get
            {
                if (s_graphics == null)
                {
                    s_graphics = Graphics.FromImage(Graph(s_drawScreen) ?? s_backScreen);
                    s_graphics.InterpolationMode = InterpolationMode.NearestNeighbor;
                    s_graphics.PixelOffsetMode = PixelOffsetMode.Half;
                    s_graphics.CompositingQuality = CompositingQuality.HighSpeed;
                }
                return s_graphics;
            }
        }

        public static int LoadGraph(string fileName)
        {
            try
            {
                using (Bitmap file = new Bitmap(fileName))
                {
                    Bitmap bitmap = new Bitmap(file.Width, file.Height, PixelFormat.Format32bppArgb);
                    using (Graphics g = Graphics.FromImage(bitmap))
                    {
                        g.DrawImage(file, new Rectangle(0, 0, file.Width, file.Height));
                    }
                    return AddGraph(bitmap);
                }
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// Cuts the sheet into cells, left to right then top to bottom, and writes each handle into
        /// the caller's array from the element passed as handleBuf.
        /// </summary>
        public static unsafe int LoadDivGraph(string fileName, int allNum, int xNum, int yNum, int xSize, int ySize, out int handleBuf)
        {
            handleBuf = -1;
            int sheet = LoadGraph(fileName);
            if (sheet == -1)
            {
                return -1;
            }
            Bitmap source = s_graphs[sheet];
            fixed (int* handles = &handleBuf)
            {
                for (int i = 0; i < allNum; ++i)
                {
                    Rectangle cell = new Rectangle((i % xNum) * xSize, (i / xNum) * ySize, xSize, ySize);
                    handles[i] = AddGraph(source.Clone(cell, PixelFormat.Format32bppArgb));
                }
            }
            DeleteGraph(sheet);
            return 0;
        }

        public static int MakeGraph(int sizeX, int sizeY)
        {
            return AddGraph(new Bitmap(sizeX, sizeY, PixelFormat.Format32bppArgb));
        }

        public static int MakeScreen(int sizeX, int sizeY, int useAlphaChannel)
        {
            // useAlphaChannel is ignored, and every graph here can be drawn onto; in DxLib only a
            // screen made by MakeScreen can be a draw target.
            return MakeGraph(sizeX, sizeY);
        }

        public static int GetGraphSize(int grHandle, out int sizeX, out int sizeY)
        {
            Bitmap bitmap = Graph(grHandle);
            sizeX = bitmap == null ? 0 : bitmap.Width;
            sizeY = bitmap == null ? 0 : bitmap.Height;
            return bitmap == null ? -1 : 0;
        }

        public static int DeleteGraph(int grHandle)
        {
            Bitmap bitmap = Graph(grHandle);
            if (bitmap == null || grHandle == DX_SCREEN_BACK)
            {
                return -1;
            }
            if (grHandle == s_drawScreen)
            {
                SetDrawScreen(DX_SCREEN_BACK);
            }
            s_graphs.Remove(grHandle);
            ForgetTransparent(grHandle);
            bitmap.Dispose();
            return 0;
        }

        public static int SetDrawScreen(int drawScreen)
        {
            if (s_graphics != null)
            {
                s_graphics.Dispose();
                s_graphics = null;
            }
            s_drawScreen = drawScreen;
            // What is drawn onto a screen changes it, so its transparent copy is made anew.
            ForgetTransparent(drawScreen);
            return 0;
        }

        public static int ClearDrawScreen()
        {
            Target.Clear(Color.Black);
            return 0;
        }

        public static int GetDrawScreenGraph(int x1, int y1, int x2, int y2, int grHandle)
        {
            Bitmap destination = Graph(grHandle);
            if (destination == null)
            {
                return -1;
            }
            Bitmap source = Graph(s_drawScreen) ?? s_backScreen;
            using (Graphics g = Graphics.FromImage(destination))
            {
                g.CompositingMode = CompositingMode.SourceCopy;
                g.DrawImage(source, new Rectangle(0, 0, x2 - x1, y2 - y1), new Rectangle(x1, y1, x2 - x1, y2 - y1), GraphicsUnit.Pixel);
            }
            ForgetTransparent(grHandle);
            return 0;
        }

        public static int SetTransColor(int red, int green, int blue)
        {
            s_transColor = Color.FromArgb(red, green, blue);
            s_transparentGraphs.Clear();
            return 0;
        }

        public static int SetDrawBlendMode(int blendMode, int blendParam)
        {
            s_blendMode = blendMode;
            s_blendParameter = blendParam;
            return 0;
        }

        public static int GetDrawBlendMode(out int blendMode, out int blendParam)
        {
            blendMode = s_blendMode;
            blendParam = s_blendParameter;
            return 0;
        }

        /// <summary>
        /// Filters are not applied: the pixels stay as they are.
        /// </summary>
        public static int GraphFilter(int grHandle, int filterType, params int[] parameters)
        {
            return 0;
        }

        private static int Opacity
        {
            // Every nonzero blend mode is drawn as plain alpha blending, with the parameter
            // clamped to 0..255 as opacity. DxLib's additive and other modes combine colours in
            // other ways, so an additive black fill, for example, fades the picture here but
            // leaves it unchanged in DxLib.
            get { return s_blendMode == 0 ? 255 : Math.Max(0, Math.Min(255, s_blendParameter)); }
        }

        private static void ForgetTransparent(int grHandle)
        {
            Bitmap bitmap;
            if (s_transparentGraphs.TryGetValue(grHandle, out bitmap))
            {
                bitmap.Dispose();
                s_transparentGraphs.Remove(grHandle);
            }
        }

        private static Bitmap Source(int grHandle, int transFlag)
        {
            Bitmap bitmap = Graph(grHandle);
            if (bitmap == null || transFlag == FALSE)
            {
                return bitmap;
            }
            Bitmap transparent;
            if (!s_transparentGraphs.TryGetValue(grHandle, out transparent))
            {
                transparent = (Bitmap)bitmap.Clone();
                transparent.MakeTransparent(s_transColor);
                s_transparentGraphs[grHandle] = transparent;
            }
            return transparent;
        }

        /// <summary>
        /// Draws the graph onto the parallelogram whose upper left, upper right and lower left
        /// corners are given; swapping the left and right corners mirrors it.
        /// </summary>
        private static int DrawGraphTo(int grHandle, int transFlag, Point upperLeft, Point upperRight, Point lowerLeft)
        {
            Bitmap source = Source(grHandle, transFlag);
            if (source == null)
            {
                return -1;
            }
            Point[] destination = { upperLeft, upperRight, lowerLeft };
            Rectangle sourceRectangle = new Rectangle(0, 0, source.Width, source.Height);
            if (Opacity == 255)
            {
                Target.DrawImage(source, destination, sourceRectangle, GraphicsUnit.Pixel);
            }
            else
            {
                using (ImageAttributes attributes = new ImageAttributes())
                {
                    attributes.SetColorMatrix(new ColorMatrix { Matrix33 = Opacity / 255f });
                    Target.DrawImage(source, destination, sourceRectangle, GraphicsUnit.Pixel, attributes);
                }
            }
            return 0;
        }

        public static int DrawGraph(int x, int y, int grHandle, int transFlag)
        {
            Bitmap bitmap = Graph(grHandle);
            if (bitmap == null)
            {
                return -1;
            }
            return DrawGraphTo(grHandle, transFlag, new Point(x, y), new Point(x + bitmap.Width, y), new Point(x, y + bitmap.Height));
        }

        public static int DrawTurnGraph(int x, int y, int grHandle, int transFlag)
        {
            Bitmap bitmap = Graph(grHandle);
            if (bitmap == null)
            {
                return -1;
            }
            return DrawGraphTo(grHandle, transFlag, new Point(x + bitmap.Width, y), new Point(x, y), new Point(x + bitmap.Width, y + bitmap.Height));
        }

        public static int DrawExtendGraph(int x1, int y1, int x2, int y2, int grHandle, int transFlag)
        {
            return DrawGraphTo(grHandle, transFlag, new Point(x1, y1), new Point(x2, y1), new Point(x1, y2));
        }

        public static int DrawRotaGraph(int x, int y, double extRate, double angle, int grHandle, int transFlag, int turnFlag)
        {
            Bitmap bitmap = Graph(grHandle);
            if (bitmap == null)
            {
                return -1;
            }
            Matrix old = Target.Transform;
            Target.TranslateTransform(x, y);
            Target.RotateTransform((float)(angle * 180 / Math.PI));
            Target.ScaleTransform((float)(turnFlag == FALSE ? extRate : -extRate), (float)extRate);
            int halfX = bitmap.Width / 2;
            int halfY = bitmap.Height / 2;
            int result = DrawGraphTo(grHandle, transFlag, new Point(-halfX, -halfY), new Point(bitmap.Width - halfX, -halfY), new Point(-halfX, bitmap.Height - halfY));
            Target.Transform = old;
            old.Dispose();
            return result;
        }

        /// <summary>
        /// Colours are taken as RGB; the alpha comes from the blend mode and parameter.
        /// </summary>
        private static Color ToColor(int color)
        {
            return Color.FromArgb(Opacity, Color.FromArgb(color));
        }

        public static int DrawLine(int x1, int y1, int x2, int y2, int color, int thickness)
        {
            using (Pen pen = new Pen(ToColor(color), thickness))
            {
                Target.DrawLine(pen, x1, y1, x2, y2);
            }
            return 0;
        }

        public static int DrawBox(int x1, int y1, int x2, int y2, int color, int fillFlag)
        {
            if (fillFlag != FALSE)
            {
                using (SolidBrush brush = new SolidBrush(ToColor(color)))
                {
                    Target.FillRectangle(brush, x1, y1, x2 - x1, y2 - y1);
                }
            }
            else
            {
                using (Pen pen = new Pen(ToColor(color)))
                {
                    Target.DrawRectangle(pen, x1, y1, x2 - x1 - 1, y2 - y1 - 1);
                }
            }
            return 0;
        }

        public static int DrawCircle(int x, int y, int r, int color, int fillFlag)
        {
            if (fillFlag != FALSE)
            {
                using (SolidBrush brush = new SolidBrush(ToColor(color)))
                {
                    Target.FillEllipse(brush, x - r, y - r, r * 2, r * 2);
                }
            }
            else
            {
                using (Pen pen = new Pen(ToColor(color)))
                {
                    Target.DrawEllipse(pen, x - r, y - r, r * 2, r * 2);
                }
            }
            return 0;
        }

        #endregion

        #region text

        private static readonly FontEntry DEFAULT_FONT = new FontEntry { Font = new Font(FontFamily.GenericSansSerif, 16, GraphicsUnit.Pixel) };

        public static int CreateFontToHandle(string fontName, int size, int thick, int fontType)
        {
            return CreateFontToHandle(fontName, size, thick, fontType, -1, -1, FALSE);
        }

        public static int CreateFontToHandle(string fontName, int size, int thick, int fontType, int charSet, int edgeSize, int italic)
        {
            FontStyle style = italic != FALSE ? FontStyle.Italic : FontStyle.Regular;
            FontFamily family = fontName == null ? FontFamily.GenericSansSerif : new FontFamily(fontName);
            int handle = s_nextHandle++;
            // thick and charSet are ignored, so every font has regular weight, and an edge is
            // always one pixel wide whatever edgeSize says; DxLib applies all three.
            s_fonts[handle] = new FontEntry
            {
                Font = new Font(family, size > 0 ? size : 16, style, GraphicsUnit.Pixel),
                // Font types 1 and 3 are the edged ones.
                Edge = fontType > 0 && (fontType & 1) != 0,
            };
            return handle;
        }

        public static int DeleteFontToHandle(int fontHandle)
        {
            FontEntry entry;
            if (!s_fonts.TryGetValue(fontHandle, out entry))
            {
                return -1;
            }
            s_fonts.Remove(fontHandle);
            entry.Font.Dispose();
            return 0;
        }

        private static FontEntry FontOf(int fontHandle)
        {
            FontEntry entry;
            return s_fonts.TryGetValue(fontHandle, out entry) ? entry : DEFAULT_FONT;
        }

        private static int DrawText(int x, int y, string text, int color, FontEntry font, int edgeColor)
        {
            if (font.Edge)
            {
                using (SolidBrush edge = new SolidBrush(ToColor(edgeColor)))
                {
                    foreach (Point p in new[] { new Point(-1, 0), new Point(1, 0), new Point(0, -1), new Point(0, 1) })
                    {
                        Target.DrawString(text, font.Font, edge, x + p.X, y + p.Y, StringFormat.GenericTypographic);
                    }
                }
            }
            using (SolidBrush brush = new SolidBrush(ToColor(color)))
            {
                Target.DrawString(text, font.Font, brush, x, y, StringFormat.GenericTypographic);
            }
            return 0;
        }

        public static int DrawString(int x, int y, string str, int color, int edgeColor)
        {
            return DrawText(x, y, str, color, DEFAULT_FONT, edgeColor);
        }

        public static int DrawStringToHandle(int x, int y, string str, int color, int fontHandle, int edgeColor)
        {
            return DrawText(x, y, str, color, FontOf(fontHandle), edgeColor);
        }

        private static int StringWidth(string str, FontEntry font)
        {
            using (Bitmap bitmap = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                return (int)Math.Ceiling(g.MeasureString(str, font.Font, PointF.Empty, StringFormat.GenericTypographic).Width);
            }
        }

        public static int GetDrawStringWidth(string str, int strLen)
        {
            // strLen is ignored and the whole string is measured; DxLib measures only the first
            // strLen characters.
            return StringWidth(str, DEFAULT_FONT);
        }

        public static int GetDrawStringWidthToHandle(string str, int strLen, int fontHandle)
        {
            return StringWidth(str, FontOf(fontHandle));
        }

        #endregion

        #region input

        /// <summary>
        /// Fills the caller's 256-byte buffer, from the element passed as keyStateBuf, with a
        /// nonzero byte for each held key, by DirectInput key code.
        /// </summary>
        public static unsafe int GetHitKeyStateAll(out byte keyStateBuf)
        {
            keyStateBuf = 0;
            fixed (byte* buffer = &keyStateBuf)
            {
                for (int i = 0; i < s_keyState.Length; ++i)
                {
                    buffer[i] = s_keyState[i];
                }
            }
            return 0;
        }

        public static int GetMouseInput()
        {
            return s_mouseInput;
        }

        public static int GetMousePoint(out int x, out int y)
        {
            x = s_mouseX;
            y = s_mouseY;
            return 0;
        }

        /// <summary>
        /// Holds or releases a key by DirectInput key code, as the window does on a key event.
        /// </summary>
        public static void SetHitKeyState(int keyCode, bool held)
        {
            s_keyState[keyCode] = (byte)(held ? 1 : 0);
        }

        /// <summary>
        /// Sets the held mouse buttons (1 left, 2 right, 4 middle), as the window does on a click.
        /// </summary>
        public static void SetMouseInput(int mouseInput)
        {
            s_mouseInput = mouseInput;
        }

        public static int SetMousePoint(int pointX, int pointY)
        {
            // Only the stored position changes; DxLib also moves the system mouse cursor.
            s_mouseX = pointX;
            s_mouseY = pointY;
            return 0;
        }

        #endregion

        #region sound

        private static int LoadSound(string fileName)
        {
            if (!System.IO.File.Exists(fileName))
            {
                return -1;
            }
            int handle = s_nextHandle++;
            s_sounds[handle] = new Sound();
            return handle;
        }

        private static Sound SoundOf(int handle)
        {
            Sound sound;
            // An unknown handle gets a fresh throwaway Sound, so setting it is lost and reading it
            // gives the defaults; DxLib returns -1 for an invalid handle instead.
            return s_sounds.TryGetValue(handle, out sound) ? sound : new Sound();
        }

        public static int LoadSoundMem(string fileName)
        {
            return LoadSound(fileName);
        }

        public static int LoadMusicMem(string fileName)
        {
            return LoadSound(fileName);
        }

        public static int PlaySoundMem(int soundHandle, int playType, int topPositionFlag)
        {
            // playType and topPositionFlag are ignored, and Playing stays set until a stop call.
            // CheckSoundMem therefore keeps returning 1 after a one-shot sound would have finished
            // in DxLib.
            SoundOf(soundHandle).Playing = true;
            return 0;
        }

        public static int PlayMusicMem(int musicHandle, int playType)
        {
            SoundOf(musicHandle).Playing = true;
            return 0;
        }

        public static int StopSoundMem(int soundHandle)
        {
            SoundOf(soundHandle).Playing = false;
            return 0;
        }

        public static int StopMusicMem(int musicHandle)
        {
            SoundOf(musicHandle).Playing = false;
            return 0;
        }

        public static int CheckSoundMem(int soundHandle)
        {
            return SoundOf(soundHandle).Playing ? 1 : 0;
        }

        public static int CheckMusicMem(int musicHandle)
        {
            return SoundOf(musicHandle).Playing ? 1 : 0;
        }

        public static int GetVolumeSoundMem(int soundHandle)
        {
            return SoundOf(soundHandle).Volume;
        }

        public static int SetVolumeSoundMem(int volume, int soundHandle)
        {
            SoundOf(soundHandle).Volume = volume;
            return 0;
        }

        public static int SetVolumeMusicMem(int volume, int musicHandle)
        {
            SoundOf(musicHandle).Volume = volume;
            return 0;
        }

        public static int GetPanSoundMem(int soundHandle)
        {
            return SoundOf(soundHandle).Pan;
        }

        public static int SetPanSoundMem(int panPal, int soundHandle)
        {
            SoundOf(soundHandle).Pan = panPal;
            return 0;
        }

        #endregion

        public static int GetRand(int randMax)
        {
            return s_random.Next(randMax + 1);
        }
    }
}
