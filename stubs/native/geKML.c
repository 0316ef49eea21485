/* Stands in for geKML.dll, the KML/KMZ reader called by 025 KMLimport (Form1.buttonOpen_Click):
   GetPlacemarksFromKML reads a .kml file, or the first .kml entry of a .kmz (zip) file, and returns a
   header {numEl, placemarks} over a flat preorder list: each Document/Folder is followed by its
   childrenNum direct children. A placemark takes its first Point, LineString or Polygon (outer ring,
   closed), its line colour/width from its Style (inline, or by styleUrl through a StyleMap's normal
   pair), and as layer the name of its enclosing Folder (the file name without extension at the top).
   The list stays valid until the next call; an unreadable file gives a NULL header. */
#define _GNU_SOURCE
#include <locale.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <libxml/parser.h>
#include <libxml/tree.h>
#include <zlib.h>

typedef struct { double x, y, z; } PtMgd;
typedef struct {
    int isFolder, childrenNum, type, pl_geometry, altitudeMode, altitude_offset, altitude;
    char *name, *layer;
    double width_normal, red_normal, green_normal, blue_normal;
    int closedLine, pointsNum;
    PtMgd *coordinates;
} Placemark;
typedef struct { int numEl; Placemark *placemarks; } Header;

static Header header;
static xmlDocPtr doc;

static int is(xmlNodePtr n, const char *name)
{
    return n && n->type == XML_ELEMENT_NODE && !strcmp((const char *)n->name, name);
}

static xmlNodePtr child(xmlNodePtr n, const char *name)
{
    for (xmlNodePtr c = n ? n->children : NULL; c; c = c->next)
        if (is(c, name)) return c;
    return NULL;
}

static char *text(xmlNodePtr n)   /* malloc'd, trimmed; "" when absent */
{
    char *s = n ? (char *)xmlNodeGetContent(n) : NULL, *b = s ? s : "", *r;
    while (*b == ' ' || *b == '\n' || *b == '\r' || *b == '\t') b++;
    r = strdup(b);
    for (size_t l = strlen(r); l && strchr(" \n\r\t", r[l - 1]); l--) r[l - 1] = 0;
    if (s) xmlFree(s);
    return r;
}

/* first element named name in document order below n (n itself included) */
static xmlNodePtr find(xmlNodePtr n, const char *name)
{
    for (; n; n = n->next) {
        if (is(n, name)) return n;
        xmlNodePtr f = find(n->children, name);
        if (f) return f;
    }
    return NULL;
}

static xmlNodePtr style_by_id(xmlNodePtr root, const char *url)
{
    if (!url || url[0] != '#') return NULL;
    for (xmlNodePtr n = root; n; n = n->next) {
        if (n->type == XML_ELEMENT_NODE && (is(n, "Style") || is(n, "StyleMap"))) {
            xmlChar *id = xmlGetProp(n, (const xmlChar *)"id");
            int same = id && !strcmp((char *)id, url + 1);
            xmlFree(id);
            if (same) return n;
        }
        xmlNodePtr f = style_by_id(n->children, url);
        if (f) return f;
    }
    return NULL;
}

static void line_style(Placemark *p, xmlNodePtr style, int depth)
{
    if (!style || depth > 4) return;
    if (is(style, "StyleMap")) {
        for (xmlNodePtr pair = style->children; pair; pair = pair->next) {
            char *key = text(child(pair, "key")), *url = text(child(pair, "styleUrl"));
            if (is(pair, "Pair") && !strcmp(key, "normal"))
                line_style(p, style_by_id(xmlDocGetRootElement(doc), url), depth + 1);
            free(key); free(url);
        }
        return;
    }
    xmlNodePtr ls = child(style, "LineStyle");
    char *color = text(child(ls, "color")), *width = text(child(ls, "width"));
    if (strlen(color) == 8) {   /* aabbggrr */
        unsigned v = (unsigned)strtoul(color, NULL, 16);
        p->red_normal = v & 0xff; p->green_normal = (v >> 8) & 0xff; p->blue_normal = (v >> 16) & 0xff;
    }
    if (*width) p->width_normal = atof(width);
    free(color); free(width);
}

static void coordinates(Placemark *p, xmlNodePtr geom)
{
    char *s = text(find(geom->children, "coordinates")), *q = s;
    int cap = 8;
    locale_t c = newlocale(LC_NUMERIC_MASK, "C", (locale_t)0), old = uselocale(c);   /* '.' decimals */
    p->coordinates = malloc(cap * sizeof(PtMgd));
    while (*q) {
        PtMgd pt = { 0, 0, 0 };
        char *end;
        pt.x = strtod(q, &end);
        if (end == q) break;
        q = end;
        if (*q == ',') { pt.y = strtod(q + 1, &q); }
        if (*q == ',') { pt.z = strtod(q + 1, &q); }
        if (p->pointsNum == cap) p->coordinates = realloc(p->coordinates, (cap *= 2) * sizeof(PtMgd));
        p->coordinates[p->pointsNum++] = pt;
        while (*q == ' ' || *q == '\n' || *q == '\r' || *q == '\t') q++;
    }
    uselocale(old);
    freelocale(c);
    free(s);
}

static Placemark *add(void)
{
    header.placemarks = realloc(header.placemarks, (header.numEl + 1) * sizeof(Placemark));
    Placemark *p = &header.placemarks[header.numEl++];
    memset(p, 0, sizeof *p);
    return p;
}

static void placemark(xmlNodePtr n, const char *layer)
{
    static const char *modes[] = { "clampToGround", "relativeToGround", "absolute", "clampToSeaFloor", "relativeToSeaFloor" };
    Placemark *p = add();
    xmlNodePtr geom = find(n->children, "Point");
    xmlNodePtr line = find(n->children, "LineString"), poly = find(n->children, "Polygon");
    p->name = text(child(n, "name"));
    p->layer = strdup(layer);
    p->width_normal = 1; p->red_normal = p->green_normal = p->blue_normal = 255;
    p->pl_geometry = p->type = -1;
    if (geom) { p->type = 0; p->pl_geometry = 0; }
    else if ((geom = line)) { p->type = 1; p->pl_geometry = 1; }
    else if ((geom = poly)) { p->type = 1; p->pl_geometry = 2; p->closedLine = 1; geom = find(poly->children, "outerBoundaryIs"); }
    xmlNodePtr style = child(n, "Style");
    char *url = text(child(n, "styleUrl"));
    line_style(p, style ? style : style_by_id(xmlDocGetRootElement(doc), url), 0);
    free(url);
    if (!geom) return;
    coordinates(p, geom);
    /* a closed ring repeats its first point at the end: the polyline is drawn closed instead */
    if (p->closedLine && p->pointsNum > 1 && !memcmp(&p->coordinates[0], &p->coordinates[p->pointsNum - 1], sizeof(PtMgd)))
        p->pointsNum--;
    char *mode = text(find(n->children, "altitudeMode"));   /* kml: or gx: */
    for (int i = 0; i < 5; i++)
        if (!strcmp(mode, modes[i])) p->altitudeMode = i;
    free(mode);
    if (p->pointsNum > 0) {
        p->altitude = (int)p->coordinates[0].z;
        if (p->altitudeMode == 1 || p->altitudeMode == 4) p->altitude_offset = p->altitude;
    }
}

/* adds the features below n; returns how many direct entries were added */
static int features(xmlNodePtr n, const char *layer)
{
    int count = 0;
    for (xmlNodePtr c = n; c; c = c->next) {
        if (is(c, "Document") || is(c, "Folder")) {
            int at = header.numEl;
            Placemark *f = add();
            f->isFolder = 1; f->type = f->pl_geometry = -1;
            f->name = text(child(c, "name"));
            f->layer = strdup(is(c, "Folder") && *f->name ? f->name : layer);
            char *lay = strdup(f->layer);
            int kids = features(c->children, lay);
            header.placemarks[at].childrenNum = kids;   /* add() may have moved the array */
            free(lay);
            count++;
        } else if (is(c, "Placemark")) {
            placemark(c, layer);
            count++;
        }
    }
    return count;
}

/* first .kml entry of a zip file, inflated; NULL when none */
static char *kmz_entry(const unsigned char *z, long size, long *outLen)
{
    for (long i = 0; i + 30 <= size && !memcmp(z + i, "PK\3\4", 4);) {
        int method = z[i + 8] | z[i + 9] << 8, nlen = z[i + 26] | z[i + 27] << 8, xlen = z[i + 28] | z[i + 29] << 8;
        unsigned long csize = z[i + 18] | z[i + 19] << 8 | z[i + 20] << 16 | (unsigned long)z[i + 21] << 24;
        unsigned long usize = z[i + 22] | z[i + 23] << 8 | z[i + 24] << 16 | (unsigned long)z[i + 25] << 24;
        const unsigned char *data = z + i + 30 + nlen + xlen;
        if (nlen > 4 && !memcmp(z + i + 30 + nlen - 4, ".kml", 4) && data + csize <= z + size) {
            char *out = malloc(usize + 1);
            if (method == 0) memcpy(out, data, usize);
            else {
                z_stream s; memset(&s, 0, sizeof s);
                s.next_in = (unsigned char *)data; s.avail_in = csize;
                s.next_out = (unsigned char *)out; s.avail_out = usize;
                if (inflateInit2(&s, -MAX_WBITS) != Z_OK || inflate(&s, Z_FINISH) != Z_STREAM_END) { inflateEnd(&s); free(out); return NULL; }
                inflateEnd(&s);
            }
            *outLen = usize;
            return out;
        }
        i = data - z + csize;
    }
    return NULL;
}

static void release(void)
{
    for (int i = 0; i < header.numEl; i++) {
        free(header.placemarks[i].name); free(header.placemarks[i].layer); free(header.placemarks[i].coordinates);
    }
    free(header.placemarks);
    memset(&header, 0, sizeof header);
    if (doc) xmlFreeDoc(doc);
    doc = NULL;
}

void GetPlacemarksFromKML(const char *kmlFileFullPath, const char *kmlFileNameOnly, Header **structPtr)
{
    *structPtr = NULL;
    release();
    FILE *f = fopen(kmlFileFullPath, "rb");
    if (!f) return;
    fseek(f, 0, SEEK_END);
    long size = ftell(f), len;
    unsigned char *buf = malloc(size + 1);
    fseek(f, 0, SEEK_SET);
    size = (long)fread(buf, 1, size, f);
    fclose(f);
    char *xml = (char *)buf;
    if (size > 4 && !memcmp(buf, "PK\3\4", 4)) xml = kmz_entry(buf, size, &len);
    else len = size;
    if (xml) doc = xmlReadMemory(xml, (int)len, kmlFileNameOnly, NULL, XML_PARSE_NOERROR | XML_PARSE_NOWARNING);
    if (xml != (char *)buf) free(xml);
    free(buf);
    if (!doc) return;
    char *layer = strdup(kmlFileNameOnly), *dot = strrchr(layer, '.');
    if (dot) *dot = 0;
    xmlNodePtr root = xmlDocGetRootElement(doc);
    features(root ? root->children : NULL, layer);
    free(layer);
    *structPtr = &header;
}
