/*
 * Runs a word-and-picture quiz on the XNA game loop, moving from a welcome screen to a play phase
 * and then to a score screen, with the Draw method switching between them on the bStart and bStop
 * flags. Update runs first in each frame: it records the left mouse button's previous and current
 * state, counts idle time and handles the exit and pause keys. Draw then hit-tests the buttons,
 * scores answers reported through flags on mySprite, and calls DrawNewPics_Score to choose the
 * next target word and load the five pictures by asset name. WordList holds the words not yet
 * answered, Words is a fixed copy used for distractors, and each word string also serves as a
 * texture asset name and, in lower case, as a sound cue name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Game01
{
    /// <summary>
    /// Game subclass whose fields hold the screen flags, the word pools and the per-round picture
    /// slots shared by Update, Draw and the helper methods below.
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        #region Field
        /// <summary>
        /// The preferred back-buffer size set here is read by Draw and DrawControl to size the
        /// background and place the close button; it is replaced by the display size when play
        /// begins.
        /// </summary>
        public GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;
        Texture2D myLight;
        Texture2D Welcome;
        /// <summary>
        /// For Start and Close, index 0 is drawn normally and index 1 while the cursor is over the
        /// button; Again and Exit are handed to the scoreboard as pairs.
        /// </summary>
        Texture2D[] Start = new Texture2D[2];
        Texture2D narrow;
        Texture2D ScoreTexture;
        Texture2D Scorelogo;
        Texture2D[] Again = new Texture2D[2];
        Texture2D[] Exit = new Texture2D[2];
        Texture2D[] Close = new Texture2D[2];
        /// <summary>
        /// Words still to be asked, with one list per category and the list index equal to
        /// Group_num; it starts with 25, 26, 25, 24 and 28 words (128 in all). Answered words are
        /// removed, and the game ends when every list is empty, so reInitGame rebuilds it for a
        /// replay.
        /// </summary>
        List<string>[] WordList = new List<string>[5]{
            new List<string>() { "Tiger", 
                "Polar Bear",
                "Horse",
                "Elephant",
                "Pig",
                "Chicken",
                "Dog",
                "Fish",
                "Monkey",
                "Panda",
                "Bee",
                "Bird",
                "Butterfly",
                "Camel",
                "Crab",
                "Dolphin",
                "Mouse",
                "Penguin",
                "Rabbit",
                "Snake",
                "Cat",
                "Duckling",
                "Jaguar",
                "Kangaroo",
                "Lion",},

                new List<string>() {
                "Airship",
                "Bicycle",
                "Boat",
                "Taxi",
                "Car",
                "Train",
                "Truck",
                "Ship",
                "Ambulance",
                "Bus",
                "Cement Mixer",
                "Horse",
                "Hot Air Balloon",
                "Jet",
                "Junk",
                "Motorcycle",
                "Plane",
                "Fire Engine",
                "Sport Car",
                "Tank",
                "Police Car",
                "Space Shuttle",
                "Stroller",
                "Submarine",
                "Tractor",
                "Van",},

                new List<string>() {
                "Banana",
                "Cake",
                "Cheese",
                "Cherry",
                "Chocolate",
                "Egg",
                "Bread",
                "Grapes",
                "Hamburger",
                "Ice Cream",
                "Lime",
                "Milk",
                "Orange",
                "Pie",
                "Pineapple",
                "Pizza",
                "Strawberry",
                "Sweets",
                "Tomato",
                "Watermelon",
                "Apple",
                "Corn",
                "Mango",
                "Mushroom",
                "Pumpkin",},

                new List<string>() {
                "Bags",
                "Bed",
                "Book",
                "Chair",
                "Computer",
                "Cup",
                "Desk",
                "Door",
                "Folder",
                "Lamp",
                "NoteBook",
                "Paper",
                "Pen",
                "Pencil",
                "Push Pin",
                "Scissors",
                "Stapler",
                "Table",
                "Television",
                "Window",
                "Clock",
                "Color Pen",
                "Eraser",
                "Ink",},

                new List<string>() {
                "Baseball",
                "Basketball",
                "Billiards",
                "Bowling",
                "Boxing",
                "Cap",
                "Coat",
                "Cycling",
                "Dress",
                "Football",
                "Glasses",
                "Golf",
                "Hat",
                "High Jump",
                "Jacket",
                "Pants",
                "Run",
                "Shirt",
                "Shoe",
                "Ski",
                "Soccer",
                "Sweater",
                "Swim",
                "Table Tennis",
                "Tennis",
                "Tie",
                "Volleyball",
                "Watch",}};
        /// <summary>
        /// Current category index from 0 to 4; it selects the WordList entry, the Words row and the
        /// background texture.
        /// </summary>
        int Group_num = 0;
        /// <summary>
        /// The static Words array is initialised when the type loads, before any instance
        /// initialiser runs, so it can be read here even though it is declared further down.
        /// </summary>
        string ReadWord = Words[0][0];
        /// <summary>
        /// Five asset names loaded as the starting pictures; its length of five fixes the number of
        /// picture slots in myTexture and myTexture_vec and the range of RightNum.
        /// </summary>
        static readonly string[] TextureFilenames = new[]
        {
            "Tiger",
            "Polar Bear",
            "Horse",
            "Elephant",
            "Pig"
        };
        /// <summary>
        /// Fixed copy of the category words that never shrinks, so distractor pictures can still be
        /// drawn from words the player has already answered.
        /// </summary>
        static readonly string[][] Words = new[]{
            new string[] { "Tiger", 
                "Polar Bear",
                "Horse",
                "Elephant",
                "Pig",
                "Chicken",
                "Dog",
                "Fish",
                "Monkey",
                "Panda",
                "Bee",
                "Bird",
                "Butterfly",
                "Camel",
                "Crab",
                "Dolphin",
                "Mouse",
                "Penguin",
                "Rabbit",
                "Snake",
                "Cat",
                "Duckling",
                "Jaguar",
                "Kangaroo",
                "Lion",},

                new string[] {
                "Airship",
                "Bicycle",
                "Boat",
                "Taxi",
                "Car",
                "Train",
                "Truck",
                "Ship",
                "Ambulance",
                "Bus",
                "Cement Mixer",
                "Horse",
                "Hot Air Balloon",
                "Jet",
                "Junk",
                "Motorcycle",
                "Plane",
                "Fire Engine",
                "Sport Car",
                "Tank",
                "Police Car",
                "Space Shuttle",
                "Stroller",
                "Submarine",
                "Tractor",
                "Van",},

                new string[] {
                "Banana",
                "Cake",
                "Cheese",
                "Cherry",
                "Chocolate",
                "Egg",
                "Bread",
                "Grapes",
                "Hamburger",
                "Ice Cream",
                "Lime",
                "Milk",
                "Orange",
                "Pie",
                "Pineapple",
                "Pizza",
                "Strawberry",
                "Sweets",
                "Tomato",
                "Watermelon",
                "Apple",
                "Corn",
                "Mango",
                "Mushroom",
                "Pumpkin",},

                new string[] {
                "Bags",
                "Bed",
                "Book",
                "Chair",
                "Computer",
                "Cup",
                "Desk",
                "Door",
                "Folder",
                "Lamp",
                "NoteBook",
                "Paper",
                "Pen",
                "Pencil",
                "Push Pin",
                "Scissors",
                "Stapler",
                "Table",
                "Television",
                "Window",
                "Clock",
                "Color Pen",
                "Eraser",
                "Ink",},

                new string[] {
                "Baseball",
                "Basketball",
                "Billiards",
                "Bowling",
                "Boxing",
                "Cap",
                "Coat",
                "Cycling",
                "Dress",
                "Football",
                "Glasses",
                "Golf",
                "Hat",
                "High Jump",
                "Jacket",
                "Pants",
                "Run",
                "Shirt",
                "Shoe",
                "Ski",
                "Soccer",
                "Sweater",
                "Swim",
                "Table Tennis",
                "Tennis",
                "Tie",
                "Volleyball",
                "Watch",}
        };
        
        /// <summary>
        /// One background per category; its length also caps Group_num in Draw and in the
        /// group-advance logic.
        /// </summary>
        public static readonly string[] BackTextureNames = new[]
        {
            "bg_01",
            "bg_02",
            "bg_03",
            "bg_04",
            "bg_05"
        };
        Texture2D[] myTexture = new Texture2D[TextureFilenames.Length];
        Texture2D[] myBack = new Texture2D[BackTextureNames.Length];
        /// <summary>
        /// Number of words asked in the current category during this visit; it starts at -1 so the
        /// first increment yields 0, and it resets at 3.
        /// </summary>
        int EveryGroup_WordNum = -1;
        Vector2[] myTexture_vec = new Vector2[TextureFilenames.Length];
        double speed = 0.02f;
        /// <summary>
        /// Default pad state compared against in checkActivity; any difference counts as input.
        /// </summary>
        GamePadState blankGamePadState = new GamePadState();
        ClassMySprite mySprite;
        Scoreboard myScoreboard;
        Cursor cursor;
        SpriteFont spriteFont;
        int score = 0;
        /// <summary>
        /// Created in Initialize from the compiled audio project; the sound bank provides every cue
        /// by name.
        /// </summary>
        AudioEngine audio_engine;  //对声音的控制
        WaveBank wave_bank;  //对乐曲的控制
        SoundBank sound_bank;  //对音效的控制
        bool paused = false;
        bool pauseKeyDown = false;
        bool bStart = false;
        bool bStop = false;
        bool bPlayMusic = false;
        /// <summary>
        /// Current background cue, swapped between "StarEnd" on the welcome and score screens and
        /// "play" during play; each swap disposes the old cue before fetching the new one.
        /// </summary>
        Cue BackGroundmusic;
        /// <summary>
        /// Idle limit in milliseconds, 2000.
        /// </summary>
        static int TimeOutLimit = 2 * 1000;
        /// <summary>
        /// Milliseconds with no keyboard or pad input; activity zeroes it, and once it passes
        /// TimeOutLimit it also drops back to 0, so mySprite sees a value that climbs from 0 to
        /// about 2000 and wraps while the player is idle.
        /// </summary>
        double timeoutCount = 0;
        /// <summary>
        /// True once the current word's cue has played; DrawNewPics_Score clears it when a new word
        /// is chosen, so each word is spoken only once.
        /// </summary>
        bool bRead = false;
        /// <summary>
        /// Index of the target within WordList[Group_num] at the time it was chosen.
        /// </summary>
        int wordNum = 0;

        /// <summary>
        /// Kept static together with CurrentPressState so other classes can read the click state; a
        /// click is the frame in which this is false and CurrentPressState is true.
        /// </summary>
        public static bool OldPressState = false; //前一刻左键触发状态
        public static bool CurrentPressState = false; //当前左键触发状态
        #endregion

        /// <summary>
        /// Sets up a 918x526 window and adds the cursor as a game component so XNA updates and
        /// draws it with the game. Because IsFixedTimeStep is false, Update and Draw run once per
        /// frame at a variable rate, and the 50 ms TargetElapsedTime does not pace them.
        /// </summary>
        public Game1()
        {
            mySprite = new ClassMySprite();
            myScoreboard = new Scoreboard();
            Content.RootDirectory = "Content";
            graphics = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferWidth = 918;
            graphics.PreferredBackBufferHeight = 526;

            TargetElapsedTime = TimeSpan.FromMilliseconds(50);
            Exiting += Game1_Exiting;
            IsFixedTimeStep = false;

            cursor = new Cursor(this);
            Components.Add(cursor);
        }
        
        private void Game1_Exiting(object sender, EventArgs e)
        {

        }
        
        /// <summary>
        /// The input capturer is initialised with the window handle before base.Initialize, which
        /// calls LoadContent. The audio objects are built afterwards but still before the first
        /// Draw, which is the first code to use sound_bank.
        /// </summary>
        protected override void Initialize()
        {
            ChineseCheckersGame.WindowInputCapturer.Initialize(Window.Handle);
            base.Initialize();
            audio_engine = new AudioEngine(@"Content\Audio\Waves\sound.xgs");
            wave_bank = new WaveBank(audio_engine, @"Content\Audio\Waves\Wave Bank.xwb");
            sound_bank = new SoundBank(audio_engine, @"Content\Audio\Waves\Sound Bank.xsb");
        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            // Create a new SpriteBatch, which can be used to draw textures.
            spriteBatch = new SpriteBatch(GraphicsDevice);
            // Loads the UI textures and font, hands the score screen its textures, then fills the
            // five picture slots and the five backgrounds by name.
            myLight = Content.Load<Texture2D>("glow");
            Welcome = Content.Load<Texture2D>("start_bg");
            Start[0] = Content.Load<Texture2D>(@"start");
            Start[1] = Content.Load<Texture2D>(@"start_s");
            Close[0] = Content.Load<Texture2D>(@"close");
            Close[1] = Content.Load<Texture2D>(@"close_s");
            Exit[0] = Content.Load<Texture2D>(@"exit");
            Exit[1] = Content.Load<Texture2D>(@"exit_s");
            Again[0] = Content.Load<Texture2D>(@"again");
            Again[1] = Content.Load<Texture2D>(@"again_s");
            narrow = Content.Load<Texture2D>(@"narrow");
            spriteFont = Content.Load<SpriteFont>(@"Arial 14");
            ScoreTexture = Content.Load<Texture2D>("score_bg");
            Scorelogo = Content.Load<Texture2D>("score_logo");
            // Must run after ScoreTexture, Exit, Scorelogo and Again are loaded, since the
            // scoreboard receives those references.
            myScoreboard.Load(GraphicsDevice, ScoreTexture, Exit, Scorelogo, Again);
            for (int i = 0; i < TextureFilenames.Length; i++)
            {
                myTexture[i] = Content.Load<Texture2D>(TextureFilenames[i]);
            }
            for (int i = 0; i < BackTextureNames.Length; i++)
            {
                myBack[i] = Content.Load<Texture2D>(BackTextureNames[i]);
            }
        }

        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>
        protected override void UnloadContent()
        {
            // Releases every asset loaded through Content, including the word pictures loaded
            // later in DrawNewPics_Score.
            Content.Unload();
        }

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            //内存检测当前鼠标左键是否点击
            OldPressState = CurrentPressState;
            // OldPressState has just taken last frame's value, and this line stores the current
            // one, so a held button yields a single false-to-true edge. The state comes from the
            // window input capturer rather than from Mouse.GetState.
            CurrentPressState = ChineseCheckersGame.WindowInputCapturer.GetMouseLeftBtnPressState();

            GamePadState gamePadState;
            gamePadState = GamePad.GetState(PlayerIndex.One);
            KeyboardState keyboardState = Keyboard.GetState();
            if (gamePadState.Buttons.Back == ButtonState.Pressed)
                this.Exit();

            #region  判断游戏空闲时间
            // A frame with no key held and the pad at rest adds its elapsed milliseconds. For
            // example, at about 16 ms per frame the count passes 2000 after roughly 125 idle
            // frames and then restarts from 0.
            if (!checkActivity(keyboardState, gamePadState))
            {
                timeoutCount += gameTime.ElapsedGameTime.Milliseconds;
            }
            else
            {
                timeoutCount = 0;
            }
            if (timeoutCount > TimeOutLimit)
            {
                timeoutCount = 0;
            }
            #endregion


            // The idle count is handed to the sprite every frame, before the exit check, so it
            // still updates on the frame the game exits.
            mySprite.Update(timeoutCount);
            // On exit, base.Update still runs so components get this frame's update, and the pause
            // check is skipped.
            if (checkExitKey(keyboardState, gamePadState))
            {
                base.Update(gameTime);
                return;
            }
            checkPauseKey(keyboardState, gamePadState);


            base.Update(gameTime);
        }

        void Simulate(GameTime gameTime)
        {
            var msec = gameTime.ElapsedGameTime.TotalMilliseconds;
        }

        /// <summary>
        /// Pausing follows the key while it is held rather than toggling: P or pad Y sets paused,
        /// and the first frame after release clears it.
        /// </summary>
        void checkPauseKey(KeyboardState keyboardState, GamePadState gamePadState)
        {
            if (keyboardState.IsKeyDown(Keys.P) || gamePadState.Buttons.Y == ButtonState.Pressed)
            {
                pauseKeyDown = true;
                paused = true;
            }
            else if (pauseKeyDown)
            {
                pauseKeyDown = false;
                paused = false;
            }
        }

        /// <summary>
        /// exit game
        /// </summary>
        /// <returns></returns>
        bool checkExitKey(KeyboardState keyboardState, GamePadState gamePadState)
        {
            if (keyboardState.IsKeyDown(Keys.Escape) ||
                gamePadState.Buttons.Back == ButtonState.Pressed)
            {
                this.Exit();
                return true;
            }
            return false;
        }

        /// <summary>
        /// to check if it's idle or not
        /// </summary>
        /// <param name="keyboardState"></param>
        /// <param name="gamePadState"></param>
        /// <returns></returns>
        bool checkActivity(KeyboardState keyboardState, GamePadState gamePadState)
        {
            // Rebuilds the pad state from only its sticks, triggers, buttons and D-pad so the
            // comparison with the default state ignores the other fields. The method returns false
            // (idle) only when no key is held and the pad matches the blank state.
            GamePadState compState = new GamePadState(gamePadState.ThumbSticks,
                gamePadState.Triggers, gamePadState.Buttons, gamePadState.DPad);

            bool KbIdle = keyboardState.GetPressedKeys().Length == 0;
            bool padIdle = blankGamePadState == compState;
            if (KbIdle)
            {
                if (padIdle)
                    return false;
            }
            return true;
        }
        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {

            // Acts as a three-way screen switch: welcome while bStart is false, play while bStart
            // is true and bStop is false, and the score screen once bStop is true. All sprite
            // drawing happens between this Begin and the End at the bottom.
            GraphicsDevice.Clear(Color.CornflowerBlue);
            spriteBatch.Begin();
            // Uses the preferred back-buffer size, which is 918x526 on the welcome screen and the
            // display size after the switch to full screen.
            Rectangle bg_rectangle = new Rectangle(0, 0,
                graphics.PreferredBackBufferWidth, graphics.PreferredBackBufferHeight);
            // Fixed pixel position of the start button on the 918x526 welcome image.
            Vector2 start_pos = new Vector2(302, 347);
            // The start button is hit-tested against Mouse.GetState, while DrawControl tests
            // against the cursor component's position.
            MouseState mouseState = Mouse.GetState();
            if (!bStart)
            {
                spriteBatch.Draw(Welcome, bg_rectangle, Color.White);
                DrawControl(mouseState);
                // Starts the welcome music on the first frame only; afterwards BackGroundmusic is
                // no longer null.
                if (BackGroundmusic == null)
                {
                    BackGroundmusic = sound_bank.GetCue("StarEnd");
                    BackGroundmusic.Play();
                }
                // Strict bounds: with the button at X 302, a mouse X of 302 misses and 303 hits,
                // and the same holds for the right and bottom edges.
                if (mouseState.X - start_pos.X > 0
                    && mouseState.X - start_pos.X < Start[0].Width
                    && mouseState.Y - start_pos.Y > 0
                    && mouseState.Y - start_pos.Y < Start[0].Height)
                {
                    spriteBatch.Draw(Start[1], start_pos, Color.White);
                    // A click sets bStart, and the play branch runs from the next frame.
                    if (OldPressState == false && CurrentPressState == true)
                    {
                        bStart = true;

                    }
                }
                else
                {
                    spriteBatch.Draw(Start[0], start_pos, Color.White);
                }
            }
            else if (bStart && !bStop)
            {
                // Gives the sprite the cursor and glow texture every play frame.
                mySprite.myCursor = cursor;
                mySprite.light = myLight;
                // Keeps Group_num inside the background array before it is used as an index.
                if (Group_num >= BackTextureNames.Length)
                    Group_num = BackTextureNames.Length - 1;
                spriteBatch.Draw(myBack[Group_num], bg_rectangle, Color.White);
                #region 背景音乐
                // Runs once per round. The first time it switches to full screen at the display
                // size and calls mySprite.Init(GraphicsDevice) before ApplyChanges. On a replay
                // the window is already full screen, so only the music changes from the welcome
                // cue to "play".
                if (!bPlayMusic)
                {
                    if (!graphics.IsFullScreen)
                    {

                        graphics.PreferredBackBufferWidth = this.GraphicsDevice.DisplayMode.Width;
                        graphics.PreferredBackBufferHeight = this.GraphicsDevice.DisplayMode.Height;
                        graphics.IsFullScreen = true;
                        mySprite.Init(GraphicsDevice);
                        graphics.ApplyChanges();
                    }
                    BackGroundmusic.Dispose();
                    BackGroundmusic = sound_bank.GetCue("play");
                    BackGroundmusic.Play();
                    bPlayMusic = true;
                }
                #endregion
                #region 答对加分
                // bClickable lets only one answer count per word: it is cleared here and set again
                // only when DrawNewPics_Score picks the next word. The word leaves WordList
                // whether the answer was right or wrong, and a right answer adds 10 points.
                if (mySprite.bClick)
                {
                    if (mySprite.bClickable)
                    {
                        mySprite.bClickable = false;
                        WordList[Group_num].Remove(ReadWord);
                        if (mySprite.bClickRight)
                        {
                            score += 10;
                            sound_bank.PlayCue("right");
                        }
                        else
                        {
                            sound_bank.PlayCue("wrong");
                        }
                    }
                }
                #endregion
                // DrawNewPics_Score may load new textures into myTexture, and it runs before
                // mySprite.Draw so the sprite draws the pictures for the current word.
                DrawControl(mouseState);
                DrawNewPics_Score();
                mySprite.Draw(ref spriteBatch, ref myTexture, ref myTexture_vec);
                // The cue name is the word in lower case, for example "Polar Bear" plays "polar
                // bear"; bRead stops it from repeating on later frames.
                if (mySprite.bShowfinish && !bRead)
                {
                    sound_bank.PlayCue(ReadWord.ToLower());
                    bRead = true;
                }
            }
            else if (bStop)
            {
                // The score and cursor are passed to the scoreboard every frame while it is shown.
                myScoreboard.SetScore(score, cursor);
                myScoreboard.Draw(ref spriteBatch, ref spriteFont);
                // Swaps the music only on entering the score screen; after the swap the cue is
                // named "StarEnd", so the condition fails on later frames.
                if (BackGroundmusic == null || BackGroundmusic.Name != "StarEnd")
                {
                    BackGroundmusic.Dispose();
                    BackGroundmusic = sound_bank.GetCue("StarEnd");
                    BackGroundmusic.Play();
                    mySprite.bClickable = false;
                }
                // After the stop, reInitGame clears bPlayMusic, so the next frame's play branch
                // starts the "play" cue again.
                if (myScoreboard.bReplay)
                {
                    BackGroundmusic.Stop(AudioStopOptions.Immediate);
                    reInitGame();
                }
                if (myScoreboard.bExit)
                {
                    BackGroundmusic.Stop(AudioStopOptions.Immediate);
                    this.Exit();
                }
            }
            spriteBatch.End();
            base.Draw(gameTime);
        }
        /// <summary>
        /// Draws the close button 30 px in from the top-right of the back buffer; with a 918-wide
        /// buffer and a button W pixels wide its X is 918 - W - 30. A click exits on the welcome
        /// screen and moves play to the score screen, and since Draw calls this only in those two
        /// states, the score screen has no close button.
        /// </summary>
        void DrawControl(MouseState mouseState)
        {

            // Recomputed every call because the back-buffer width changes when play switches to
            // full screen.
            Vector2 Close_pos = new Vector2(graphics.PreferredBackBufferWidth - Close[0].Width - 30, 30);

            Vector2 Narrow_pos = new Vector2(Close_pos.X - narrow.Width - 20, Close_pos.Y);
            // Same strict-bounds test as the start button, but using the cursor component's
            // position.
            if (cursor.Position.X - Close_pos.X > 0
                && cursor.Position.X - Close_pos.X < Close[0].Width
                && cursor.Position.Y - Close_pos.Y > 0
                && cursor.Position.Y - Close_pos.Y < Close[0].Height)
            {
                spriteBatch.Draw(Close[1], Close_pos, Color.White);
                if (OldPressState == false && CurrentPressState == true)
                {
                    if (!bStart)
                    {
                        BackGroundmusic.Stop(AudioStopOptions.Immediate);
                        this.Exit();
                    }
                    else
                    {
                        bStop = true;
                    }
                }
            }
            else
            {
                spriteBatch.Draw(Close[0], Close_pos, Color.White);
            }
        }
        /// <summary>
        /// Size totals the words left in all groups. If the sprite asks for a new word and some
        /// remain, this picks a target word, places its picture in a random slot and fills the
        /// other four slots with distinct distractors from the same category. With no words left it
        /// ends the round. Either way it then draws the word and the score.
        /// </summary>
        private void DrawNewPics_Score()
        {
            int Size = 0;
            for (int i = 0; i < WordList.Length; i++)
            {
                Size += WordList[i].Count;
            }
            if (mySprite.bNextWord && Size > 0)
            {
                int[] Num = new int[] { -1, -1, -1, -1, -1 };
                bRead = false;
                mySprite.bClickable = true;
                // Advances to another group after three words or when the current group is empty.
                // From -1 the counter reaches 0, 1 and 2 for three words in a group, and on the
                // fourth pick it reaches 3, which moves to the next group and resets it to 0.
                EveryGroup_WordNum++;
                if (EveryGroup_WordNum >= 3 || WordList[Group_num].Count <= 0)
                {
                    EveryGroup_WordNum = 0;
                    Group_num++;
                    // Wraps from the last group back to group 0.
                    if (Group_num > BackTextureNames.Length - 1 || Group_num >= WordList.Length)
                    {
                        Group_num = 0;
                    }
                    // Moves on with wrap-around until it finds a non-empty group; it stops because
                    // Size > 0 guarantees that at least one list still has words.
                    if (WordList[Group_num].Count <= 0)
                    {
                        while (Group_num <= BackTextureNames.Length - 1)
                        {
                            Group_num++;
                            if (Group_num > BackTextureNames.Length - 1)
                            {
                                Group_num = 0;
                            }
                            if (WordList[Group_num].Count > 0)
                                break;
                        }
                    }
                }
                Random randomWord = new Random();
                // Random.Next excludes its upper bound, so this gives an index from 0 to Count-2,
                // or 0 when Count is 1.
                wordNum = randomWord.Next(0, WordList[Group_num].Count - 1);
                ReadWord = WordList[Group_num][wordNum];
                // Chooses which of the five slots (0 to 4) shows the correct picture, then loads
                // that slot by the word's asset name.
                mySprite.RightNum = randomWord.Next(0, TextureFilenames.Length);
                Num[mySprite.RightNum] = wordNum;
                myTexture[mySprite.RightNum] = Content.Load<Texture2D>(ReadWord);
                Random random = new Random();
                // Num holds one Words index per slot. Each slot other than RightNum takes a random
                // index, and a clash with an earlier slot's index, or a word equal to ReadWord,
                // steps i back so that slot is drawn again; the loop leaves once i passes the last
                // slot.
                for (int i = 0; i < Words[Group_num].Length; i++)
                {
                    if (i == mySprite.RightNum)
                        i++;
                    if (i > Num.Length - 1)
                        break;
                    Num[i] = random.Next(0, Words[Group_num].Length);
                    for (int j = 0; j <= i; j++)
                    {
                        if ((Num[j] == Num[i] && j < i && j != mySprite.RightNum) || Words[Group_num][Num[i]] == ReadWord)
                        {
                            i--;
                            continue;
                        }
                    }
                }
                // Loads each distractor picture by the word name in Words at the index chosen for
                // that slot.
                for (int i = 0; i < TextureFilenames.Length; i++)
                {
                    if (i != mySprite.RightNum)
                    {

                        myTexture[i] = Content.Load<Texture2D>(Words[Group_num][Num[i]]);
                    }
                }
                // Cleared so no new word is chosen until the sprite raises the flag again.
                mySprite.bNextWord = false;
            }
            else if (Size <= 0)
            {
                // With every list empty, the next Draw shows the score screen.
                bStop = true;
            }
            //文字显示
            Vector2 text_pos = new Vector2(graphics.GraphicsDevice.Viewport.Width / 2, 115 * graphics.GraphicsDevice.DisplayMode.Height / 768f);
            Vector2 origin = spriteFont.MeasureString(ReadWord) / 2;
            Vector2 pianyi = new Vector2(3, 3);
            spriteBatch.DrawString(spriteFont, ReadWord, text_pos + pianyi, Color.Gray, 0f, origin, 0.8f, SpriteEffects.None, 0f);
            spriteBatch.DrawString(spriteFont, ReadWord, text_pos, Color.Black, 0f, origin, 0.8f, SpriteEffects.None, 0f);
            //分数
            Vector2 score_pos = new Vector2(175 * graphics.GraphicsDevice.DisplayMode.Width / 1366f, 105 * graphics.GraphicsDevice.DisplayMode.Height / 768f);
            Vector2 origin2 = spriteFont.MeasureString(score.ToString()) / 2;
            Vector2 pianyi2 = new Vector2(3, 3);

            spriteBatch.DrawString(spriteFont, score.ToString(), score_pos + pianyi2, Color.Pink, 0f, origin2, 0.5f, SpriteEffects.None, 0f);

            // Drawn after the pink copy so the dark red score sits on top of its offset shadow.
            spriteBatch.DrawString(spriteFont, score.ToString(), score_pos, new Color(191, 4, 25), 0f, origin2, 0.5f, SpriteEffects.None, 0f);

        }

        /// <summary>
        /// 游戏数据重置
        /// </summary>
        void reInitGame()
        {
            // Resets the round for a replay: the word lists are rebuilt in full and the score,
            // group counters and flags go back to their starting values. Setting bStart true and
            // bStop false sends the next Draw straight into play without the welcome screen, and
            // clearing bPlayMusic restarts the play music.
            WordList = new List<string>[5]{
            new List<string>() { "Tiger", 
                "Polar Bear",
                "Horse",
                "Elephant",
                "Pig",
                "Chicken",
                "Dog",
                "Fish",
                "Monkey",
                "Panda",
                "Bee",
                "Bird",
                "Butterfly",
                "Camel",
                "Crab",
                "Dolphin",
                "Mouse",
                "Penguin",
                "Rabbit",
                "Snake",
                "Cat",
                "Duckling",
                "Jaguar",
                "Kangaroo",
                "Lion",},

                new List<string>() {
                "Airship",
                "Bicycle",
                "Boat",
                "Taxi",
                "Car",
                "Train",
                "Truck",
                "Ship",
                "Ambulance",
                "Bus",
                "Cement Mixer",
                "Horse",
                "Hot Air Balloon",
                "Jet",
                "Junk",
                "Motorcycle",
                "Plane",
                "Fire Engine",
                "Sport Car",
                "Tank",
                "Police Car",
                "Space Shuttle",
                "Stroller",
                "Submarine",
                "Tractor",
                "Van",},

                new List<string>() {
                "Banana",
                "Cake",
                "Cheese",
                "Cherry",
                "Chocolate",
                "Egg",
                "Bread",
                "Grapes",
                "Hamburger",
                "Ice Cream",
                "Lime",
                "Milk",
                "Orange",
                "Pie",
                "Pineapple",
                "Pizza",
                "Strawberry",
                "Sweets",
                "Tomato",
                "Watermelon",
                "Apple",
                "Corn",
                "Mango",
                "Mushroom",
                "Pumpkin",},

                new List<string>() {
                "Bags",
                "Bed",
                "Book",
                "Chair",
                "Computer",
                "Cup",
                "Desk",
                "Door",
                "Folder",
                "Lamp",
                "NoteBook",
                "Paper",
                "Pen",
                "Pencil",
                "Push Pin",
                "Scissors",
                "Stapler",
                "Table",
                "Television",
                "Window",
                "Clock",
                "Color Pen",
                "Eraser",
                "Ink",},

                new List<string>() {
                "Baseball",
                "Basketball",
                "Billiards",
                "Bowling",
                "Boxing",
                "Cap",
                "Coat",
                "Cycling",
                "Dress",
                "Football",
                "Glasses",
                "Golf",
                "Hat",
                "High Jump",
                "Jacket",
                "Pants",
                "Run",
                "Shirt",
                "Shoe",
                "Ski",
                "Soccer",
                "Sweater",
                "Swim",
                "Table Tennis",
                "Tennis",
                "Tie",
                "Volleyball",
                "Watch",}};

            // Shows the first animal until DrawNewPics_Score picks a new word.
            ReadWord = Words[0][0];
            // A fresh array of zero vectors for the five slots, which mySprite.Draw receives by
            // reference.
            myTexture_vec = new Vector2[TextureFilenames.Length];
            bStart = true;
            bStop = false;
            bPlayMusic = false;
            score = 0;
            Group_num = 0;
            EveryGroup_WordNum = -1;
            bRead = false;
            // The sprite and the scoreboard reset their own state, so the scoreboard's replay and
            // exit flags do not fire again in the new round.
            mySprite.Init();
            myScoreboard.InitData();

        }
    }
}
