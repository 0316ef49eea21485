/* Stands in for Windows' comctl32.dll where the product calls it (009 AcCustomize: ImageSelector draws the button
   images of an image list into its grid's device context). Under Mono the image list and the device context are
   WinForms' own, not native ones, so there is no native image to draw: it reports that nothing was drawn. */
#include <stdint.h>

int ImageList_Draw(intptr_t himl, int i, intptr_t hdcDst, int x, int y, unsigned fStyle)
{
	(void)himl; (void)i; (void)hdcDst; (void)x; (void)y; (void)fStyle;
	return 0;
}
