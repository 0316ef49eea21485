/* Stands in for Windows' user32.dll where the product calls it (027 calcrot: SetActiveWindow and
   EnableWindow on the host's main window while a point is picked; 002's tray menu: TrackPopupMenu and
   SetFocus; 009 AcCustomize: the state of the lock keys, the names of keys by scan code and the keyboard layout,
   window texts and edit-control messages): it keeps which windows are disabled, active and focused, and answers
   as user32 does; there are no native windows to act on: a popup menu is shown by the host (CadHost.Part002) as
   typed input, a window's text is not set, an edit control's text is read from the WinForms control of that
   handle through the host (CadHost.Part009Editor), and no key is seen held. */
#include <stdint.h>
#include <string.h>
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

/* The state of a virtual key: the stand-in sees no keyboard, so no key is held and no lock is on. */
unsigned short GetKeyState(int nVirtKey)
{
	(void)nVirtKey;
	return 0;
}

/* Key names by scan code (bits 16-23 of lParam), for a US keyboard as Windows names them. */
static const char *key_names[0x59] = {
	[0x01] = "Esc", [0x02] = "1", [0x03] = "2", [0x04] = "3", [0x05] = "4", [0x06] = "5", [0x07] = "6", [0x08] = "7",
	[0x09] = "8", [0x0A] = "9", [0x0B] = "0", [0x0C] = "-", [0x0D] = "=", [0x0E] = "Backspace", [0x0F] = "Tab",
	[0x10] = "Q", [0x11] = "W", [0x12] = "E", [0x13] = "R", [0x14] = "T", [0x15] = "Y", [0x16] = "U", [0x17] = "I",
	[0x18] = "O", [0x19] = "P", [0x1A] = "[", [0x1B] = "]", [0x1C] = "Enter", [0x1D] = "Ctrl", [0x1E] = "A",
	[0x1F] = "S", [0x20] = "D", [0x21] = "F", [0x22] = "G", [0x23] = "H", [0x24] = "J", [0x25] = "K", [0x26] = "L",
	[0x27] = ";", [0x28] = "'", [0x29] = "`", [0x2A] = "Shift", [0x2B] = "\\", [0x2C] = "Z", [0x2D] = "X",
	[0x2E] = "C", [0x2F] = "V", [0x30] = "B", [0x31] = "N", [0x32] = "M", [0x33] = ",", [0x34] = ".", [0x35] = "/",
	[0x36] = "Right Shift", [0x37] = "Num *", [0x38] = "Alt", [0x39] = "Space", [0x3A] = "Caps Lock",
	[0x3B] = "F1", [0x3C] = "F2", [0x3D] = "F3", [0x3E] = "F4", [0x3F] = "F5", [0x40] = "F6", [0x41] = "F7",
	[0x42] = "F8", [0x43] = "F9", [0x44] = "F10", [0x45] = "Pause", [0x46] = "Scroll Lock", [0x47] = "Num 7",
	[0x48] = "Num 8", [0x49] = "Num 9", [0x4A] = "Num -", [0x4B] = "Num 4", [0x4C] = "Num 5", [0x4D] = "Num 6",
	[0x4E] = "Num +", [0x4F] = "Num 1", [0x50] = "Num 2", [0x51] = "Num 3", [0x52] = "Num 0", [0x53] = "Num Del",
	[0x56] = "\\", [0x57] = "F11", [0x58] = "F12",
};

/* Writes the name of the key into lpString (at most nSize characters with the terminator); returns its length,
   0 for a scan code with no name. */
int GetKeyNameText(intptr_t lParam, char *lpString, int nSize)
{
	unsigned scan = (lParam >> 16) & 0xFF;
	const char *name = scan < sizeof key_names / sizeof *key_names ? key_names[scan] : NULL;
	if (nSize <= 0) return 0;
	if (!name) name = "";
	strncpy(lpString, name, nSize - 1);
	lpString[nSize - 1] = 0;
	return (int)strlen(lpString);
}

/* The active keyboard layout: the US layout that GetKeyNameText names keys by. */
int GetKeyboardLayoutName(char *pwszKLID)
{
	strcpy(pwszKLID, "00000409");
	return 1;
}

/* There is no native window to take the text: fails (FALSE). */
int SetWindowText(intptr_t hWnd, const char *lpString)
{
	(void)hWnd; (void)lpString;
	return 0;
}

#define EM_GETTEXTEX 0x045E
#define EM_GETTEXTLENGTHEX 0x045F

/* The text of the WinForms control of that handle, in UTF-8 (free with mono_free); NULL for none. */
static char *control_text(intptr_t hWnd)
{
	void *args[1] = { &hWnd };
	void *text = host_call("CadHost.Part009Editor:TestoControllo(intptr)", args);
	return text ? mono_string_to_utf8(text) : NULL;
}

/* The edit-control messages for its text: EM_GETTEXTLENGTHEX answers the length of the text (in bytes of the UTF-8
   the caller's buffer is marshalled in), EM_GETTEXTEX copies it into lParam (at most cb bytes of the GETTEXTEX in
   wParam, with the terminator) and answers the bytes copied. Other messages answer 0. */
intptr_t SendMessage(intptr_t hWnd, unsigned msg, void *wParam, void *lParam)
{
	char *text;
	intptr_t n = 0;
	if (msg != EM_GETTEXTLENGTHEX && msg != EM_GETTEXTEX) return 0;
	if (!(text = control_text(hWnd))) return 0;
	n = (intptr_t)strlen(text);
	if (msg == EM_GETTEXTEX)
	{
		int cb = *(int *)wParam;
		if (cb <= 0) n = 0;
		else
		{
			if (n > cb - 1) n = cb - 1;
			memcpy(lParam, text, (size_t)n);
			((char *)lParam)[n] = 0;
		}
	}
	mono_free(text);
	return n;
}
