/* Calls a static method of the CAD host stand-in (assembly cadhost, stubs/cadhost/src/Part010.cs) from
   a native stand-in, through the embedding interface of the runtime these libraries are loaded into
   (Mono): as the host's own modules would call into the host. */
#include <stddef.h>

extern void *mono_domain_get(void);
extern void *mono_image_loaded(const char *name);
extern void *mono_method_desc_new(const char *name, int include_namespace);
extern void *mono_method_desc_search_in_image(void *desc, void *image);
extern void mono_method_desc_free(void *desc);
extern void *mono_runtime_invoke(void *method, void *obj, void **params, void **exc);
extern void *mono_object_unbox(void *obj);
extern void *mono_string_new(void *domain, const char *text);
extern char *mono_string_to_utf8(void *string);
extern void mono_free(void *p);

/* "CadHost.Part010:Method(args)"; NULL when the host is not loaded or the call throws */
static void *host_call(const char *method, void **args)
{
    void *image = mono_image_loaded("cadhost"), *desc, *m, *exc = NULL, *ret;
    if (!image) return NULL;
    desc = mono_method_desc_new(method, 1);
    m = mono_method_desc_search_in_image(desc, image);
    mono_method_desc_free(desc);
    if (!m) return NULL;
    ret = mono_runtime_invoke(m, NULL, args, &exc);
    return exc ? NULL : ret;
}
