/* Stands in for TestDll2005.dll, the coordinate transform called by 010 ge_exp and 025 KMLimport:
   Trasforma / TrasformaPtArray convert points from one coordinate system to another, in place.
   Systems (codes as GestSistCoordinate offers them): WGS84 (lon, lat in degrees, ellipsoidal height),
   WGS84-UTMnn (UTM zone nn north; bare WGS84-UTM takes the zone from the longitude going to UTM and
   zone 32 coming from it), ITALY-W / ITALY-E (Gauss-Boaga west/east zone on Roma 40, datum shift by
   the 7-parameter Helmert EPSG:1660). An unknown code leaves the point unchanged. */
#include <math.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

typedef struct { double x, y, z; } PtMgd;

#define DEG (M_PI / 180.0)
#define SEC (M_PI / 648000.0)
static const double WGS_A = 6378137.0, WGS_F = 1 / 298.257223563;
static const double INT_A = 6378388.0, INT_F = 1 / 297.0;
/* Roma 40 -> WGS84, position vector: dx dy dz (m), rx ry rz ("), ds (ppm) */
static const double ROMA40[7] = { -104.1, -49.1, -9.9, 0.971, -2.917, 0.714, -11.68 };

typedef struct { int ok, geo, roma40; double lon0, fe; } Sys;

static void utf16_to_ascii(const uint16_t *w, char *out, int n)
{
    int i = 0;
    for (; w && w[i] && i < n - 1; i++) out[i] = (char)w[i];
    out[i] = 0;
}

/* zoneLon: longitude (degrees) of the point when it is in WGS84, used by bare WGS84-UTM */
static Sys parse(const uint16_t *w, double zoneLon)
{
    char c[64]; Sys s = { 1, 0, 0, 0, 500000 };
    utf16_to_ascii(w, c, sizeof c);
    if (!strcmp(c, "WGS84")) s.geo = 1;
    else if (!strcmp(c, "ITALY-W")) { s.roma40 = 1; s.lon0 = 9; s.fe = 1500000; }
    else if (!strcmp(c, "ITALY-E")) { s.roma40 = 1; s.lon0 = 15; s.fe = 2520000; }
    else if (!strncmp(c, "WGS84-UTM", 9)) {
        int zone = c[9] ? atoi(c + 9) : (isnan(zoneLon) ? 32 : (int)floor((zoneLon + 180) / 6) + 1);
        if (zone < 1 || zone > 60) s.ok = 0;
        s.lon0 = zone * 6 - 183;
    } else s.ok = 0;
    return s;
}

static double meridian(double a, double e2, double phi)
{
    double e4 = e2 * e2, e6 = e4 * e2;
    return a * ((1 - e2 / 4 - 3 * e4 / 64 - 5 * e6 / 256) * phi - (3 * e2 / 8 + 3 * e4 / 32 + 45 * e6 / 1024) * sin(2 * phi)
                + (15 * e4 / 256 + 45 * e6 / 1024) * sin(4 * phi) - (35 * e6 / 3072) * sin(6 * phi));
}

/* Transverse Mercator, k0 0.9996, false northing 0 (Snyder's series) */
static void tm_forward(double a, double f, double lon0, double fe, double lon, double lat, double *x, double *y)
{
    double e2 = f * (2 - f), ep2 = e2 / (1 - e2), k0 = 0.9996, phi = lat * DEG;
    double N = a / sqrt(1 - e2 * sin(phi) * sin(phi)), T = tan(phi) * tan(phi), C = ep2 * cos(phi) * cos(phi);
    double A = (lon - lon0) * DEG * cos(phi);
    *x = fe + k0 * N * (A + (1 - T + C) * pow(A, 3) / 6 + (5 - 18 * T + T * T + 72 * C - 58 * ep2) * pow(A, 5) / 120);
    *y = k0 * (meridian(a, e2, phi) + N * tan(phi) * (A * A / 2 + (5 - T + 9 * C + 4 * C * C) * pow(A, 4) / 24
                                                   + (61 - 58 * T + T * T + 600 * C - 330 * ep2) * pow(A, 6) / 720));
}

static void tm_inverse(double a, double f, double lon0, double fe, double x, double y, double *lon, double *lat)
{
    double e2 = f * (2 - f), ep2 = e2 / (1 - e2), k0 = 0.9996, e4 = e2 * e2, e6 = e4 * e2;
    double mu = y / k0 / (a * (1 - e2 / 4 - 3 * e4 / 64 - 5 * e6 / 256));
    double e1 = (1 - sqrt(1 - e2)) / (1 + sqrt(1 - e2));
    double p1 = mu + (3 * e1 / 2 - 27 * pow(e1, 3) / 32) * sin(2 * mu) + (21 * e1 * e1 / 16 - 55 * pow(e1, 4) / 32) * sin(4 * mu)
              + (151 * pow(e1, 3) / 96) * sin(6 * mu) + (1097 * pow(e1, 4) / 512) * sin(8 * mu);
    double C1 = ep2 * cos(p1) * cos(p1), T1 = tan(p1) * tan(p1), s2 = 1 - e2 * sin(p1) * sin(p1);
    double N1 = a / sqrt(s2), R1 = a * (1 - e2) / pow(s2, 1.5), D = (x - fe) / (N1 * k0);
    *lat = (p1 - (N1 * tan(p1) / R1) * (D * D / 2 - (5 + 3 * T1 + 10 * C1 - 4 * C1 * C1 - 9 * ep2) * pow(D, 4) / 24
                                        + (61 + 90 * T1 + 298 * C1 + 45 * T1 * T1 - 252 * ep2 - 3 * C1 * C1) * pow(D, 6) / 720)) / DEG;
    *lon = lon0 + (D - (1 + 2 * T1 + C1) * pow(D, 3) / 6 + (5 - 2 * C1 + 28 * T1 - 3 * C1 * C1 + 8 * ep2 + 24 * T1 * T1) * pow(D, 5) / 120)
                  / cos(p1) / DEG;
}

/* Geodetic (degrees, m) on one ellipsoid to the other through geocentric coordinates and the Helmert
   shift; toWgs selects the direction Roma 40 -> WGS84 or back (transposed rotation). */
static void datum_shift(int toWgs, double *lon, double *lat, double *h)
{
    double a = toWgs ? INT_A : WGS_A, f = toWgs ? INT_F : WGS_F, e2 = f * (2 - f);
    double phi = *lat * DEG, lam = *lon * DEG, N = a / sqrt(1 - e2 * sin(phi) * sin(phi));
    double X = (N + *h) * cos(phi) * cos(lam), Y = (N + *h) * cos(phi) * sin(lam), Z = (N * (1 - e2) + *h) * sin(phi);
    double rx = ROMA40[3] * SEC, ry = ROMA40[4] * SEC, rz = ROMA40[5] * SEC, k = 1 + ROMA40[6] * 1e-6, X2, Y2, Z2;
    if (toWgs) {
        X2 = ROMA40[0] + k * (X - rz * Y + ry * Z);
        Y2 = ROMA40[1] + k * (rz * X + Y - rx * Z);
        Z2 = ROMA40[2] + k * (-ry * X + rx * Y + Z);
    } else {
        X -= ROMA40[0]; Y -= ROMA40[1]; Z -= ROMA40[2];
        X2 = (X + rz * Y - ry * Z) / k;
        Y2 = (-rz * X + Y + rx * Z) / k;
        Z2 = (ry * X - rx * Y + Z) / k;
    }
    a = toWgs ? WGS_A : INT_A; f = toWgs ? WGS_F : INT_F; e2 = f * (2 - f);
    double p = sqrt(X2 * X2 + Y2 * Y2), ph = atan2(Z2, p * (1 - e2));
    for (int i = 0; i < 10; i++) {
        N = a / sqrt(1 - e2 * sin(ph) * sin(ph));
        *h = p / cos(ph) - N;
        ph = atan2(Z2, p * (1 - e2 * N / (N + *h)));
    }
    *lat = ph / DEG;
    *lon = atan2(Y2, X2) / DEG;
}

static void transform(const uint16_t *in, const uint16_t *out, double *x, double *y, double *z)
{
    Sys si = parse(in, NAN), so;
    double lon = *x, lat = *y, h = *z;
    if (!si.ok) return;
    if (!si.geo) {
        tm_inverse(si.roma40 ? INT_A : WGS_A, si.roma40 ? INT_F : WGS_F, si.lon0, si.fe, *x, *y, &lon, &lat);
        if (si.roma40) datum_shift(1, &lon, &lat, &h);
    }
    so = parse(out, lon);
    if (!so.ok) return;
    if (!so.geo) {
        if (so.roma40) datum_shift(0, &lon, &lat, &h);
        tm_forward(so.roma40 ? INT_A : WGS_A, so.roma40 ? INT_F : WGS_F, so.lon0, so.fe, lon, lat, &lon, &lat);
    }
    *x = lon; *y = lat; *z = h;
}

void Trasforma(const uint16_t *sistemaIn, const uint16_t *sistemaOut, double *lon, double *lat, double *quota)
{
    transform(sistemaIn, sistemaOut, lon, lat, quota);
}

void TrasformaPtArray(const uint16_t *sistemaIn, const uint16_t *sistemaOut, int arraylen, PtMgd *ptArray)
{
    for (int i = 0; i < arraylen; i++)
        transform(sistemaIn, sistemaOut, &ptArray[i].x, &ptArray[i].y, &ptArray[i].z);
}
