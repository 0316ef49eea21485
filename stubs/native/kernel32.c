/* Stands in for Windows' kernel32.dll where the product calls it and Mono does not map the call itself (009
   AcCustomize: GetACP, the code page written in the RTF of the property pane's help text): the code page of the
   environment's character set (LC_ALL, LC_CTYPE, LANG): 65001 for UTF-8, else 1252, Windows' Western code page. */
#include <stdlib.h>
#include <string.h>

unsigned GetACP(void)
{
	const char *names[] = { "LC_ALL", "LC_CTYPE", "LANG" }, *locale = NULL;
	size_t i;
	for (i = 0; i < 3 && (!locale || !*locale); i++)
		locale = getenv(names[i]);
	if (locale && (strstr(locale, "UTF-8") || strstr(locale, "utf8") || strstr(locale, "UTF8") || strstr(locale, "utf-8")))
		return 65001;
	return 1252;
}
