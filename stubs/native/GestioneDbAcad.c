/* Stands in for the host module GestioneDbAcad.arx called by 010 ge_exp: SelezionaEntita lets the user
   pick entities of the host stand-in's drawing and hands back their points (the work is done on the
   host side: CadHost.Part010.SelezionaEntita). */
#include "host.h"

int SelezionaEntita(void **structPtr)
{
    void *ret = host_call("CadHost.Part010:SelezionaEntita()", NULL);
    *structPtr = ret ? *(void **)mono_object_unbox(ret) : NULL;
    return *structPtr != NULL;
}
