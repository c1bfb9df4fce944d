// Stand-in for XNA 4.0's game loop (Microsoft.Xna.Framework): the game draws into a
// Windows Forms window and its frames run on the Windows Forms message loop.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Microsoft.Xna.Framework
{
    public class Game : IDisposable
    {
        internal readonly Form form = new Form();
        readonly Timer timer = new Timer();
        readonly Stopwatch clock = new Stopwatch();
        internal GraphicsDeviceManager graphicsManager;
        bool exiting;

        public Game()
        {
            Window = new GameWindow(form);
            Content = new ContentManager();
            Components = new List<GameComponent>();
            TargetElapsedTime = TimeSpan.FromTicks(166667);
            IsFixedTimeStep = true;
            form.StartPosition = FormStartPosition.CenterScreen;
            Mouse.window = form;
            HashSet<Input.Keys> held = Keyboard.held = new HashSet<Input.Keys>();
            form.KeyDown += (s, e) => held.Add((Input.Keys)e.KeyCode);
            form.KeyUp += (s, e) => held.Remove((Input.Keys)e.KeyCode);
            form.Paint += (s, e) => { if (GraphicsDevice != null) e.Graphics.DrawImageUnscaled(GraphicsDevice.BackBuffer, 0, 0); };
            timer.Tick += (s, e) => Tick();
        }

        public event EventHandler<EventArgs> Exiting;
        public ContentManager Content { get; private set; }
        public List<GameComponent> Components { get; private set; }
        public GameWindow Window { get; private set; }
        public TimeSpan TargetElapsedTime { get; set; }
        public bool IsFixedTimeStep { get; set; }
        public bool IsActive { get { return Form.ActiveForm == form; } }
        public GraphicsDevice GraphicsDevice { get { return graphicsManager == null ? null : graphicsManager.GraphicsDevice; } }

        /// <summary>Sets the device up, initialises the game, then runs its frames until it exits.</summary>
        public void Run()
        {
            graphicsManager.ApplyChanges();
            Initialize();
            // Without a fixed step XNA draws once a screen refresh.
            timer.Interval = IsFixedTimeStep ? Math.Max(1, (int)TargetElapsedTime.TotalMilliseconds) : 16;
            clock.Start();
            timer.Start();
            Application.Run(form);
            timer.Stop();
            UnloadContent();
        }

        void Tick()
        {
            // Each tick passes the real time since the last tick and runs exactly one Update. With
            // IsFixedTimeStep, XNA passes TargetElapsedTime as the elapsed time and runs extra
            // Updates to catch up when frames fall behind.
            GameTime gameTime = new GameTime(clock.Elapsed);
            clock.Restart();
            Update(gameTime);
            if (exiting)
                return;
            Draw(gameTime);
            if (exiting)
                return;
            using (System.Drawing.Graphics screen = form.CreateGraphics())
                screen.DrawImageUnscaled(GraphicsDevice.BackBuffer, 0, 0);
        }

        public void Exit()
        {
            if (exiting)
                return;
            exiting = true;
            timer.Stop();
            if (Exiting != null)
                Exiting(this, EventArgs.Empty);
            // The window closes once the frame that called Exit is over.
            form.BeginInvoke((Action)form.Close);
        }

        protected virtual void Initialize()
        {
            foreach (GameComponent component in Components)
                component.Initialize();
            LoadContent();
        }

        protected virtual void LoadContent() { }

        protected virtual void UnloadContent() { }

        protected virtual void Update(GameTime gameTime)
        {
            foreach (GameComponent component in Components)
                component.Update(gameTime);
        }

        protected virtual void Draw(GameTime gameTime)
        {
            foreach (GameComponent component in Components)
            {
                DrawableGameComponent drawable = component as DrawableGameComponent;
                if (drawable != null)
                    drawable.Draw(gameTime);
            }
        }

        public void Dispose()
        {
            timer.Dispose();
            form.Dispose();
        }
    }

    public class GameWindow
    {
        readonly Form form;

        internal GameWindow(Form form)
        {
            this.form = form;
        }

        public IntPtr Handle { get { return form.Handle; } }
    }

    public class GameTime
    {
        public GameTime(TimeSpan elapsedGameTime)
        {
            ElapsedGameTime = elapsedGameTime;
        }

        public TimeSpan ElapsedGameTime { get; private set; }
    }

    public class GameComponent
    {
        public GameComponent(Game game)
        {
            Game = game;
        }

        public Game Game { get; private set; }

        public virtual void Initialize() { }

        public virtual void Update(GameTime gameTime) { }
    }

    public class DrawableGameComponent : GameComponent
    {
        public DrawableGameComponent(Game game) : base(game) { }

        public GraphicsDevice GraphicsDevice { get { return Game.GraphicsDevice; } }

        public override void Initialize()
        {
            LoadContent();
        }

        protected virtual void LoadContent() { }

        public virtual void Draw(GameTime gameTime) { }
    }

    public class GraphicsDeviceManager
    {
        readonly Game game;

        public GraphicsDeviceManager(Game game)
        {
            this.game = game;
            game.graphicsManager = this;
            PreferredBackBufferWidth = 800;
            PreferredBackBufferHeight = 480;
        }

        public int PreferredBackBufferWidth { get; set; }
        public int PreferredBackBufferHeight { get; set; }
        public bool IsFullScreen { get; set; }
        public GraphicsDevice GraphicsDevice { get; private set; }

        /// <summary>Gives the window and the back buffer the preferred size; full screen covers the screen.</summary>
        public void ApplyChanges()
        {
            Form form = game.form;
            // Full screen here only stretches the window over the screen, while the back buffer
            // keeps the preferred size and is drawn unscaled at the top left. XNA instead switches
            // the display mode to the preferred size.
            if (IsFullScreen)
                form.Bounds = Screen.FromControl(form).Bounds;
            else
                form.ClientSize = new System.Drawing.Size(PreferredBackBufferWidth, PreferredBackBufferHeight);
            if (GraphicsDevice == null)
                GraphicsDevice = new GraphicsDevice();
            GraphicsDevice.SetBackBuffer(PreferredBackBufferWidth, PreferredBackBufferHeight);
        }
    }

    public enum PlayerIndex
    {
        One
    }
}
