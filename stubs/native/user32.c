/* Stands in for Windows' user32.dll where the product calls it (027 calcrot: SetActiveWindow and
   EnableWindow on the host's main window while a point is picked): it keeps which windows are disabled
   and which is active, and answers as user32 does; there are no native windows to act on. */
#include <stdint.h>

#define MAX_WINDOWS 64
static intptr_t disabled[MAX_WINDOWS];
static int n_disabled;
static intptr_t active;

/* Makes hwnd the active window; returns the one active before. */
intptr_t SetActiveWindow(intptr_t hwnd)
{
	intptr_t before = active;
	active = hwnd;
	return before;
}

/* Enables or disables hwnd; returns nonzero when it was disabled before. */
int EnableWindow(intptr_t hwnd, int enable)
{
	int i, was = 0;
	for (i = 0; i < n_disabled; i++)
		if (disabled[i] == hwnd) { was = 1; if (enable) disabled[i] = disabled[--n_disabled]; break; }
	if (!was && !enable && n_disabled < MAX_WINDOWS) disabled[n_disabled++] = hwnd;
	return was;
}
