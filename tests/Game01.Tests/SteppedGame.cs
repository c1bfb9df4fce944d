using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ChineseCheckersGame;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

namespace Game01.Tests
{
    /// <summary>
    /// Game1 as Program.cs builds it, set up as the stand-in's Run does and then stepped a frame at a
    /// time through its own Update and Draw. Clicks and keys are handed to the window's own handlers.
    /// </summary>
    class SteppedGame : Game1
    {
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
        public readonly Form Form;
        public readonly StringWriter Output = new StringWriter();
        public bool Exited;

        public SteppedGame()
        {
            Form = (Form)Control.FromHandle(Window.Handle);
            Form.FormBorderStyle = FormBorderStyle.None;
            Console.SetOut(Output);
            // Frames stops stepping once this is set, so no Update or Draw runs after Exit.
            Exiting += (s, e) => Exited = true;
            // Run is never called, so the device settings, Initialize and showing the form are
            // done by hand here.
            graphics.ApplyChanges();
            Initialize();
            Form.Show();
            // The welcome screen is drawn, and a press that an earlier game left behind runs out.
            Frames(1);
            FramesUntil(() => !CurrentPressState);
        }

        public static object Field(object owner, string name)
        {
            // Private fields of Game1 are not found through a subclass type, so a game instance is
            // always looked up on typeof(Game1).
            Type type = owner as Type ?? (owner is Game1 ? typeof(Game1) : owner.GetType());
            // A Type owner means a static field, read with a null target.
            return type.GetField(name, Any).GetValue(owner is Type ? null : owner);
        }

        public T Get<T>(string name) { return (T)Field(this, name); }
        public T Sprite<T>(string name) { return (T)Field(Field(this, "mySprite"), name); }
        public List<string>[] WordList { get { return Get<List<string>[]>("WordList"); } }
        /// <summary>
        /// Counts whole lines only; \r? because WriteLine ends lines with \r\n and a multiline $
        /// matches only before \n.
        /// </summary>
        public int Cues(string name) { return Regex.Matches(Output.ToString(), "^cue: " + name + "\r?$", RegexOptions.Multiline).Count; }

        public void Frames(int count)
        {
            for (int i = 0; i < count && !Exited; i++)
            {
                // Pumps pending window messages so the form and pointer position are current
                // before Update.
                Application.DoEvents();
                // Every frame is stepped as a fixed 16 ms.
                GameTime time = new GameTime(TimeSpan.FromMilliseconds(16));
                Update(time);
                if (!Exited)
                    Draw(time);
            }
        }

        /// <summary>The pictures are gone: the next word comes.</summary>
        public void NextWord()
        {
            object sprite = Field(this, "mySprite");
            sprite.GetType().GetField("bNextWord").SetValue(sprite, true);
            Frames(1);
        }

        public void FramesUntil(Func<bool> done, int most = 600)
        {
            for (int i = 0; i < most && !done(); i++)
                Frames(1);
            // Checked again after the loop so a stall fails with a message.
            Assert.True(done(), "not reached in " + most + " frames");
        }

        public void PointAt(float x, float y)
        {
            // Cursor.Position is in screen coordinates, hence the conversion from the form's
            // client point.
            System.Windows.Forms.Cursor.Position = Form.PointToScreen(new System.Drawing.Point((int)x, (int)y));
        }

        /// <summary>Hands the left button's press or release to the window's input capturer.</summary>
        public void Button(bool down)
        {
            // The standard left-button-down or -up window message, chosen by down.
            Message message = Message.Create(Form.Handle, down ? 0x0201 : 0x0202, IntPtr.Zero, IntPtr.Zero);
            // Goes to the capturer's window through its own WndProc, as Windows would deliver it.
            Send(Field(typeof(WindowInputCapturer), "wc"), typeof(WindowInputCapturer), message);
        }

        /// <summary>Moves the real pointer over the point, presses and lets go, and lets the press run out.</summary>
        public void Click(float x, float y)
        {
            PointAt(x, y);
            Button(true);
            Button(false);
            // Twelve frames outlast the eleven pressed reads of one press, so the next click
            // starts fresh.
            Frames(12);
        }

        public void KeyDown(Keys key)
        {
            Send(Form, typeof(Form), Message.Create(Form.Handle, 0x0100, (IntPtr)key, IntPtr.Zero));
        }

        static void Send(object window, Type type, Message message)
        {
            // WndProc takes its Message by ref, so it is found by the by-ref parameter type.
            type.GetMethod("WndProc", Any, null, new[] { typeof(Message).MakeByRefType() }, null).Invoke(window, new object[] { message });
        }

        public void ClickStart()
        {
            Click(302 + 10, 347 + 10);
            // Clicks go to the pictures only once they have finished growing.
            FramesUntil(() => Sprite<bool>("bShowfinish"));
        }

        public void ClickPicture(int number)
        {
            float[,] point = Sprite<float[,]>("point");
            Click(point[number, 0], point[number, 1]);
        }

        public void ClickClose()
        {
            Texture2D close = Content.Load<Texture2D>("close");
            // The close button sits 30 px in from the right and top edges; +5 puts the click
            // inside it.
            Click(graphics.PreferredBackBufferWidth - close.Width - 30 + 5, 30 + 5);
        }

        public void ClickOnScoreboard(string button)
        {
            // Button positions are top-left corners; +10 clicks inside.
            Vector2 at = (Vector2)Field(Field(this, "myScoreboard"), button);
            Click(at.X + 10, at.Y + 10);
        }

        /// <summary>The words whose pictures are shown, in their places.</summary>
        public string[] Pictures()
        {
            Texture2D[] shown = Get<Texture2D[]>("myTexture");
            string[] names = new string[shown.Length];
            foreach (string[] group in (string[][])Field(typeof(Game1), "Words"))
                foreach (string word in group)
                    for (int i = 0; i < shown.Length; i++)
                        if (ReferenceEquals(shown[i], Content.Load<Texture2D>(word)))
                            names[i] = word;
            return names;
        }
    }
}
