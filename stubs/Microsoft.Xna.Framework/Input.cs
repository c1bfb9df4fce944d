// Stand-in for XNA 4.0's input (Microsoft.Xna.Framework.Input): the pointer and the keys of the
// game's window; no game pad exists here, so every pad reads as disconnected.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.Xna.Framework.Input
{
    public enum ButtonState
    {
        Released,
        Pressed
    }

    public enum Keys
    {
        Escape = 27,
        P = 80
    }

    public static class Keyboard
    {
        // The keys held down on the newest game's window.
        internal static HashSet<Keys> held = new HashSet<Keys>();

        /// <summary>
        /// Only keys reported by the game window's KeyDown and KeyUp events appear here, so a key
        /// released after the window loses focus stays held. XNA reads the keyboard even when the
        /// window is not focused.
        /// </summary>
        public static KeyboardState GetState()
        {
            return new KeyboardState(new List<Keys>(held).ToArray());
        }
    }

    public struct KeyboardState
    {
        readonly Keys[] pressed;

        internal KeyboardState(Keys[] pressed)
        {
            this.pressed = pressed;
        }

        public bool IsKeyDown(Keys key)
        {
            return System.Array.IndexOf(GetPressedKeys(), key) >= 0;
        }

        public Keys[] GetPressedKeys()
        {
            return pressed ?? new Keys[0];
        }
    }

    public static class Mouse
    {
        internal static Form window;

        /// <summary>The pointer's position in the game window, and its left button.</summary>
        public static MouseState GetState()
        {
            Point position = window.PointToClient(Control.MousePosition);
            return new MouseState(position.X, position.Y,
                (Control.MouseButtons & MouseButtons.Left) != 0 ? ButtonState.Pressed : ButtonState.Released);
        }

        public static void SetPosition(int x, int y)
        {
            Point position = window.PointToScreen(new Point(x, y));
            if (Control.MousePosition != position)
                System.Windows.Forms.Cursor.Position = position;
        }
    }

    public struct MouseState
    {
        internal MouseState(int x, int y, ButtonState leftButton) : this()
        {
            X = x;
            Y = y;
            LeftButton = leftButton;
        }

        public int X { get; private set; }
        public int Y { get; private set; }
        public ButtonState LeftButton { get; private set; }
    }

    public static class GamePad
    {
        public static GamePadState GetState(PlayerIndex playerIndex)
        {
            return new GamePadState();
        }
    }

    public struct GamePadState
    {
        public GamePadState(GamePadThumbSticks thumbSticks, GamePadTriggers triggers, GamePadButtons buttons, GamePadDPad dPad) : this()
        {
            ThumbSticks = thumbSticks;
            Triggers = triggers;
            Buttons = buttons;
            DPad = dPad;
        }

        public GamePadThumbSticks ThumbSticks { get; private set; }
        public GamePadTriggers Triggers { get; private set; }
        public GamePadButtons Buttons { get; private set; }
        public GamePadDPad DPad { get; private set; }

        public static bool operator ==(GamePadState a, GamePadState b) { return a.Equals(b); }
        public static bool operator !=(GamePadState a, GamePadState b) { return !a.Equals(b); }
        public override bool Equals(object obj) { return base.Equals(obj); }
        public override int GetHashCode() { return base.GetHashCode(); }
    }

    public struct GamePadThumbSticks
    {
        public Vector2 Left { get; private set; }
    }

    public struct GamePadTriggers
    {
    }

    public struct GamePadButtons
    {
        public ButtonState Back { get; private set; }
        public ButtonState Y { get; private set; }
    }

    public struct GamePadDPad
    {
        public ButtonState Up { get; private set; }
        public ButtonState Down { get; private set; }
        public ButtonState Left { get; private set; }
        public ButtonState Right { get; private set; }
    }
}
