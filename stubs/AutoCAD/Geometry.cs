// Stand-in for AutoCAD: Autodesk.AutoCAD.Geometry, written from DorveLia's callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.Geometry
{
    public struct Tolerance
    {
        /// <summary>
        /// Holds only the point tolerance, where AutoCAD's Tolerance also carries an EqualVector
        /// value and its constructor takes the vector tolerance first and the point tolerance
        /// second.
        /// </summary>
        public Tolerance(double equalPoint) { EqualPoint = equalPoint; }
        public double EqualPoint { get; }
        public static Tolerance Global => new Tolerance(1e-10);
        public override string ToString() => "(" + Fmt.D(EqualPoint) + ")";
    }

    internal static class Fmt
    {
        public static string D(double v) => v.ToString("R", CultureInfo.InvariantCulture);
    }

    public struct Vector2d
    {
        public Vector2d(double x, double y) { X = x; Y = y; }
        public double X { get; }
        public double Y { get; }
        public double Length => Math.Sqrt(X * X + Y * Y);
        // Angle from the X axis, in [0, 2π).
        public double Angle
        {
            get
            {
                double a = Math.Atan2(Y, X);
                if (a < 0) a += 2 * Math.PI;
                return a >= 2 * Math.PI ? 0 : a;
            }
        }
        public static Vector2d operator +(Vector2d a, Vector2d b) => new Vector2d(a.X + b.X, a.Y + b.Y);
        public static Vector2d operator -(Vector2d a, Vector2d b) => new Vector2d(a.X - b.X, a.Y - b.Y);
        public static Vector2d operator -(Vector2d a) => new Vector2d(-a.X, -a.Y);
        public static Vector2d operator *(Vector2d a, double s) => new Vector2d(a.X * s, a.Y * s);
        public static Vector2d operator *(double s, Vector2d a) => a * s;
        public static bool operator ==(Vector2d a, Vector2d b) => a.X == b.X && a.Y == b.Y;
        public static bool operator !=(Vector2d a, Vector2d b) => !(a == b);
        public override bool Equals(object obj) => obj is Vector2d v && v == this;
        public override int GetHashCode() => X.GetHashCode() ^ (Y.GetHashCode() * 397);
        public override string ToString() => "(" + Fmt.D(X) + "," + Fmt.D(Y) + ")";
    }

    public struct Point2d
    {
        public Point2d(double x, double y) { X = x; Y = y; }
        public double X { get; }
        public double Y { get; }
        public static Point2d Origin => new Point2d();
        public Vector2d GetVectorTo(Point2d p) => new Vector2d(p.X - X, p.Y - Y);
        public double GetDistanceTo(Point2d p) => GetVectorTo(p).Length;
        public static Vector2d operator -(Point2d a, Point2d b) => new Vector2d(a.X - b.X, a.Y - b.Y);
        public static Point2d operator +(Point2d a, Vector2d v) => new Point2d(a.X + v.X, a.Y + v.Y);
        public static Point2d operator -(Point2d a, Vector2d v) => new Point2d(a.X - v.X, a.Y - v.Y);
        public static bool operator ==(Point2d a, Point2d b) => a.X == b.X && a.Y == b.Y;
        public static bool operator !=(Point2d a, Point2d b) => !(a == b);
        public override bool Equals(object obj) => obj is Point2d p && p == this;
        public override int GetHashCode() => X.GetHashCode() ^ (Y.GetHashCode() * 397);
        public override string ToString() => "(" + Fmt.D(X) + "," + Fmt.D(Y) + ")";
    }

    public struct Vector3d
    {
        public Vector3d(double x, double y, double z) { X = x; Y = y; Z = z; }
        public Vector3d(double[] xyz) : this(xyz[0], xyz[1], xyz[2]) { }
        public double X { get; }
        public double Y { get; }
        public double Z { get; }
        public static Vector3d XAxis => new Vector3d(1, 0, 0);
        public static Vector3d YAxis => new Vector3d(0, 1, 0);
        public static Vector3d ZAxis => new Vector3d(0, 0, 1);
        public double Length => Math.Sqrt(X * X + Y * Y + Z * Z);
        public Vector3d GetNormal() { double l = Length; return l == 0 ? this : this / l; }
        public double DotProduct(Vector3d v) => X * v.X + Y * v.Y + Z * v.Z;
        public Vector3d CrossProduct(Vector3d v) => new Vector3d(Y * v.Z - Z * v.Y, Z * v.X - X * v.Z, X * v.Y - Y * v.X);
        public Vector3d TransformBy(Matrix3d m) => new Vector3d(
            m[0, 0] * X + m[0, 1] * Y + m[0, 2] * Z,
            m[1, 0] * X + m[1, 1] * Y + m[1, 2] * Z,
            m[2, 0] * X + m[2, 1] * Y + m[2, 2] * Z);
        public double[] ToArray() => new[] { X, Y, Z };
        public static Vector3d operator +(Vector3d a, Vector3d b) => new Vector3d(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        public static Vector3d operator -(Vector3d a, Vector3d b) => new Vector3d(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        public static Vector3d operator -(Vector3d a) => new Vector3d(-a.X, -a.Y, -a.Z);
        public static Vector3d operator *(Vector3d a, double s) => new Vector3d(a.X * s, a.Y * s, a.Z * s);
        public static Vector3d operator *(double s, Vector3d a) => a * s;
        public static Vector3d operator *(Matrix3d m, Vector3d v) => v.TransformBy(m);
        public static Vector3d operator /(Vector3d a, double s) => new Vector3d(a.X / s, a.Y / s, a.Z / s);
        public static bool operator ==(Vector3d a, Vector3d b) => a.X == b.X && a.Y == b.Y && a.Z == b.Z;
        public static bool operator !=(Vector3d a, Vector3d b) => !(a == b);
        public override bool Equals(object obj) => obj is Vector3d v && v == this;
        public override int GetHashCode() => X.GetHashCode() ^ (Y.GetHashCode() * 397) ^ (Z.GetHashCode() * 7919);
        public override string ToString() => "(" + Fmt.D(X) + "," + Fmt.D(Y) + "," + Fmt.D(Z) + ")";
    }

    public struct Point3d
    {
        public Point3d(double x, double y, double z) { X = x; Y = y; Z = z; }
        public Point3d(double[] xyz) : this(xyz[0], xyz[1], xyz.Length > 2 ? xyz[2] : 0) { }
        public double X { get; }
        public double Y { get; }
        public double Z { get; }
        public static Point3d Origin => new Point3d();
        public Vector3d GetVectorTo(Point3d p) => new Vector3d(p.X - X, p.Y - Y, p.Z - Z);
        public double DistanceTo(Point3d p) => GetVectorTo(p).Length;
        public Point3d TransformBy(Matrix3d m)
        {
            double x = m[0, 0] * X + m[0, 1] * Y + m[0, 2] * Z + m[0, 3];
            double y = m[1, 0] * X + m[1, 1] * Y + m[1, 2] * Z + m[1, 3];
            double z = m[2, 0] * X + m[2, 1] * Y + m[2, 2] * Z + m[2, 3];
            double w = m[3, 0] * X + m[3, 1] * Y + m[3, 2] * Z + m[3, 3];
            return w == 1 || w == 0 ? new Point3d(x, y, z) : new Point3d(x / w, y / w, z / w);
        }
        public double[] ToArray() => new[] { X, Y, Z };
        public static Vector3d operator -(Point3d a, Point3d b) => new Vector3d(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        public static Point3d operator +(Point3d a, Vector3d v) => new Point3d(a.X + v.X, a.Y + v.Y, a.Z + v.Z);
        public static Point3d operator -(Point3d a, Vector3d v) => new Point3d(a.X - v.X, a.Y - v.Y, a.Z - v.Z);
        public static Point3d operator *(Matrix3d m, Point3d p) => p.TransformBy(m);
        // Exact, by value (Equals and ==).
        public static bool operator ==(Point3d a, Point3d b) => a.X == b.X && a.Y == b.Y && a.Z == b.Z;
        public static bool operator !=(Point3d a, Point3d b) => !(a == b);
        public override bool Equals(object obj) => obj is Point3d p && p == this;
        public override int GetHashCode() => X.GetHashCode() ^ (Y.GetHashCode() * 397) ^ (Z.GetHashCode() * 7919);
        public override string ToString() => "(" + Fmt.D(X) + "," + Fmt.D(Y) + "," + Fmt.D(Z) + ")";
    }

    public struct Scale3d
    {
        public Scale3d(double factor) : this(factor, factor, factor) { }
        public Scale3d(double x, double y, double z) { X = x; Y = y; Z = z; }
        public double X { get; }
        public double Y { get; }
        public double Z { get; }
        public static bool operator ==(Scale3d a, Scale3d b) => a.X == b.X && a.Y == b.Y && a.Z == b.Z;
        public static bool operator !=(Scale3d a, Scale3d b) => !(a == b);
        public override bool Equals(object obj) => obj is Scale3d s && s == this;
        public override int GetHashCode() => X.GetHashCode() ^ (Y.GetHashCode() * 397) ^ (Z.GetHashCode() * 7919);
        public override string ToString() => "(" + Fmt.D(X) + "," + Fmt.D(Y) + "," + Fmt.D(Z) + ")";
    }

    // An infinite line through PointOnLine along Direction.
    public class Line3d
    {
        /// <summary>
        /// This stub declares no constructor, so PointOnLine and Direction always stay at their
        /// defaults (the origin and the zero vector), unlike AutoCAD's Line3d, which is built from
        /// a point and a direction or from two points. Mirroring on such a line normalizes a zero
        /// direction to zero and so gives the negated identity, a point reflection through the
        /// origin.
        /// </summary>
        public Point3d PointOnLine { get; }
        public Vector3d Direction { get; }
    }

    // 4x4 matrix acting on column vectors: p' = M * p, so (A * B) applies B first.
    public struct Matrix3d
    {
        private readonly double[] m; // row-major, null = identity

        public Matrix3d(double[] data)
        {
            if (data == null || data.Length != 16) throw new ArgumentException("16 values expected", nameof(data));
            m = (double[])data.Clone();
        }

        public double this[int row, int column] => m == null ? (row == column ? 1 : 0) : m[row * 4 + column];
        public double[] ToArray() { var a = new double[16]; for (int i = 0; i < 16; i++) a[i] = this[i / 4, i % 4]; return a; }
        public static Matrix3d Identity => new Matrix3d();

        public static Matrix3d Displacement(Vector3d v) =>
            new Matrix3d(new double[] { 1, 0, 0, v.X, 0, 1, 0, v.Y, 0, 0, 1, v.Z, 0, 0, 0, 1 });

        // Rotation by angle (right hand) about the axis through center.
        public static Matrix3d Rotation(double angle, Vector3d axis, Point3d center)
        {
            Vector3d k = axis.GetNormal();
            double c = Math.Cos(angle), s = Math.Sin(angle), t = 1 - c;
            double x = k.X, y = k.Y, z = k.Z;
            var r = new double[]
            {
                c + t * x * x, t * x * y - s * z, t * x * z + s * y, 0,
                t * x * y + s * z, c + t * y * y, t * y * z - s * x, 0,
                t * x * z - s * y, t * y * z + s * x, c + t * z * z, 0,
                0, 0, 0, 1
            };
            return WithFixedPoint(r, center);
        }

        // Mirroring about a line: the half turn about it (p' = 2*proj(p) - p).
        public static Matrix3d Mirroring(Line3d line)
        {
            Vector3d d = line.Direction.GetNormal();
            double x = d.X, y = d.Y, z = d.Z;
            var r = new double[]
            {
                2 * x * x - 1, 2 * x * y, 2 * x * z, 0,
                2 * x * y, 2 * y * y - 1, 2 * y * z, 0,
                2 * x * z, 2 * y * z, 2 * z * z - 1, 0,
                0, 0, 0, 1
            };
            return WithFixedPoint(r, line.PointOnLine);
        }

        // Maps the WCS XY plane to the plane with this normal, X and Y axes from AutoCAD's arbitrary axis algorithm.
        public static Matrix3d PlaneToWorld(Vector3d normal)
        {
            Vector3d n = normal.GetNormal();
            const double lim = 1.0 / 64;
            Vector3d ax = (Math.Abs(n.X) < lim && Math.Abs(n.Y) < lim ? Vector3d.YAxis : Vector3d.ZAxis).CrossProduct(n).GetNormal();
            Vector3d ay = n.CrossProduct(ax).GetNormal();
            return new Matrix3d(new double[] { ax.X, ay.X, n.X, 0, ax.Y, ay.Y, n.Y, 0, ax.Z, ay.Z, n.Z, 0, 0, 0, 0, 1 });
        }


        private static Matrix3d WithFixedPoint(double[] r, Point3d c)
        {
            for (int i = 0; i < 3; i++)
                r[i * 4 + 3] = (i == 0 ? c.X : i == 1 ? c.Y : c.Z) - (r[i * 4] * c.X + r[i * 4 + 1] * c.Y + r[i * 4 + 2] * c.Z);
            return new Matrix3d(r);
        }

        public Matrix3d Inverse()
        {
            double[] a = ToArray(), inv = Identity.ToArray();
            for (int col = 0; col < 4; col++)
            {
                int piv = col;
                for (int r = col + 1; r < 4; r++) if (Math.Abs(a[r * 4 + col]) > Math.Abs(a[piv * 4 + col])) piv = r;
                if (Math.Abs(a[piv * 4 + col]) < 1e-300) throw new Autodesk.AutoCAD.Runtime.Exception(ErrorStatus.eInvalidInput);
                if (piv != col)
                    for (int j = 0; j < 4; j++)
                    {
                        Swap(a, piv * 4 + j, col * 4 + j);
                        Swap(inv, piv * 4 + j, col * 4 + j);
                    }
                double p = a[col * 4 + col];
                for (int j = 0; j < 4; j++) { a[col * 4 + j] /= p; inv[col * 4 + j] /= p; }
                for (int r = 0; r < 4; r++)
                {
                    if (r == col) continue;
                    double f = a[r * 4 + col];
                    if (f == 0) continue;
                    for (int j = 0; j < 4; j++) { a[r * 4 + j] -= f * a[col * 4 + j]; inv[r * 4 + j] -= f * inv[col * 4 + j]; }
                }
            }
            return new Matrix3d(inv);
        }

        private static void Swap(double[] a, int i, int j) { double t = a[i]; a[i] = a[j]; a[j] = t; }


        public static Matrix3d operator *(Matrix3d a, Matrix3d b)
        {
            var r = new double[16];
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                {
                    double s = 0;
                    for (int k = 0; k < 4; k++) s += a[i, k] * b[k, j];
                    r[i * 4 + j] = s;
                }
            return new Matrix3d(r);
        }

        public static bool operator ==(Matrix3d a, Matrix3d b)
        {
            for (int i = 0; i < 16; i++) if (a[i / 4, i % 4] != b[i / 4, i % 4]) return false;
            return true;
        }
        public static bool operator !=(Matrix3d a, Matrix3d b) => !(a == b);
        public override bool Equals(object obj) => obj is Matrix3d o && o == this;
        public override int GetHashCode() { int h = 0; foreach (double d in ToArray()) h = h * 31 + d.GetHashCode(); return h; }
        public override string ToString()
        {
            var rows = new string[4];
            for (int i = 0; i < 4; i++)
                rows[i] = "(" + Fmt.D(this[i, 0]) + "," + Fmt.D(this[i, 1]) + "," + Fmt.D(this[i, 2]) + "," + Fmt.D(this[i, 3]) + ")";
            return "(" + string.Join(",", rows) + ")";
        }
    }

    public class Point3dCollection : DisposableWrapper, IList
    {
        private readonly List<Point3d> items = new List<Point3d>();

        public Point3dCollection() { }
        public Point3dCollection(Point3d[] points) { items.AddRange(points); }

        public int Count => items.Count;
        public Point3d this[int index] { get => items[index]; set => items[index] = value; }
        public int Add(Point3d value) { items.Add(value); return items.Count - 1; }
        public void AddRange(Point3dCollection values) { foreach (Point3d p in values) items.Add(p); }
        public bool Contains(Point3d value) => items.Contains(value); // exact equality
        public int IndexOf(Point3d value) => items.IndexOf(value);
        public void Remove(Point3d value) => items.Remove(value);
        public void RemoveAt(int index) => items.RemoveAt(index);
        public void Clear() => items.Clear();
        public IEnumerator GetEnumerator() => items.GetEnumerator();

        object IList.this[int index] { get => items[index]; set => items[index] = (Point3d)value; }
        bool IList.IsReadOnly => false;
        bool IList.IsFixedSize => false;
        int IList.Add(object value) => Add((Point3d)value);
        bool IList.Contains(object value) => value is Point3d p && Contains(p);
        int IList.IndexOf(object value) => value is Point3d p ? IndexOf(p) : -1;
        void IList.Insert(int index, object value) => items.Insert(index, (Point3d)value);
        void IList.Remove(object value) { if (value is Point3d p) Remove(p); }
        void ICollection.CopyTo(Array array, int index) => ((ICollection)items).CopyTo(array, index);
        object ICollection.SyncRoot => this;
        bool ICollection.IsSynchronized => false;
    }
}
