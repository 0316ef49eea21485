// Stand-in for the scan-file reader Dizfs_namespaceMgd (the managed wrapper of a native .zfs reader, not in the repo):
// reads the header and range data of a .zfs laser scan and writes its panorama bitmap. The .zfs layout read here is
// plain text of its own: lines "key value" (pixnum, linenum, horfrom and horperpixel in degrees, vertfrom and
// vertperpixel in radians; optionally mindist, maxdist, minrf, maxrf, pixsamp, linesamp), then a line "data" followed
// by one line per scan line holding pixnum pairs "range reflectivity".
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;

namespace Dizfs_namespaceMgd
{
    public interface IDizf
    {
        int GetGeneralData(string zfsFile);
        int Getpixnum();
        int Getlinenum();
        double Getmindist();
        double Getmaxdist();
        int Getminrf();
        int Getmaxrf();
        int Getpixsamp();
        int Getlinesamp();
        void Setmindist(double d);
        void Setmaxdist(double d);
        void Setminrf(int rf);
        void Setmaxrf(int rf);
        void Setpixsamp(int s);
        void Setlinesamp(int s);
        double GetHorFromAngle();
        double GetVertFromAnglerad();
        double GetHorPerPixel();
        double GetVertPerPixel();
        int GetImgWidth();
        int GetImgHeight();
        int GetBmpFromRangePoint(string path, string name, int mode, int minline, int maxline, int minpixel, int maxpixel, int applyfilter);
        /// <summary>Local scanner coordinates of a scan pixel; false where it holds no range.</summary>
        bool GetLocalPoint(int pixel, int line, double[] pt);
        /// <summary>True where the pixel's range and reflectivity pass the filters.</summary>
        bool InFilters(int pixel, int line);
    }

    public class IDizfFactoryMgd
    {
        private static readonly IDizfFactoryMgd factory = new IDizfFactoryMgd();

        public static IDizfFactoryMgd getFactory()
        {
            return factory;
        }

        public IDizf getDizf()
        {
            return new Dizf();
        }
    }

    internal class Dizf : IDizf
    {
        private int pixnum, linenum, minrf, maxrf = 65535, pixsamp = 1, linesamp = 1;
        private double horfrom, horperpixel, vertfrom, vertperpixel, mindist, maxdist = 1e9;
        private float[,] range;
        private int[,] rf;

        public int GetGeneralData(string zfsFile)
        {
            try
            {
                var head = new Dictionary<string, double>();
                string[] lines = File.ReadAllLines(zfsFile);
                int i = 0;
                for (; i < lines.Length && lines[i].Trim() != "data"; i++)
                {
                    string[] kv = lines[i].Split(new[] { ' ', '\t', '=' }, StringSplitOptions.RemoveEmptyEntries);
                    if (kv.Length == 2)
                        head[kv[0].ToLowerInvariant()] = double.Parse(kv[1], CultureInfo.InvariantCulture);
                }
                pixnum = (int)head["pixnum"]; linenum = (int)head["linenum"];
                horfrom = head["horfrom"]; horperpixel = head["horperpixel"];
                vertfrom = head["vertfrom"]; vertperpixel = head["vertperpixel"];
                double v;
                if (head.TryGetValue("mindist", out v)) mindist = v;
                if (head.TryGetValue("maxdist", out v)) maxdist = v;
                if (head.TryGetValue("minrf", out v)) minrf = (int)v;
                if (head.TryGetValue("maxrf", out v)) maxrf = (int)v;
                if (head.TryGetValue("pixsamp", out v)) pixsamp = (int)v;
                if (head.TryGetValue("linesamp", out v)) linesamp = (int)v;
                range = new float[linenum, pixnum];
                rf = new int[linenum, pixnum];
                for (int l = 0; l < linenum && ++i < lines.Length; l++)
                {
                    string[] f = lines[i].Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                    for (int p = 0; p < pixnum && 2 * p + 1 < f.Length; p++)
                    {
                        range[l, p] = float.Parse(f[2 * p], CultureInfo.InvariantCulture);
                        rf[l, p] = int.Parse(f[2 * p + 1], CultureInfo.InvariantCulture);
                    }
                }
                return 1;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public int Getpixnum() { return pixnum; }
        public int Getlinenum() { return linenum; }
        public double Getmindist() { return mindist; }
        public double Getmaxdist() { return maxdist; }
        public int Getminrf() { return minrf; }
        public int Getmaxrf() { return maxrf; }
        public int Getpixsamp() { return pixsamp; }
        public int Getlinesamp() { return linesamp; }
        public void Setmindist(double d) { mindist = d; }
        public void Setmaxdist(double d) { maxdist = d; }
        public void Setminrf(int r) { minrf = r; }
        public void Setmaxrf(int r) { maxrf = r; }
        public void Setpixsamp(int s) { pixsamp = s; }
        public void Setlinesamp(int s) { linesamp = s; }
        public double GetHorFromAngle() { return horfrom; }
        public double GetVertFromAnglerad() { return vertfrom; }
        public double GetHorPerPixel() { return horperpixel; }
        public double GetVertPerPixel() { return vertperpixel; }
        // The panorama unrolls the two half-turns of the scan side by side, half a profile high.
        public int GetImgWidth() { return 2 * linenum; }
        public int GetImgHeight() { return pixnum / 2; }

        public bool InFilters(int pixel, int line)
        {
            double r = range[line, pixel];
            return r > 0 && r >= mindist && r <= maxdist && rf[line, pixel] >= minrf && rf[line, pixel] <= maxrf;
        }

        public bool GetLocalPoint(int pixel, int line, double[] pt)
        {
            if (range == null || line < 0 || line >= linenum || pixel < 0 || pixel >= pixnum || range[line, pixel] <= 0)
                return false;
            double r = range[line, pixel];
            double h = (horfrom + line * horperpixel) * Math.PI / 180.0;
            double v = vertfrom + pixel * vertperpixel;
            pt[0] = r * Math.Cos(v) * Math.Cos(h);
            pt[1] = r * Math.Cos(v) * Math.Sin(h);
            pt[2] = r * Math.Sin(v);
            return true;
        }

        /// <summary>
        /// Writes path+name+".bmp": image rows minline..maxline and columns minpixel..maxpixel of the panorama, grey
        /// by reflectivity; with applyfilter set, pixels outside the filters stay black.
        /// </summary>
        public int GetBmpFromRangePoint(string path, string name, int mode, int minline, int maxline, int minpixel, int maxpixel, int applyfilter)
        {
            if (GetGeneralData(path + name + ".zfs") == 0 || maxpixel <= minpixel || maxline <= minline)
                return 0;
            using (var bmp = new Bitmap(maxpixel - minpixel, maxline - minline))
            {
                for (int x = minpixel; x < maxpixel; x++)
                    for (int y = minline; y < maxline; y++)
                    {
                        int line = x < linenum ? x : x - linenum;
                        int pixel = x < linenum ? pixnum / 2 - y : y + pixnum / 2 + 1;
                        int g = 0;
                        if (pixel >= 0 && pixel < pixnum && line < linenum && range[line, pixel] > 0 && (applyfilter == 0 || InFilters(pixel, line)))
                            g = Math.Min(255, Math.Max(0, 255 * (rf[line, pixel] - minrf) / Math.Max(1, maxrf - minrf)));
                        bmp.SetPixel(x - minpixel, y - minline, Color.FromArgb(g, g, g));
                    }
                bmp.Save(path + name + ".bmp", ImageFormat.Bmp);
            }
            return 1;
        }
    }
}
