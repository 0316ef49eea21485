/* Stands in for GestSistCoordinate.dll, the coordinate-system picker called by 010 ge_exp and 025
   KMLimport: InizializzaDesc lists the systems TestDll2005 converts, asks the user for one (by code or
   number, a line typed to the host stand-in) and writes its code, description and projection into the
   caller's buffers (UTF-16, capacities 20, 500, 10). Returns 0 when nothing is chosen. */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include "host.h"

static const char *sistemi[][3] = {
    { "WGS84", "WGS84, geographic (longitude, latitude)", "GEO" },
    { "WGS84-UTM32", "WGS84, UTM zone 32 N", "UTM" },
    { "WGS84-UTM33", "WGS84, UTM zone 33 N", "UTM" },
    { "WGS84-UTM", "WGS84,UTM", "UTM" },
    { "ITALY-W", "Italy, Gauss-Boaga, Fuso Ovest", "GB" },
    { "ITALY-E", "Italy, Gauss-Boaga, Fuso Est", "GB" },
};
#define N_SISTEMI (int)(sizeof sistemi / sizeof sistemi[0])

static void put(uint16_t *out, const char *s, int cap)
{
    int i = 0;
    for (; s[i] && i < cap - 1; i++) out[i] = (unsigned char)s[i];
    out[i] = 0;
}

int InizializzaDesc(uint16_t *Codice, uint16_t *Descrizione, uint16_t *cod_proj)
{
    char msg[1024] = "Coordinate systems:\n";
    for (int i = 0; i < N_SISTEMI; i++)
        snprintf(msg + strlen(msg), sizeof msg - strlen(msg), "  %d  %-12s %s\n", i + 1, sistemi[i][0], sistemi[i][1]);
    strncat(msg, "Coordinate system (code or number): ", sizeof msg - strlen(msg) - 1);
    void *args[1] = { mono_string_new(mono_domain_get(), msg) };
    void *ret = host_call("CadHost.Part010:Chiedi(string)", args);
    if (!ret) return 0;
    char *scelta = mono_string_to_utf8(ret);
    int k = -1;
    for (int i = 0; i < N_SISTEMI; i++)
        if (!strcasecmp(scelta, sistemi[i][0]) || atoi(scelta) == i + 1) k = i;
    mono_free(scelta);
    if (k < 0) return 0;
    put(Codice, sistemi[k][0], 20);
    put(Descrizione, sistemi[k][1], 500);
    put(cod_proj, sistemi[k][2], 10);
    return 1;
}
