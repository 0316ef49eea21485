/* Stands in for the host's userdata.dll where the code calls it (005 NativeMethod.acudGetProductUILanguage, for
   MigUtil.GetProductLanguageFolder): the product's UI language as a culture name ("en-US"), taken from the
   locale of the environment (LC_ALL, LC_MESSAGES, LANG, "en-US" for none or C/POSIX) as the product's
   language is the one it runs in; and (004 NativeMethods.UserData.GetProductName) the host's product name, the
   stand-in host's own, "cadhost". The caller marshals the returned string itself and does not free it.
   Also the host's user data caches (009 UserDataUtil.GetACADUserDataCacheLangPath, where the shipped originals of
   the customization files are looked for under Support): the user's own, ~/.cadhost, and that of the product's
   language beside the host, <host folder>/UserDataCache/<language>. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <libgen.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

static char language[32];

const char *acudGetProductUILanguage(void)
{
	const char *names[] = { "LC_ALL", "LC_MESSAGES", "LANG" }, *locale = NULL;
	size_t i, n;
	for (i = 0; i < 3 && (!locale || !*locale); i++)
		locale = getenv(names[i]);
	if (!locale || !*locale || !strcmp(locale, "C") || !strcmp(locale, "POSIX") || !strncmp(locale, "C.", 2))
		locale = "en_US";
	/* "it_IT.UTF-8@euro" -> "it-IT" */
	for (n = 0; locale[n] && locale[n] != '.' && locale[n] != '@' && n < sizeof language - 1; n++)
		language[n] = locale[n] == '_' ? '-' : locale[n];
	language[n] = 0;
	return language;
}

const char *acudGetProductName(void)
{
	return "cadhost";
}

/* Writes the two cache folders (at most size characters with the terminator each); returns the length of the
   language cache's path. */
unsigned GetACADUserDataCacheLangPath(char *userDataCachePath, char *userDataCacheLangPath, unsigned size)
{
	Dl_info info;
	char file[4096] = "./", *here = ".";
	const char *home = getenv("HOME");
	if (dladdr((void *)GetACADUserDataCacheLangPath, &info) && info.dli_fname)
	{
		snprintf(file, sizeof file, "%s", info.dli_fname);
		here = dirname(file);
	}
	snprintf(userDataCachePath, size, "%s/.cadhost", home ? home : ".");
	snprintf(userDataCacheLangPath, size, "%s/UserDataCache/%s", here, acudGetProductUILanguage());
	return (unsigned)strlen(userDataCacheLangPath);
}
