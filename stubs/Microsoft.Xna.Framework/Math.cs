// Stand-in for XNA 4.0's maths types (Microsoft.Xna.Framework): the members the game uses.
using System;

namespace Microsoft.Xna.Framework
{
    public struct Vector2
    {
        public float X;
        public float Y;

        public Vector2(float x, float y)
        {
            X = x;
            Y = y;
        }

        public static Vector2 Zero { get { return new Vector2(); } }

        public float LengthSquared()
        {
            return X * X + Y * Y;
        }

        public void Normalize()
        {
            float length = (float)Math.Sqrt(LengthSquared());
            X /= length;
            Y /= length;
        }

        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.X + b.X, a.Y + b.Y); }
        public static Vector2 operator *(Vector2 v, float f) { return new Vector2(v.X * f, v.Y * f); }
        public static Vector2 operator /(Vector2 v, float f) { return new Vector2(v.X / f, v.Y / f); }
        public static bool operator ==(Vector2 a, Vector2 b) { return a.X == b.X && a.Y == b.Y; }
        public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }
        public override bool Equals(object obj) { return obj is Vector2 && this == (Vector2)obj; }
        public override int GetHashCode() { return X.GetHashCode() ^ Y.GetHashCode(); }
    }

    public struct Vector3
    {
        public float X;
        public float Y;
        public float Z;

        public Vector3(float x, float y, float z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public Vector3(Vector2 value, float z) : this(value.X, value.Y, z) { }

        public void Normalize()
        {
            float length = (float)Math.Sqrt(X * X + Y * Y + Z * Z);
            X /= length;
            Y /= length;
            Z /= length;
        }

        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.X - b.X, a.Y - b.Y, a.Z - b.Z); }
    }

    public struct Matrix
    {
        /// <summary>
        /// XNA's Matrix exposes sixteen public fields, M11 to M44. This stub keeps one internal
        /// Matrix4x4, so code outside can only get Identity.
        /// </summary>
        internal System.Numerics.Matrix4x4 Value;

        public static Matrix Identity { get { return new Matrix { Value = System.Numerics.Matrix4x4.Identity }; } }
    }

    public struct Ray
    {
        public Vector3 Position;
        public Vector3 Direction;

        public Ray(Vector3 position, Vector3 direction)
        {
            Position = position;
            Direction = direction;
        }
    }

    public struct Rectangle
    {
        public int X;
        public int Y;
        public int Width;
        public int Height;

        public Rectangle(int x, int y, int width, int height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }
    }

    public struct Color
    {
        public byte R;
        public byte G;
        public byte B;
        public byte A;

        public Color(int r, int g, int b)
        {
            R = (byte)MathHelper.Clamp(r, 0, 255);
            G = (byte)MathHelper.Clamp(g, 0, 255);
            B = (byte)MathHelper.Clamp(b, 0, 255);
            A = 255;
        }

        public static Color White { get { return new Color(255, 255, 255); } }
        public static Color Black { get { return new Color(0, 0, 0); } }
        public static Color Gray { get { return new Color(128, 128, 128); } }
        public static Color Pink { get { return new Color(255, 192, 203); } }
        public static Color Yellow { get { return new Color(255, 255, 0); } }
        public static Color CornflowerBlue { get { return new Color(100, 149, 237); } }

        /// <summary>
        /// This conversion has no XNA counterpart. It gives a System.Drawing colour with the alpha
        /// first.
        /// </summary>
        internal System.Drawing.Color ToDrawing()
        {
            return System.Drawing.Color.FromArgb(A, R, G, B);
        }
    }

    public static class MathHelper
    {
        public static float Clamp(float value, float min, float max)
        {
            return value < min ? min : value > max ? max : value;
        }
    }
}
