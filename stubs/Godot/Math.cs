// Stands in for the Godot 3 engine: vectors, bases, transforms and Mathf.
using System;

namespace Godot
{
    public static class Mathf
    {
        public const float Pi = MathF.PI;

        public static float Lerp(float from, float to, float weight) => from + (to - from) * weight;

        public static float Abs(float s) => Math.Abs(s);

        /// <summary>
        /// Math.Clamp throws ArgumentException when min is greater than max. Godot's Mathf.Clamp
        /// only compares and returns a value.
        /// </summary>
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);

        public static float Deg2Rad(float deg) => deg * (Pi / 180);
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public float Length() => MathF.Sqrt(x * x + y * y);

        public override string ToString() => $"({x}, {y})";
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public static Vector3 Up => new Vector3(0, 1, 0);

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float s) => new Vector3(a.x * s, a.y * s, a.z * s);

        public float Length() => MathF.Sqrt(Dot(this));

        /// <summary>A zero vector stays zero.</summary>
        public Vector3 Normalized() => Length() == 0 ? this : this * (1 / Length());

        public float Dot(Vector3 b) => x * b.x + y * b.y + z * b.z;

        public Vector3 Cross(Vector3 b) => new Vector3(y * b.z - z * b.y, z * b.x - x * b.z, x * b.y - y * b.x);

        public float DistanceTo(Vector3 b) => (b - this).Length();

        public Vector3 LinearInterpolate(Vector3 b, float weight) => this + (b - this) * weight;

        public override string ToString() => $"({x}, {y}, {z})";
    }

    /// <summary>A 3x3 matrix held as its columns x, y and z.</summary>
    public struct Basis
    {
        public Vector3 x;
        public Vector3 y;
        public Vector3 z;

        public static Basis Identity => new Basis(new Vector3(1, 0, 0), new Vector3(0, 1, 0), new Vector3(0, 0, 1));

        public Basis(Vector3 x, Vector3 y, Vector3 z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        /// <summary>The rotation by phi radians about a unit axis.</summary>
        public Basis(Vector3 axis, float phi)
        {
            float cos = MathF.Cos(phi), sin = MathF.Sin(phi);
            Vector3 column(Vector3 e) => e * cos + axis.Cross(e) * sin + axis * (axis.Dot(e) * (1 - cos));
            x = column(new Vector3(1, 0, 0));
            y = column(new Vector3(0, 1, 0));
            z = column(new Vector3(0, 0, 1));
        }

        /// <summary>From YXZ Euler angles in radians: Ry * Rx * Rz.</summary>
        public Basis(Vector3 euler)
        {
            this = new Basis(new Vector3(0, 1, 0), euler.y) * new Basis(new Vector3(1, 0, 0), euler.x) * new Basis(new Vector3(0, 0, 1), euler.z);
        }

        /// <summary>The YXZ Euler angles in radians.</summary>
        public Vector3 GetEuler()
        {
            if (MathF.Abs(z.y) < 0.99999f)
            {
                return new Vector3(MathF.Asin(-z.y), MathF.Atan2(z.x, z.z), MathF.Atan2(x.y, y.y));
            }
            return new Vector3(z.y > 0 ? -Mathf.Pi / 2 : Mathf.Pi / 2, MathF.Atan2(-x.z, x.x), 0);
        }

        public Basis Transposed() => new Basis(new Vector3(x.x, y.x, z.x), new Vector3(x.y, y.y, z.y), new Vector3(x.z, y.z, z.z));

        public static Vector3 operator *(Basis b, Vector3 v) => b.x * v.x + b.y * v.y + b.z * v.z;

        public static Basis operator *(Basis a, Basis b) => new Basis(a * b.x, a * b.y, a * b.z);
    }

    public struct Transform
    {
        public Basis basis;
        public Vector3 origin;

        public static Transform Identity => new Transform(Basis.Identity, new Vector3());

        public Transform(Basis basis, Vector3 origin)
        {
            this.basis = basis;
            this.origin = origin;
        }

        /// <summary>The inverse of a rotation and a move: no scale here.</summary>
        public Transform AffineInverse()
        {
            // Transposing inverts only an orthonormal basis. Godot's AffineInverse inverts any
            // basis, so a scaled transform gives a different result here.
            var inverse = basis.Transposed();
            return new Transform(inverse, -(inverse * origin));
        }

        public static Transform operator *(Transform a, Transform b) => new Transform(a.basis * b.basis, a.basis * b.origin + a.origin);
    }
}
