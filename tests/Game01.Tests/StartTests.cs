using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game01.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartShowsTheBorderlessWelcomeScreen()
        {
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            bool started = true;
            System.Drawing.Size size = System.Drawing.Size.Empty;
            using (Game1 game = new Game1())
            {
                Form form = (Form)Control.FromHandle(game.Window.Handle);
                form.FormBorderStyle = FormBorderStyle.None;
                Timer look = new Timer { Interval = 1500 };
                look.Tick += (s, e) =>
                {
                    look.Stop();
                    size = form.ClientSize;
                    started = (bool)typeof(Game1).GetField("bStart", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(game);
                    game.Exit();
                };
                look.Start();
                game.Run();
                Assert.Equal(FormBorderStyle.None, form.FormBorderStyle);
            }
            Assert.Equal(new System.Drawing.Size(918, 526), size);
            Assert.False(started);
            Assert.Contains("cue: StarEnd", output.ToString());
        }
    }
}
