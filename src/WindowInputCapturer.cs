/*
 * Hooks the game window's message stream so the window keeps receiving all keys and so left mouse
 * button presses and releases are caught. Initialize attaches an instance to the window handle and
 * keeps it in a static field. WndProc then sets static down and up flags as messages arrive, and
 * GetMouseLeftBtnPressState turns them into a pressed state that lasts at least 11 calls. Dispose
 * detaches from the handle.
 */
using System;
using System.Windows.Forms;

namespace ChineseCheckersGame
{    
    /// <summary>
    /// 「視窗輸入擷取器」類別
    /// </summary>
    public sealed class WindowInputCapturer : NativeWindow, IDisposable
    {

        /// <summary>
        /// All input state is static, so every instance shares it.
        /// </summary>
        static WindowInputCapturer wc = null;
        static bool bBtnPress = false;
        static bool bUp = false;
        static bool bDown = false;
        /// <summary>
        /// Number of polls a press is held after a down message before a pending up can clear it.
        /// </summary>
        static int PressDuration = 10;


        // create a new instance of a WindowInputCapture class which will intercept
        // user input...
        public static void Initialize(IntPtr windowHandle)
        {
            wc = new WindowInputCapturer(windowHandle);
        }

        /// <summary>
        /// 視窗訊息列舉值
        /// </summary>
        private enum WindowMessages
        {
            /// <summary>
            /// 偵測使用者是否按壓到方向鍵的WM_GETDLGCODE訊息
            /// </summary>
            WM_GETDLGCODE = 0x0087,
            /// <summary>
            /// 按下按鍵的WM_KEYDOWN訊息
            /// </summary>
            WM_KEYDOWN = 0x0100,
            /// <summary>
            /// 放開按鍵的WM_KEYUP訊息
            /// </summary>
            WM_KEYUP = 0x0101,
            /// <summary>
            /// 按下按鍵產生可列印文字的WM_CHAR訊息
            /// </summary>
            WM_CHAR = 0x0102,
            /// <summary>
            /// 擁有IME模式的按鍵所產生的WM_UNICHAR訊息
            /// </summary>
            WM_UNICHAR = 0x0109,
            /// <summary>
            /// 游標移動的WM_MOUSEMOVE訊息
            /// </summary>
            WM_MOUSEMOVE = 0x0200,
            /// <summary>
            /// 按下滑鼠左鍵的WM_LBUTTONDOWN訊息
            /// </summary>
            WM_LBUTTONDOWN = 0x0201,
            /// <summary>
            /// 放開滑鼠左鍵的WM_LBUTTONUP訊息
            /// </summary>
            WM_LBUTTONUP = 0x0202,
            /// <summary>
            /// 按下滑鼠右鍵的WM_RBUTTONDOWN訊息
            /// </summary>
            WM_RBUTTONDOWN = 0x0204,
            /// <summary>
            /// 放開滑鼠右鍵的WM_RBUTTONUP訊息
            /// </summary>
            WM_RBUTTONUP = 0x0205,
            /// <summary>
            /// 按下滑鼠中鍵的WM_MBUTTONDOWN訊息
            /// </summary>
            WM_MBUTTONDOWN = 0x0207,
            /// <summary>
            /// 放開滑鼠中鍵的WM_MBUTTONUP訊息
            /// </summary>
            WM_MBUTTONUP = 0x0208,
            /// <summary>
            /// 滑鼠滾輪的WM_MOUSEWHEEL訊息
            /// </summary>
            WM_MOUSEWHEEL = 0x020A,
            /// <summary>
            /// 按下滑鼠功能鍵的WM_XBUTTONDOWN訊息
            /// </summary>
            WM_XBUTTONDOWN = 0x020B,
            /// <summary>
            /// 放開滑鼠功能鍵的WM_XBUTTONUP訊息
            /// </summary>
            WM_XBUTTONUP = 0x020C,
            /// <summary>
            /// 滑鼠橫向滾輪翻轉的WM_MOUSEHWHEEL訊息
            /// </summary>
            WM_MOUSEHWHEEL = 0x020E,
        }

        /// <summary>
        /// DLGC_WANTCHARS識別碼
        /// </summary>
        private const int DLGC_WANTCHARS = 0x0080; // (128)

        /// <summary>
        /// DLGC_WANTALLKEYS識別碼
        /// </summary>
        private const int DLGC_WANTALLKEYS = 0x0004; // (4)

        /// <summary>
        /// 表示該物件是否被釋放的旗標
        /// </summary>
        private bool disposed = false;
        /* No finalizer/destructor is required since we're explicitly releasing */

        /// <summary>
        /// 建構子(Constructor)
        /// </summary>
        /// <param name="windowHandle">視窗代碼(Handle)</param>
        public WindowInputCapturer(IntPtr windowHandle)
        {
            // AssignHandle subclasses the existing window so that its messages pass through
            // WndProc.
            this.AssignHandle(windowHandle);
        }

        /// <summary>
        /// 「釋放資源」方法
        /// </summary>
        public void Dispose()
        {
            // The flag makes repeated Dispose calls do nothing after the first release.
            if (!disposed)
            {
                this.ReleaseHandle();

                disposed = true;
            }
        }

        /// <summary>
        /// 當執行環境使用視窗來回應視窗訊息(Message)時執行的方法
        /// </summary>
        /// <param name="message">該訊息(Message)</param>
        protected override void WndProc(ref Message message)
        {
            // Default handling runs first so that the WM_GETDLGCODE result can be extended rather
            // than replaced.
            base.WndProc(ref message);
            switch (message.Msg)
            {
                case (int)WindowMessages.WM_GETDLGCODE:
                    // The result is widened to match the pointer size; on 64-bit, IntPtr.ToInt32
                    // can overflow, so a long is used there.
                    if (WindowInputCapturer.Is32Bit)
                    {
                        int dlgCodePtr32 = message.Result.ToInt32();
                        // Adding DLGC_WANTALLKEYS and DLGC_WANTCHARS asks Windows to deliver all
                        // key and character messages to this window instead of using them for
                        // dialog navigation.
                        dlgCodePtr32 = dlgCodePtr32 | DLGC_WANTALLKEYS | DLGC_WANTCHARS;
                        message.Result = new IntPtr(dlgCodePtr32);
                    }
                    else
                    {
                        long dlgCodePtr64 = message.Result.ToInt64();
                        dlgCodePtr64 = dlgCodePtr64 | DLGC_WANTALLKEYS | DLGC_WANTCHARS;
                        message.Result = new IntPtr(dlgCodePtr64);
                    }
                    break;
                case (int)WindowMessages.WM_KEYDOWN:
                    break;
                case (int)WindowMessages.WM_KEYUP:
                    break;
                case (int)WindowMessages.WM_CHAR:
                    break;
                case (int)WindowMessages.WM_MOUSEMOVE:
                    break;
                case (int)WindowMessages.WM_LBUTTONDOWN:
                    // Messages only set flags; GetMouseLeftBtnPressState consumes them on the
                    // game's polling schedule.
                    bDown = true;
                    break;
                case (int)WindowMessages.WM_LBUTTONUP:
                    bUp = true;
                    break;
                case (int)WindowMessages.WM_XBUTTONDOWN:
                    // Extract the upper 16 bits.
                    short xDownButton = (short)((message.WParam.ToInt32() >> 16) & 0xffff);
                    break;
                case (int)WindowMessages.WM_XBUTTONUP:
                    // Extract the upper 16 bits.
                    short xUpButton = (short)((message.WParam.ToInt32() >> 16) & 0xffff);
                    break;
                case (int)WindowMessages.WM_MOUSEWHEEL:
                    int wheelMouse = (int)message.WParam.ToInt64();
                    break;
                default:
                    break;
            }

        }

        /// <summary>
        /// 使用環境是否為32位元的「Is 32-Bit」屬性(Property)
        /// </summary>
        private static bool Is32Bit
        {
            // IntPtr is 4 bytes in a 32-bit process and 8 in a 64-bit one.
            get { return IntPtr.Size == 4; }
        }

        /// <summary>
        /// Works as a latch: a down message turns the press on and restarts a 10-call hold, and
        /// only after the hold runs out can an up message turn it off. For example, with a quick
        /// click seen before call 1, call 1 sets the press and a hold of 10, calls 2 to 11 count
        /// the hold to 0, and call 12 sees the up and returns false, so the press reads true 11
        /// times. A new down during the hold restarts it.
        /// </summary>
        public static bool GetMouseLeftBtnPressState()
        {
            if (bDown)
            {
                bBtnPress = true;
                bDown = false;
                PressDuration = 10;
            }
            else if (PressDuration > 0)
                PressDuration--;
            else if (bUp)
            {
                bBtnPress = false;
                bUp = false;
            }
            // Each call that reports a press also writes it to the console.
            if(bBtnPress)
            Console.WriteLine(bBtnPress);

            return bBtnPress;
        }
    }
}
