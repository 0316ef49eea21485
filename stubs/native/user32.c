/* Stands in for Windows' user32.dll where the product calls it (027 calcrot: SetActiveWindow and
   EnableWindow on the host's main window while a point is picked; 002's tray menu: TrackPopupMenu and
   SetFocus): it keeps which windows are disabled, active and focused, and answers as user32 does; there
   are no native windows to act on. A popup menu is shown by the host (CadHost.Part002) as typed input. */
#include <stdint.h>
#include "host.h"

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

static intptr_t focus;

/* Gives hwnd the keyboard focus; returns the window that had it. */
intptr_t SetFocus(intptr_t hwnd)
{
	intptr_t before = focus;
	focus = hwnd;
	return before;
}

/* Shows the popup menu hmenu and returns the command id of the item chosen (TPM_RETURNCMD), 0 for none. */
int TrackPopupMenu(intptr_t hmenu, unsigned flags, int x, int y, int reserved, intptr_t hwnd, intptr_t rect)
{
	void *args[1] = { &hmenu };
	void *ret = host_call("CadHost.Part002:TrackPopupMenu(intptr)", args);
	return ret ? *(int *)mono_object_unbox(ret) : 0;
}
