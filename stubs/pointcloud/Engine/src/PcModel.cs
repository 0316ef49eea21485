// Stand-in for the native point-cloud engine behind PointCloudInitializer (part 017): the clouds it holds, their
// named point selections, the selection boxes of the selection dialog, and a plain Delaunay triangulation in plan.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Dizfs_namespaceMgd;

namespace PointCloudEngine
{
    /// <summary>A loaded cloud: its points, display settings, named selections and georeference.</summary>
    public class PcModel
    {
        public string Name = "", Path = "";
        public List<double[]> Points = new List<double[]>();
        /// <summary>Dynamic zoom, view mode, point colour, triangle colour, max visible points.</summary>
        public long[] Settings = { 1, 0, 1, 1, 2000 };
        public List<KeyValuePair<string, List<int>>> Selections = new List<KeyValuePair<string, List<int>>>();
        /// <summary>Names of the active selections; null when none is set (the whole cloud is shown).</summary>
        public List<string> Active;
        /// <summary>Row-major 4x4 rototranslation applied by the last georeference (identity until then).</summary>
        public double[] Matrix = { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 };
        public List<object> Triangles = new List<object>();

        public List<int> Selection(string name)
        {
            foreach (var s in Selections)
                if (s.Key == name) return s.Value;
            return null;
        }

        /// <summary>Reads "x y z" lines (blank, tab, comma or semicolon between); other lines are skipped.</summary>
        public static PcModel LoadXyz(string file)
        {
            var m = new PcModel();
            foreach (string line in File.ReadAllLines(file))
            {
                string[] f = line.Split(new[] { ' ', '\t', ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
                double x, y, z;
                if (f.Length >= 3 && double.TryParse(f[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
                    && double.TryParse(f[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y)
                    && double.TryParse(f[2], NumberStyles.Float, CultureInfo.InvariantCulture, out z))
                    m.Points.Add(new[] { x, y, z });
            }
            return m;
        }

        /// <summary>Imports a scan: the import dialog sets filters and sub-sampling; null when it is cancelled.</summary>
        public static PcModel LoadZfs(string file)
        {
            IDizf dizf = IDizfFactoryMgd.getFactory().getDizf();
            if (dizf.GetGeneralData(file) == 0) return null;
            Zfscloud.IProcessingParam param = Zfscloud.ProcParamFactory.getProcessingParam(dizf);
            if (new Zfscloud.ParamForm(file, ref param).ShowDialog() != DialogResult.OK) return null;
            var m = new PcModel();
            for (int l = 0; l < dizf.Getlinenum(); l += Math.Max(1, dizf.Getlinesamp()))
                for (int p = 0; p < dizf.Getpixnum(); p += Math.Max(1, dizf.Getpixsamp()))
                {
                    double[] pt = new double[3];
                    if ((param.getApplyFilter() != 1 || dizf.InFilters(p, l)) && dizf.GetLocalPoint(p, l, pt))
                        m.Points.Add(pt);
                }
            return m;
        }

        public double[] Centroid()
        {
            double[] c = new double[3];
            foreach (double[] p in Points)
                for (int i = 0; i < 3; i++) c[i] += p[i] / Points.Count;
            return c;
        }

        public static double[] Apply(double[] m, double[] p)
        {
            double[] r = new double[3];
            for (int i = 0; i < 3; i++)
                r[i] = m[4 * i] * p[0] + m[4 * i + 1] * p[1] + m[4 * i + 2] * p[2] + m[4 * i + 3];
            return r;
        }
    }

    /// <summary>A slicing box: a slab of the given thickness across Normal, at Origin moved by Offset along it.</summary>
    public class PcBox
    {
        public double[] Origin = new double[3], Normal;
        public double Thickness = 1.0, Offset;

        public bool Contains(double[] p)
        {
            double d = 0;
            for (int i = 0; i < 3; i++) d += (p[i] - Origin[i] - Offset * Normal[i]) * Normal[i];
            return Math.Abs(d) <= Thickness / 2;
        }
    }

    /// <summary>The state of one selection dialog: its cloud, filtering on or off, and three boxes across X, Y, Z.</summary>
    public class PcSelector
    {
        public string Model = "";
        public bool On;
        public int ActiveBox;
        public PcBox[] Boxes = { new PcBox { Normal = new double[] { 1, 0, 0 } }, new PcBox { Normal = new double[] { 0, 1, 0 } }, new PcBox { Normal = new double[] { 0, 0, 1 } } };
    }

    /// <summary>Bowyer-Watson Delaunay triangulation of points in plan (x, y); returns index triples.</summary>
    public static class Delaunay
    {
        public static List<int[]> Triangulate(List<double[]> p)
        {
            int n = p.Count;
            double minX = double.MaxValue, minY = double.MaxValue, maxX = double.MinValue, maxY = double.MinValue;
            foreach (double[] q in p) { minX = Math.Min(minX, q[0]); minY = Math.Min(minY, q[1]); maxX = Math.Max(maxX, q[0]); maxY = Math.Max(maxY, q[1]); }
            double d = Math.Max(maxX - minX, maxY - minY) * 20 + 1, cx = (minX + maxX) / 2, cy = (minY + maxY) / 2;
            var v = new List<double[]>(p) { new[] { cx - d, cy - d }, new[] { cx + d, cy - d }, new[] { cx, cy + d } };
            var tris = new List<int[]> { new[] { n, n + 1, n + 2 } };
            for (int i = 0; i < n; i++)
            {
                var bad = tris.FindAll(t => InCircle(v[t[0]], v[t[1]], v[t[2]], v[i]));
                var edges = new List<int[]>();
                foreach (int[] t in bad)
                    for (int e = 0; e < 3; e++)
                    {
                        int a = t[e], b = t[(e + 1) % 3];
                        int k = edges.FindIndex(g => g[0] == b && g[1] == a);
                        if (k >= 0) edges.RemoveAt(k); else edges.Add(new[] { a, b });
                    }
                tris.RemoveAll(t => bad.Contains(t));
                foreach (int[] g in edges) tris.Add(new[] { g[0], g[1], i });
            }
            tris.RemoveAll(t => t[0] >= n || t[1] >= n || t[2] >= n);
            return tris;
        }

        private static bool InCircle(double[] a, double[] b, double[] c, double[] d)
        {
            double ax = a[0] - d[0], ay = a[1] - d[1], bx = b[0] - d[0], by = b[1] - d[1], cx = c[0] - d[0], cy = c[1] - d[1];
            double det = (ax * ax + ay * ay) * (bx * cy - cx * by) - (bx * bx + by * by) * (ax * cy - cx * ay) + (cx * cx + cy * cy) * (ax * by - bx * ay);
            double orient = (b[0] - a[0]) * (c[1] - a[1]) - (b[1] - a[1]) * (c[0] - a[0]);
            return orient > 0 ? det > 0 : det < 0;
        }
    }
}
