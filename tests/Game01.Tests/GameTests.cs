/*
 * Tests that drive Game1 through its welcome screen, play and scoreboard and check what each
 * screen does. One test runs the game's own loop with a timer that looks at the window and then
 * exits; the rest use SteppedGame, which steps Update and Draw by hand and hands clicks and keys
 * to the window handlers. Sounds are checked by counting the "cue: NAME" lines that the stub audio
 * writes to the console. The tests share the console, the real mouse pointer and the best-score
 * file, so they run one at a time. The constructor saves the best-score file and Dispose puts it
 * back.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ChineseCheckersGame;
using Microsoft.Xna.Framework;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game01.Tests
{
    /// <summary>Each test leaves the best-score file as it found it.</summary>
    public class GameTests : IDisposable
    {
        /// <summary>
        /// The best-score file that the scoreboard reads and writes, and that one test deletes and
        /// overwrites.
        /// </summary>
        readonly string file = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\Wind Match\\game.txt";
        readonly string kept;

        public GameTests()
        {
            // Null means there was no file, so Dispose deletes whatever file the test made rather
            // than writing one back.
            kept = File.Exists(file) ? File.ReadAllText(file) : null;
        }

        public void Dispose()
        {
            if (kept == null)
                File.Delete(file);
            else
                File.WriteAllText(file, kept);
        }

        /// <summary>
        /// This test runs the game's real loop, with no SteppedGame.
        /// </summary>
        [Fact]
        public void StartShowsTheBorderlessWelcomeScreen()
        {
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            // This starts true, so the test fails unless the timer really read bStart as false.
            bool started = true;
            System.Drawing.Size size = System.Drawing.Size.Empty;
            using (Game1 game = new Game1())
            {
                Form form = (Form)Control.FromHandle(game.Window.Handle);
                form.FormBorderStyle = FormBorderStyle.None;
                // This is the Windows Forms timer, so its Tick runs on the thread that Run pumps
                // messages on. The 1500 ms give the welcome screen time to appear before the form
                // is measured and Exit ends Run.
                Timer look = new Timer { Interval = 1500 };
                look.Tick += (s, e) =>
                {
                    look.Stop();
                    size = form.ClientSize;
                    started = (bool)SteppedGame.Field(game, "bStart");
                    game.Exit();
                };
                look.Start();
                game.Run();
                Assert.Equal(FormBorderStyle.None, form.FormBorderStyle);
            }
            // 918 by 526 is the window's client size before Start is pressed, the same size the
            // cursor test divides by.
            Assert.Equal(new System.Drawing.Size(918, 526), size);
            Assert.False(started);
            // The StarEnd cue has already played on the welcome screen.
            Assert.Contains("cue: StarEnd", output.ToString());
        }

        /// <summary>
        /// Close on the welcome screen exits without ever setting bStart.
        /// </summary>
        [Fact]
        public void CloseOnTheWelcomeScreenEndsTheGame()
        {
            using (SteppedGame game = new SteppedGame())
            {
                game.ClickClose();
                Assert.True(game.Exited);
                Assert.False(game.Get<bool>("bStart"));
            }
        }

        [Fact]
        public void StartGoesFullScreenAndGrowsFivePicturesUnderTheWord()
        {
            using (SteppedGame game = new SteppedGame())
            {
                game.ClickStart();
                // After Start the window covers the whole primary screen, and the back buffer's
                // viewport takes that width.
                Assert.Equal(Screen.PrimaryScreen.Bounds, game.Form.Bounds);
                Assert.Equal(Screen.PrimaryScreen.Bounds.Width, game.GraphicsDevice.Viewport.Width);
                Assert.Equal(0, game.Get<int>("Group_num"));
                Assert.Equal(1, game.Cues("play"));
                string word = game.Get<string>("ReadWord");
                string[] pictures = game.Pictures();
                // The slot named by RightNum shows the word being read out, and all five pictures
                // come from the first group's words still left.
                Assert.Equal(word, pictures[game.Sprite<int>("RightNum")]);
                Assert.Equal(5, pictures.Distinct().Count());
                Assert.All(pictures, picture => Assert.Contains(picture, game.WordList[0]));
                // The word's own cue, named in lower case, plays a few frames later.
                game.Frames(5);
                Assert.Equal(1, game.Cues(word.ToLower()));
            }
        }

        [Fact]
        public void ARightAnswerScoresTenAndAWrongOneNothing()
        {
            using (SteppedGame game = new SteppedGame())
            {
                game.ClickStart();
                string word = game.Get<string>("ReadWord");
                game.ClickPicture(game.Sprite<int>("RightNum"));
                Assert.Equal(10, game.Get<int>("score"));
                Assert.Equal(1, game.Cues("right"));
                Assert.True(game.Sprite<bool>("bShowlight"));
                Assert.DoesNotContain(word, game.WordList[0]);
                game.FramesUntil(() => game.Get<string>("ReadWord") != word && game.Sprite<bool>("bShowfinish"));

                word = game.Get<string>("ReadWord");
                // Adding 1 mod 5 always picks another slot: RightNum 4 gives slot 0. A wrong
                // answer plays "wrong" and leaves the score at 10, but it still takes the word out
                // of the list.
                game.ClickPicture((game.Sprite<int>("RightNum") + 1) % 5);
                Assert.Equal(10, game.Get<int>("score"));
                Assert.Equal(1, game.Cues("wrong"));
                Assert.DoesNotContain(word, game.WordList[0]);

                // A click during the glow changes neither the answer nor the score.
                game.ClickPicture(game.Sprite<int>("RightNum"));
                // bClickRight stays false, so the click during the glow was not taken as an
                // answer.
                Assert.False(game.Sprite<bool>("bClickRight"));
                Assert.Equal(10, game.Get<int>("score"));
            }
        }

        [Fact]
        public void CloseDuringPlayShowsTheScoreboardAndKeepsTheBestScore()
        {
            // With no file, the best score becomes this game's score of 10.
            File.Delete(file);
            using (SteppedGame game = new SteppedGame())
            {
                game.ClickStart();
                game.ClickPicture(game.Sprite<int>("RightNum"));
                game.ClickClose();
                object scoreboard = game.Get<object>("myScoreboard");
                Assert.True(game.Get<bool>("bStop"));
                // This is the second StarEnd: the first played on the welcome screen.
                Assert.Equal(2, game.Cues("StarEnd"));
                Assert.Equal(10, (int)SteppedGame.Field(scoreboard, "myScore"));
                Assert.Equal("10", File.ReadAllText(file).Trim());
                Assert.Equal(10, (int)SteppedGame.Field(scoreboard, "MaxScore"));

                // A higher stored score of 50 is kept in the file, and the scoreboard takes it up
                // after one frame.
                File.WriteAllText(file, "50\n");
                game.Frames(1);
                Assert.Equal("50", File.ReadAllText(file).Trim());
                Assert.Equal(50, (int)SteppedGame.Field(scoreboard, "MaxScore"));

                // A lower stored score of 5 is written over with this game's 10.
                File.WriteAllText(file, "5\n");
                game.Frames(1);
                Assert.Equal("10", File.ReadAllText(file).Trim());
            }
        }

        [Fact]
        public void AgainStartsANewGameAndExitEndsIt()
        {
            using (SteppedGame game = new SteppedGame())
            {
                game.ClickStart();
                game.ClickPicture(game.Sprite<int>("RightNum"));
                game.ClickClose();
                // Replay clears bStop and the score and plays "play" again. It also refills the
                // word lists to 128 words, although one word was answered.
                game.ClickOnScoreboard("ReplayPos");
                Assert.False(game.Get<bool>("bStop"));
                Assert.Equal(0, game.Get<int>("score"));
                Assert.Equal(2, game.Cues("play"));
                Assert.Equal(128, game.WordList.Sum(group => group.Count));

                game.ClickClose();
                // Exit on the scoreboard ends the game.
                game.ClickOnScoreboard("Exitpos");
                Assert.True(game.Exited);
            }
        }

        [Fact]
        public void EscapeEndsTheGameFromEveryScreen()
        {
            // Screen 0 is the welcome screen, 1 is play and 2 is the scoreboard.
            foreach (int screen in new[] { 0, 1, 2 })
            {
                using (SteppedGame game = new SteppedGame())
                {
                    if (screen >= 1)
                        game.ClickStart();
                    if (screen == 2)
                        game.ClickClose();
                    // The key goes to the form as a key-down message, and the exit comes in the
                    // next frame's Update.
                    game.KeyDown(Keys.Escape);
                    game.Frames(1);
                    Assert.True(game.Exited, "screen " + screen);
                }
            }
        }

        [Fact]
        public void CursorFollowsThePointerAndCastsTheRayThroughIt()
        {
            using (SteppedGame game = new SteppedGame())
            {
                // The point is in client coordinates of the window, which is still 918 by 526.
                game.PointAt(230, 400);
                game.Frames(1);
                Cursor cursor = game.Get<Cursor>("cursor");
                Assert.Equal(new Vector2(230, 400), cursor.Position);
                // With identity matrices the ray starts at the pointer in -1 to 1 device
                // coordinates, with y upward. For x, 230/918*2-1 is about -0.4989, and for y,
                // 1-400/526*2 is about -0.5209. The ray points along +z.
                Ray ray = cursor.CalculateCursorRay(Matrix.Identity, Matrix.Identity);
                Assert.Equal(230f / 918 * 2 - 1, ray.Position.X, 4);
                Assert.Equal(1 - 400f / 526 * 2, ray.Position.Y, 4);
                Assert.Equal(0, ray.Position.Z, 4);
                Assert.Equal(new[] { 0f, 0f, 1f }, new[] { ray.Direction.X, ray.Direction.Y, ray.Direction.Z });
            }
        }

        [Fact]
        public void APressHoldsForTenFramesAndEndsAfterTheButtonIsLetGo()
        {
            using (SteppedGame game = new SteppedGame())
            {
                // With the button already let go, the press still reads true on eleven calls in a
                // row and false after that. No frames run between the calls.
                game.Button(true);
                game.Button(false);
                int held = 0;
                for (; WindowInputCapturer.GetMouseLeftBtnPressState(); held++) { }
                Assert.Equal(11, held);

                // While the button is held, the press reads true on every call, here 30 of them,
                // and it reads false on the first call after release.
                game.Button(true);
                for (int frame = 0; frame < 30; frame++)
                    Assert.True(WindowInputCapturer.GetMouseLeftBtnPressState());
                game.Button(false);
                Assert.False(WindowInputCapturer.GetMouseLeftBtnPressState());
            }
        }
    }
}
