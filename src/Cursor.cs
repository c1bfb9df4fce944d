using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;

namespace Game01
{
    /// <summary>
    /// A simple cursor control for the game
    /// </summary>
    public class Cursor: Microsoft.Xna.Framework.DrawableGameComponent
    {
        SpriteBatch spriteBatch;
        Texture2D cursorTexture;
        Vector2 textureCenter; //the clicking-point offset from the corner of the texture
        Vector2 position;      //absolute position of the clicking-point on the screen

        //属性
        public Vector2 Position
        {
            get { return position; }
        }
        /// <summary>
        /// Constructs a new Cursor
        /// </summary>
        public Cursor(Game game)
            : base(game)
        {

        }

        protected override void LoadContent()
        {
            //Load the texture, and calculate the correct clicking-point
            //for normal cursors it's 0,0, but this may be different for your cursor
            cursorTexture = Game.Content.Load<Texture2D>("cursor");            
            textureCenter = new Vector2(cursorTexture.Width / 2, cursorTexture.Height / 2);
            spriteBatch = new SpriteBatch (this.GraphicsDevice);
            base.LoadContent();
        }

        public override void Draw(GameTime gameTime)
        {
            //And we draw it at its position
            spriteBatch.Begin();
            spriteBatch.Draw(cursorTexture, Position, null, Color.White, 0, textureCenter, 1.0f, SpriteEffects.None, 0);
            spriteBatch.End();
            base.Draw(gameTime);
        }

        float CursorSpeed = 250.0f;
        public override void Update(GameTime gameTime)
        {
            if (gameTime == null)
                throw new ArgumentNullException("gameTime");

            GamePadState state = GamePad.GetState(PlayerIndex.One);
            Vector2 stickDir = state.ThumbSticks.Left;
            stickDir.Y *= -1;


            if (state.DPad.Up == ButtonState.Pressed)
                stickDir.Y = -1;

            if (state.DPad.Down == ButtonState.Pressed)
                stickDir.Y = 1;

            if (state.DPad.Left == ButtonState.Pressed)
                stickDir.X = -1;

            if (state.DPad.Right == ButtonState.Pressed)
                stickDir.X = 1;               

            if (stickDir != Vector2.Zero)
                stickDir.Normalize();  

            
            MouseState mouseState = Mouse.GetState();            
            position.X = mouseState.X;
            position.Y = mouseState.Y;

             //Keep the mouse cursor within the window
           
                if (this.Game.IsActive)
                {
                    Viewport v = this.GraphicsDevice.Viewport;
                    if (v.X <= position.X && position.X <= v.X + v.Width && v.Y <= position.Y && position.Y <= v.Y + v.Height)
                    {
                        position += stickDir * CursorSpeed * (float)gameTime.ElapsedGameTime.TotalSeconds;
                        position.X = MathHelper.Clamp(position.X, v.X, v.X + v.Width);
                        position.Y = MathHelper.Clamp(position.Y, v.Y, v.Y + v.Height);
                    }
                    else if (stickDir.LengthSquared() > 0)
                    {
                        position.X = v.X + v.Width / 2;
                        position.Y = v.Y + v.Height / 2;
                    }
                    Mouse.SetPosition((int)position.X, (int)position.Y);               
                }


            base.Update(gameTime);

        }

        //We use projection and view matrix to calculate a ray, because
        //the world might be transformed
        //such that the selection ray would result in the wrong selections
        public Ray CalculateCursorRay(Matrix projectionMatrix, Matrix viewMatrix)
        {
            //create 2 positions in screenspace using the cursor position. 0 is as
            //close as possible to the camera, 1 is as far away as possible.
            Vector3 nearSource = new Vector3(Position, 0f);
            Vector3 farSource = new Vector3(Position, 1f);

            //use Viewport.Unproject to tell what those two screen space positions
            //would be in world space. We'll need the projection matrix and view
            //matrix, which are passed in. We also need a world
            //matrix, which can just be identity.
            Vector3 nearPoint = GraphicsDevice.Viewport.Unproject(nearSource, projectionMatrix, viewMatrix, Matrix.Identity);
            Vector3 farPoint = GraphicsDevice.Viewport.Unproject(farSource, projectionMatrix, viewMatrix, Matrix.Identity);

            //find the direction vector that goes from the nearPoint to the farPoint
            //and normalize it....
            Vector3 direction = farPoint - nearPoint;
            direction.Normalize();

            //and then create a new ray using nearPoint as the source.
            return new Ray(nearPoint, direction);
        }
    }
}
