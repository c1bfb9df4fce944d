// Stand-in for XNA 4.0's renderer (Microsoft.Xna.Framework.Graphics): System.Drawing onto a
// back-buffer bitmap, which the game's window shows after each frame.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace Microsoft.Xna.Framework.Graphics
{
    public class GraphicsDevice
    {
        internal Bitmap BackBuffer;

        public Viewport Viewport { get; private set; }

        /// <summary>The screen's size.</summary>
        public DisplayMode DisplayMode { get { return new DisplayMode(Screen.PrimaryScreen.Bounds.Size); } }

        // A sprite batch begun on the old buffer keeps drawing on it until it ends.
        internal void SetBackBuffer(int width, int height)
        {
            BackBuffer = new Bitmap(width, height);
            Viewport = new Viewport(0, 0, width, height);
        }

        public void Clear(Color color)
        {
            using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(BackBuffer))
                graphics.Clear(color.ToDrawing());
        }
    }

    public class DisplayMode
    {
        internal DisplayMode(Size size)
        {
            Width = size.Width;
            Height = size.Height;
        }

        public int Width { get; private set; }
        public int Height { get; private set; }
    }

    public struct Viewport
    {
        public Viewport(int x, int y, int width, int height) : this()
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public int X { get; set; }
        public int Y { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }

        /// <summary>Takes a point on the screen (depth 0 to 1) back into the world.</summary>
        public Vector3 Unproject(Vector3 source, Matrix projection, Matrix view, Matrix world)
        {
            System.Numerics.Matrix4x4 inverse;
            System.Numerics.Matrix4x4.Invert(world.Value * view.Value * projection.Value, out inverse);
            System.Numerics.Vector4 clip = new System.Numerics.Vector4(
                (source.X - X) / Width * 2 - 1, 1 - (source.Y - Y) / Height * 2, source.Z, 1);
            System.Numerics.Vector4 point = System.Numerics.Vector4.Transform(clip, inverse);
            return new Vector3(point.X / point.W, point.Y / point.W, point.Z / point.W);
        }
    }

    public class Texture2D : IDisposable
    {
        internal readonly Bitmap Bitmap;

        internal Texture2D(string path)
        {
            using (Image image = Image.FromFile(path))
                Bitmap = new Bitmap(image);
        }

        public int Width { get { return Bitmap.Width; } }
        public int Height { get { return Bitmap.Height; } }

        public void Dispose()
        {
            Bitmap.Dispose();
        }
    }

    public class SpriteFont : IDisposable
    {
        static readonly Bitmap measureSurface = new Bitmap(1, 1);
        static readonly System.Drawing.Graphics measure = System.Drawing.Graphics.FromImage(measureSurface);
        internal readonly Font Font;

        /// <summary>Reads FontName and Size from an XNA font description.</summary>
        internal SpriteFont(string path)
        {
            XDocument description = XDocument.Load(path);
            string name = description.Descendants("FontName").First().Value;
            float size = float.Parse(description.Descendants("Size").First().Value, System.Globalization.CultureInfo.InvariantCulture);
            Font = new Font(name, size);
        }

        public Vector2 MeasureString(string text)
        {
            SizeF size = measure.MeasureString(text, Font, PointF.Empty, StringFormat.GenericTypographic);
            return new Vector2(size.Width, size.Height);
        }

        public void Dispose()
        {
            Font.Dispose();
        }
    }

    public enum SpriteEffects
    {
        None
    }

    public class SpriteBatch
    {
        readonly GraphicsDevice device;
        Bitmap target;
        System.Drawing.Graphics graphics;

        public SpriteBatch(GraphicsDevice graphicsDevice)
        {
            device = graphicsDevice;
        }

        /// <summary>
        /// Each Draw paints on the back buffer at once, in call order. XNA's default deferred mode
        /// keeps that order but draws everything at End.
        /// </summary>
        public void Begin()
        {
            target = device.BackBuffer;
            graphics = System.Drawing.Graphics.FromImage(target);
        }

        public void End()
        {
            graphics.Dispose();
            graphics = null;
            target = null;
        }

        public void Draw(Texture2D texture, Rectangle destinationRectangle, Color color)
        {
            Draw(texture, destinationRectangle, new Rectangle(0, 0, texture.Width, texture.Height), color);
        }

        public void Draw(Texture2D texture, Vector2 position, Color color)
        {
            Draw(texture, new Rectangle((int)position.X, (int)position.Y, texture.Width, texture.Height), color);
        }

        /// <summary>
        /// Rotation, effects and layerDepth are ignored here, so the sprite is only scaled and
        /// shifted by its origin. XNA rotates it about the origin and can flip it.
        /// </summary>
        public void Draw(Texture2D texture, Vector2 position, Rectangle? sourceRectangle, Color color, float rotation, Vector2 origin, float scale, SpriteEffects effects, float layerDepth)
        {
            Rectangle source = sourceRectangle ?? new Rectangle(0, 0, texture.Width, texture.Height);
            Rectangle destination = new Rectangle((int)(position.X - origin.X * scale), (int)(position.Y - origin.Y * scale),
                (int)(source.Width * scale), (int)(source.Height * scale));
            Draw(texture, destination, source, color);
        }

        void Draw(Texture2D texture, Rectangle destination, Rectangle source, Color color)
        {
            if (destination.Width <= 0 || destination.Height <= 0)
                return;
            // The tint multiplies each channel, as XNA's does; white leaves the picture as it is.
            ImageAttributes tint = null;
            if (color.R + color.G + color.B + color.A < 4 * 255)
            {
                tint = new ImageAttributes();
                tint.SetColorMatrix(new ColorMatrix(new float[][] {
                    new float[] { color.R / 255f, 0, 0, 0, 0 },
                    new float[] { 0, color.G / 255f, 0, 0, 0 },
                    new float[] { 0, 0, color.B / 255f, 0, 0 },
                    new float[] { 0, 0, 0, color.A / 255f, 0 },
                    new float[] { 0, 0, 0, 0, 1 } }));
            }
            graphics.DrawImage(texture.Bitmap, new System.Drawing.Rectangle(destination.X, destination.Y, destination.Width, destination.Height),
                source.X, source.Y, source.Width, source.Height, GraphicsUnit.Pixel, tint);
            if (tint != null)
                tint.Dispose();
        }

        /// <summary>
        /// Rotation, effects and layerDepth are ignored here too. The text is drawn with the
        /// installed Windows font named in the description, not with the pre-rendered glyphs of a
        /// compiled XNA font.
        /// </summary>
        public void DrawString(SpriteFont spriteFont, string text, Vector2 position, Color color, float rotation, Vector2 origin, float scale, SpriteEffects effects, float layerDepth)
        {
            System.Drawing.Drawing2D.GraphicsState state = graphics.Save();
            graphics.TranslateTransform(position.X - origin.X * scale, position.Y - origin.Y * scale);
            graphics.ScaleTransform(scale, scale);
            using (SolidBrush brush = new SolidBrush(color.ToDrawing()))
                graphics.DrawString(text, spriteFont.Font, brush, PointF.Empty, StringFormat.GenericTypographic);
            graphics.Restore(state);
        }
    }
}
