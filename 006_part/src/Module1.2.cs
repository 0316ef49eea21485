/*
 * Static helpers on the partial Module1 class that carry out the work of a grid view over native
 * MFC-style objects, reading and writing their fields at fixed byte offsets. One group drives the
 * row view: command dispatch, editing state, print preview toggling and page printing through the
 * managed ConDataGridView reached via the control pointer at offset 128. Another group serializes
 * arrays through a CArchive: the element count goes first, then the elements in bounded byte
 * chunks. A third group manages GCHandle slots stored as ints and a wide-character buffer that
 * uses an inline 128-character buffer before falling back to the heap. The view's document pointer
 * (offset 116) and its recordset (document offset 216) are shared state across many of these
 * helpers.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Printing;
using System.Media;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Security;
using System.Security.AccessControl;
using System.Security.Permissions;
using System.Security.Principal;
using System.Windows.Forms;
using ATL;
using ConDataGrid;
using Microsoft.VisualC;
using Microsoft.VisualC.MFC;
using msclr.delegate_map.@internal;


internal partial class Module1
{
	/// <summary>
	/// Picks an action from the value bog returns for the parent frame: 26078 calls bka, 26079
	/// calls bkb with false, 26080 calls bkb with true, and any other value does nothing. Each
	/// branch passes the inverse of the byte at offset 340, so a stored 0 becomes true.
	/// </summary>
	internal unsafe static void ber(CConRowsView* e)
	{
		uint dwData = bog((CConRowsFrame*)bwt((CWnd*)e));
		bool flag;
		if (dwData == 26078)
		{
			flag = !(*(sbyte*)((ulong)e + (ulong)((long)340)) != 0);
			bka(e, flag);
		}
		else
		{
			if (dwData != 26079)
			{
				if (dwData != 26080)
				{
					return;
				}
				flag = !(*(sbyte*)((ulong)e + (ulong)((long)340)) != 0);
				bkb(e, true, flag);
			}
			else
			{
				flag = !(*(sbyte*)((ulong)e + (ulong)((long)340)) != 0);
				bkb(e, false, flag);
				return;
			}
		}
	}

	/// <summary>
	/// Same as the 26078 branch of ber, without asking the frame: the inverted byte at offset 340
	/// goes to bka.
	/// </summary>
	internal unsafe static void bes(CConRowsView* e)
	{
		bool flag = !(*(sbyte*)((ulong)e + (ulong)((long)340)) != 0);
		bka(e, flag);
	}

	/// <summary>
	/// Same as the 26079 branch of ber: bkb with false and the inverted byte at offset 340.
	/// </summary>
	internal unsafe static void bet(CConRowsView* e)
	{
		bool flag = !(*(sbyte*)((ulong)e + (ulong)((long)340)) != 0);
		bkb(e, false, flag);
	}

	/// <summary>
	/// Same as the 26080 branch of ber: bkb with true and the inverted byte at offset 340.
	/// </summary>
	internal unsafe static void beu(CConRowsView* e)
	{
		bool flag = !(*(sbyte*)((ulong)e + (ulong)((long)340)) != 0);
		bkb(e, true, flag);
	}

	internal unsafe static void bev(CConRowsView* e)
	{
		bkn(e, true);
	}

	internal unsafe static void bew(CConRowsView* e)
	{
		bkv(e, true);
	}

	internal unsafe static void bex(CConRowsView* e)
	{
		bkt(e);
	}

	internal unsafe static void bfa(CComboColor* e)
	{
		bzb((CAcUiComboBox*)e);
	}

	/// <summary>
	/// Serializes the 8-byte element array: when bit 0 of the archive word at offset 24 is set (the
	/// load path), the count is read and the array is resized to it with bff; otherwise the current
	/// count at offset 8 is written. Either way bfg then moves the elements at the data pointer at
	/// offset 4.
	/// </summary>
	internal unsafe static void bfc(el* e, CArchive* ar)
	{
		if ((*(int*)((ulong)ar + (ulong)((long)24)) & 1) != 0)
		{
			uint num = byk(ar);
			bff(e, (int)num, -1);
		}
		else
		{
			byl(ar, (uint)(*(int*)((ulong)e + (ulong)((long)8))));
		}
		bfg(ar, (CSortInfo*)(*(int*)((ulong)e + (ulong)((long)4))), *(int*)((ulong)e + (ulong)((long)8)));
	}

	/// <summary>
	/// Moves nCount 8-byte elements through the archive in chunks of at most 268435455 elements,
	/// which keeps each byte count (chunk times 8) inside a 32-bit value. For example, nCount 3
	/// takes one pass of 24 bytes.
	/// </summary>
	internal unsafe static void bfg(CArchive* ar, CSortInfo* pElements, int nCount)
	{
		if (nCount != 0)
		{
			// A null buffer is rejected only when there is something to move; nCount 0 with null
			// passes and the loops below are skipped.
			if (pElements == null)
			{
				AfxThrowInvalidArgException();
			}
		}
		if ((*(int*)((ulong)ar + (ulong)((long)24)) & 1) != 0)
		{
			uint num = (uint)nCount;
			CSortInfo* ptr = pElements;
			if ((uint)nCount > 0U)
			{
				for (;;)
				{
					uint num2;
					if (num < 268435455U)
					{
						num2 = num;
					}
					else
					{
						num2 = 268435455U;
					}
					uint num3 = num2 * 8U;
					// On the load path, a short read (fewer bytes than requested) leaves the loop
					// and raises an archive exception instead of returning a partly filled array.
					if (byi(ar, (void*)ptr, num3) != num3)
					{
						break;
					}
					num -= num2;
					ptr = (CSortInfo*)((ulong)ptr + (ulong)(num2 * 8U));
					if (num <= 0)
					{
						return;
					}
				}
				AfxThrowArchiveException(3, 0);
				return;
			}
		}
		else
		{
			uint num = (uint)nCount;
			CSortInfo* ptr2 = pElements;
			if ((uint)nCount > 0U)
			{
				do
				{
					uint num2;
					if (num < 268435455U)
					{
						num2 = num;
					}
					else
					{
						num2 = 268435455U;
					}
					byj(ar, (void*)ptr2, num2 * 8U);
					num -= num2;
					ptr2 = (CSortInfo*)((ulong)ptr2 + (ulong)(num2 * 8U));
				}
				while (num > 0);
			}
		}
	}

	/// <summary>
	/// Turns GetLastError into an HRESULT-style code before handing it to ayt. A positive error
	/// keeps its low 16 bits, ORed with 0x80070000; for example, 5 becomes 0x80070005. Zero or
	/// values that are negative as int are passed through unchanged.
	/// </summary>
	internal unsafe static void bfh()
	{
		uint lastError = GetLastError();
		int num;
		if ((int)lastError > 0)
		{
			num = (int)(lastError & 65535U | 2147942400U);
		}
		else
		{
			num = (int)lastError;
		}
		ayt(num);
	}

	/// <summary>
	/// Sets the field count, with negatives clamped to 0, and sizes both per-field arrays (at
	/// offsets 8 and 28) to that count, so the setters and getters below see equal lengths.
	/// </summary>
	internal unsafe static void bfl(CRowDataCache* e, int nFieldCount)
	{
		int num;
		if (nFieldCount < 0)
		{
			num = 0;
		}
		else
		{
			num = nFieldCount;
		}
		int num2 = num;
		*(int*)((ulong)e + (ulong)((long)4)) = num2;
		biw((ej*)((ulong)e + (ulong)((long)8)), num2, -1);
		biw((ej*)((ulong)e + (ulong)((long)28)), *(int*)((ulong)e + (ulong)((long)4)), -1);
	}

	/// <summary>
	/// Copies val into slot nField of the array at offset 28 (4-byte slots, data pointer at 32). An
	/// index below 0 or past the array size is ignored silently; the inner check can only throw if
	/// the two size reads disagree.
	/// </summary>
	internal unsafe static void bfm(CRowDataCache* e, int nField, ae* val)
	{
		if (nField >= 0)
		{
			if (nField < *(int*)((ulong)e + (ulong)36L))
			{
				if (nField < *(int*)((ulong)e + 28uL + (ulong)8L))
				{
					bwp((ae*)(nField * 4 + *(int*)((ulong)e + 28uL + (ulong)4L)), val);
					return;
				}
				AfxThrowInvalidArgException();
				return;
			}
		}
	}

	/// <summary>
	/// Reverse of bfm: copies slot nField of the offset-28 array into val and returns true. It
	/// returns false for a negative or too-large index and leaves val untouched.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool bfn(CRowDataCache* e, int nField, ae* val)
	{
		if (nField >= 0)
		{
			if (nField < *(int*)((ulong)e + (ulong)36L))
			{
				if (nField < *(int*)((ulong)e + 28uL + (ulong)8L))
				{
					bwp(val, (ae*)(nField * 4 + *(int*)((ulong)e + 28uL + (ulong)4L)));
					return true;
				}
				AfxThrowInvalidArgException();
			}
		}
		return false;
	}

	/// <summary>
	/// Same as bfm, but for the array at offset 8 (size at 16, data pointer at 12).
	/// </summary>
	internal unsafe static void bfo(CRowDataCache* e, int nField, ae* val)
	{
		if (nField >= 0)
		{
			if (nField < *(int*)((ulong)e + (ulong)16L))
			{
				if (nField < *(int*)((ulong)e + 8uL + (ulong)8L))
				{
					bwp((ae*)(nField * 4 + *(int*)((ulong)e + 8uL + (ulong)4L)), val);
					return;
				}
				AfxThrowInvalidArgException();
				return;
			}
		}
	}

	/// <summary>
	/// Same as bfn, but reads from the array at offset 8.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool bfp(CRowDataCache* e, int nField, ae* val)
	{
		if (nField >= 0)
		{
			if (nField < *(int*)((ulong)e + (ulong)16L))
			{
				if (nField < *(int*)((ulong)e + 8uL + (ulong)8L))
				{
					bwp(val, (ae*)(nField * 4 + *(int*)((ulong)e + 8uL + (ulong)4L)));
					return true;
				}
				AfxThrowInvalidArgException();
			}
		}
		return false;
	}

	/// <summary>
	/// True only when the cached row index at offset 0 is non-negative and equals nRowIndex. A
	/// cache holding -1 therefore never matches, even when asked for -1.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool bfq(CRowDataCache* e, int nRowIndex)
	{
		int num;
		if (*(int*)e >= 0 && *(int*)e == nRowIndex)
		{
			num = 1;
		}
		else
		{
			num = 0;
		}
		return num != 0;
	}

	internal unsafe static void bfr(CWinFormsView* e, CDC* dc)
	{
	}

	internal unsafe static void bfu(ed* e)
	{
		bzj((CWnd*)e);
	}

	/// <summary>
	/// Allocates 448 bytes and constructs the view with bgb. flag stays false only if bgb throws,
	/// and in that case the finally block releases the memory through the unwind delete helper. A
	/// failed allocation yields null rather than an exception.
	/// </summary>
	internal unsafe static CObject* bfx()
	{
		CConRowsView* ptr = (CConRowsView*)@new(448U);
		bool flag = false;
		CConRowsView* result;
		try
		{
			if (ptr != null)
			{
				result = bgb(ptr);
				flag = true;
			}
			else
			{
				result = null;
				flag = true;
			}
		}
		finally
		{
			if (!flag)
			{
				___CxxCallUnwindDelDtor((delegate*<void*, void>)(&ayu), (void*)ptr);
			}
		}
		return (CObject*)((void*)result);
	}

	internal unsafe static CRuntimeClass* bfy()
	{
		return car();
	}

	/// <summary>
	/// Follows the view's document pointer (offset 116) to its recordset (offset 216); returns null
	/// when there is no document.
	/// </summary>
	internal unsafe static CConRecordset* bgg(CConRowsView* e)
	{
		CConRowsDoc* ptr = (CConRowsDoc*)(*(int*)((ulong)e + (ulong)((long)116)));
		if (ptr != null)
		{
			return (CConRecordset*)(*(int*)((ulong)ptr + (ulong)((long)216)));
		}
		return null;
	}

	/// <summary>
	/// Attaches pRecordset to the document with bms, stores pPath at document offset 220 and then
	/// calls bzk on the document. It returns false, changing nothing, when the view has no
	/// document.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool bgj(CConRowsView* e, CConRecordset* pRecordset, CAsePath* pPath)
	{
		CConRowsDoc* ptr = (CConRowsDoc*)(*(int*)((ulong)e + (ulong)((long)116)));
		if (ptr == null)
		{
			return false;
		}
		bms(ptr, pRecordset);
		*(int*)((ulong)ptr + (ulong)((long)220)) = (int)((void*)pPath);
		bzk((CDocument*)ptr, 0, 0, null);
		return true;
	}

	/// <summary>
	/// The update arguments are ignored: the frame is refreshed with boq before bgl updates the
	/// view itself.
	/// </summary>
	internal unsafe static void bgk(CConRowsView* e, CView* pSender, int lHint, CObject* pHint)
	{
		boq((CConRowsFrame*)bwt((CWnd*)e));
		bgl(e);
	}

	/// <summary>
	/// After beh runs, bhb is called only when both a document and its recordset exist.
	/// </summary>
	internal unsafe static void bgy(CConRowsView* e)
	{
		beh(e);
		CConRowsDoc* ptr = (CConRowsDoc*)(*(int*)((ulong)e + (ulong)((long)116)));
		if (ptr != null)
		{
			if (*(int*)((ulong)ptr + (ulong)((long)216)) != 0)
			{
				bhb(e);
			}
		}
	}

	/// <summary>
	/// Sends a WM_COMMAND with command id 26112 to the view's window handle (offset 32) and marks
	/// the event handled, so an event that is already handled sends nothing.
	/// </summary>
	internal unsafe static void bgz(CConRowsView* view, object sender, HandledEventArgs e)
	{
		if (!e.Handled)
		{
			SendMessageW(*(int*)((ulong)view + (ulong)((long)32)), 273U, 26112U, 0);
			e.Handled = true;
		}
	}

	/// <summary>
	/// Maps any negative row index to -1 and returns other indices unchanged; the view argument is
	/// unused.
	/// </summary>
	internal unsafe static int bhf(CConRowsView* e, int rowIndex)
	{
		if (rowIndex < 0)
		{
			return -1;
		}
		return rowIndex;
	}

	/// <summary>
	/// Clears the pending row index at offset 348 to -1 before any repaint, then invalidates the
	/// old row only if a grid exists and the index lies in 0..RowCount-1. A stale index past the
	/// end is simply dropped.
	/// </summary>
	internal unsafe static void bhg(CConRowsView* e)
	{
		int num = *(int*)((ulong)e + (ulong)((long)348));
		*(int*)((ulong)e + (ulong)((long)348)) = -1;
		if (num != -1)
		{
			ConDataGridControl conDataGridControl = (ConDataGridControl)bch((ed*)((ulong)e + (ulong)((long)128)));
			ConDataGridView conDataGridView;
			if (conDataGridControl == null)
			{
				conDataGridView = null;
			}
			else
			{
				conDataGridView = conDataGridControl.GetGridViewControl();
			}
			if (conDataGridView != null)
			{
				if (num >= 0)
				{
					if (num < conDataGridView.RowCount)
					{
						conDataGridView.InvalidateRow(num);
					}
				}
			}
		}
	}

	/// <summary>
	/// Checks recIndex against the record count from bgw, allowing one index past the end. With 5
	/// records, index 5 sets *bNew true (the new-row slot), indices 0–4 set it false, and 6 or -1
	/// return false with *bNew unchanged. There is no check at all without a recordset from bgh.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool bhj(CConRowsView* e, int recIndex, bool* bNew)
	{
		if (bgh(e) == null)
		{
			return false;
		}
		int num = bgw(e);
		if (recIndex >= 0)
		{
			if (recIndex <= num)
			{
				int num2 = (recIndex == num) ? 1 : 0;
				*bNew = (num2 != 0);
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Counts as editing when the row index at offset 348 is non-negative, or else when the grid's
	/// current cell is in edit mode. Without a grid, the answer is false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool bhk(CConRowsView* e)
	{
		if (*(int*)((ulong)e + (ulong)((long)348)) >= 0)
		{
			return true;
		}
		ConDataGridControl conDataGridControl = (ConDataGridControl)bch((ed*)((ulong)e + (ulong)((long)128)));
		ConDataGridView conDataGridView;
		if (conDataGridControl == null)
		{
			conDataGridView = null;
		}
		else
		{
			conDataGridView = conDataGridControl.GetGridViewControl();
		}
		if (conDataGridView == null)
		{
			return false;
		}
		DataGridViewCell currentCell = conDataGridView.CurrentCell;
		return currentCell != null && currentCell.IsInEditMode;
	}

	/// <summary>
	/// When editing, ends the edit and validates the current row. It reports success only if that
	/// cleared offset 348 back below 0, so a row that failed validation returns false. It returns
	/// true when not editing or when there is no grid.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool bhl(CConRowsView* e)
	{
		if (bhk(e))
		{
			ConDataGridControl conDataGridControl = (ConDataGridControl)bch((ed*)((ulong)e + (ulong)((long)128)));
			ConDataGridView conDataGridView;
			if (conDataGridControl == null)
			{
				conDataGridView = null;
			}
			else
			{
				conDataGridView = conDataGridControl.GetGridViewControl();
			}
			if (conDataGridView == null)
			{
				return true;
			}
			conDataGridView.EndEdit();
			conDataGridView.ValidateCurrentRow();
			return *(int*)((ulong)e + (ulong)((long)348)) < 0;
		}
		return true;
	}

	/// <summary>
	/// The byte at offset 342 is set only for the duration of cak, so code that cak reaches can
	/// tell the call is in progress.
	/// </summary>
	internal unsafe static void bht(CConRowsView* e)
	{
		*(sbyte*)((ulong)e + (ulong)((long)342)) = 1;
		cak((CView*)e);
		*(sbyte*)((ulong)e + (ulong)((long)342)) = 0;
	}

	/// <summary>
	/// Toggles print preview, tracked by the byte at offset 341. When preview is on, it clears the
	/// flag, restores the frame with bnv(false, true), passes the handle at offset 260 to bsp if it
	/// is non-zero, and zeroes it.
	/// </summary>
	internal unsafe static void bhu(CConRowsView* e)
	{
		if (*(sbyte*)((ulong)e + (ulong)((long)341)) != 0)
		{
			*(sbyte*)((ulong)e + (ulong)((long)341)) = 0;
			CConRowsFrame* ptr = (CConRowsFrame*)bwt((CWnd*)e);
			if (ptr != null)
			{
				bnv(ptr, false, true);
			}
			uint dwWndPtr = (uint)(*(int*)((ulong)e + (ulong)((long)260)));
			if (dwWndPtr != 0U)
			{
				bsp(dwWndPtr);
			}
			*(int*)((ulong)e + (ulong)((long)260)) = 0;
			return;
		}
		// Turning preview on: the frame is switched first and the flag set before bic runs. A
		// 24-byte state object is built with cao, and the finally block frees it only if cao
		// throws.
		CConRowsFrame* ptr2 = (CConRowsFrame*)bwt((CWnd*)e);
		if (ptr2 != null)
		{
			bnv(ptr2, true, false);
		}
		*(sbyte*)((ulong)e + (ulong)((long)341)) = 1;
		CPrintPreviewState* ptr3 = (CPrintPreviewState*)@new(24U);
		bool flag = false;
		CPrintPreviewState* result;
		try
		{
			if (ptr3 != null)
			{
				result = cao(ptr3);
				flag = true;
			}
			else
			{
				result = null;
				flag = true;
			}
		}
		finally
		{
			if (!flag)
			{
				delete((void*)ptr3);
			}
		}
		CPrintPreviewState* ptr4 = result;
		// If bic returns 0, the user sees a message box and every earlier step is undone: flag
		// cleared, frame restored, state object deleted.
		if (bic(e, 30723U, (CView*)((ulong)e), bsl(), ptr4) == 0)
		{
			ConDlgMessageBox(null, 61705U, 0U, 0U);
			*(sbyte*)((ulong)e + (ulong)((long)341)) = 0;
			if (ptr2 != null)
			{
				bnv(ptr2, false, true);
			}
			delete((void*)ptr4);
		}
	}

	/// <summary>
	/// Ends a print job: the base handler runs first. The frame is restored only when not in
	/// preview, because the preview toggle restores it itself. The grid's print state is torn down
	/// only if it was initialised.
	/// </summary>
	internal unsafe static void bhw(CConRowsView* e, CDC* pDC, CPrintInfo* pInfo)
	{
		cai((CView*)e, pDC, pInfo);
		ConDataGridControl conDataGridControl = (ConDataGridControl)bch((ed*)((ulong)e + (ulong)((long)128)));
		ConDataGridView conDataGridView;
		if (conDataGridControl == null)
		{
			conDataGridView = null;
		}
		else
		{
			conDataGridView = conDataGridControl.GetGridViewControl();
		}
		CConRowsFrame* ptr = (CConRowsFrame*)bwt((CWnd*)e);
		if (*(sbyte*)((ulong)e + (ulong)((long)341)) == 0)
		{
			if (ptr != null)
			{
				bnv(ptr, false, true);
			}
		}
		if (conDataGridView != null)
		{
			if (conDataGridView.IsPrintInit)
			{
				conDataGridView.TermPrint();
			}
		}
	}

	/// <summary>
	/// Prints one page and writes the continue flag at pInfo offset 16. It becomes 1 only when the
	/// page number at offset 20 is within NumPages and DrawPage succeeds. Every other path,
	/// including no grid or printing not initialised, writes 0.
	/// </summary>
	internal unsafe static void bia(CConRowsView* e, CDC* pDC, CPrintInfo* pInfo)
	{
		ConDataGridControl conDataGridControl = (ConDataGridControl)bch((ed*)((ulong)e + (ulong)((long)128)));
		ConDataGridView conDataGridView;
		if (conDataGridControl == null)
		{
			conDataGridView = null;
		}
		else
		{
			conDataGridView = conDataGridControl.GetGridViewControl();
		}
		if (conDataGridView == null)
		{
			*(int*)((ulong)pInfo + (ulong)((long)16)) = 0;
			return;
		}
		if (conDataGridView.IsPrintInit)
		{
			int numPages = conDataGridView.NumPages;
			bool flag = true;
			// The page number is compared as unsigned, so a negative or zero-wrapped value counts
			// as huge and is treated as past the last page.
			if ((uint)(*(int*)((ulong)pInfo + (ulong)((long)20))) <= (uint)numPages)
			{
				// The device context handle is read from offset 4 of pDC, and a null pDC gives a
				// zero handle.
				IntPtr intPtr = new IntPtr((pDC != null) ? ((void*)(*(int*)((ulong)pDC + (ulong)((long)4)))) : null);
				Graphics graphics = Graphics.FromHdc(intPtr);
				graphics.PageUnit = GraphicsUnit.Pixel;
				int left = *(int*)((ulong)pInfo + (ulong)((long)36));
				int top = *(int*)((ulong)pInfo + (ulong)((long)40));
				int right = *(int*)((ulong)pInfo + (ulong)((long)44));
				int bottom = *(int*)((ulong)pInfo + (ulong)((long)48));
				// Offsets 36–48 hold left, top, right and bottom, converted to width and height.
				// For example, 10, 20, 810, 620 becomes an 800×600 rectangle at (10, 20).
				global::System.Drawing.Rectangle rectangle = new global::System.Drawing.Rectangle(left, top, right - left, bottom - top);
				if (graphics != null)
				{
					try
					{
						// The last argument is true when the int at pInfo offset 8 equals 1. Any
						// exception from DrawPage is caught and counts as a failed page.
						flag = conDataGridView.DrawPage(graphics, rectangle, *(int*)((ulong)pInfo + (ulong)((long)20)), *(int*)((ulong)pInfo + (ulong)((long)8)) == 1);
					}
					catch (Exception)
					{
						flag = false;
					}
				}
				else
				{
					flag = false;
				}
			}
			if ((uint)(*(int*)((ulong)pInfo + (ulong)((long)20))) <= (uint)numPages && flag)
			{
				*(int*)((ulong)pInfo + (ulong)((long)16)) = 1;
				return;
			}
			*(int*)((ulong)pInfo + (ulong)((long)16)) = 0;
			return;
		}
		*(int*)((ulong)pInfo + (ulong)((long)16)) = 0;
	}

	internal unsafe static void bib(CConRowsView* view, CDC* dc)
	{
	}

	/// <summary>
	/// Marks the event handled only when bie reports that it did something; an already handled
	/// event is left alone.
	/// </summary>
	internal unsafe static void bid(CConRowsView* view, object sender, HandledEventArgs e)
	{
		if (!e.Handled)
		{
			if (bie(view))
			{
				e.Handled = true;
			}
		}
	}

	/// <summary>
	/// Turns a grid column-sort request into a message posted to the view window rather than
	/// sorting here. wParam is 0 for ascending and 1 for descending, lParam is the column index,
	/// and it is sent only for an in-range column and a real sort order.
	/// </summary>
	internal unsafe static void bih(CConRowsView* view, object sender, UserSortingOnColumnEventArgs e)
	{
		if (!e.Handled)
		{
			ConDataGridControl conDataGridControl = (ConDataGridControl)bch((ed*)((ulong)view + (ulong)((long)128)));
			ConDataGridView conDataGridView;
			if (conDataGridControl == null)
			{
				conDataGridView = null;
			}
			else
			{
				conDataGridView = conDataGridControl.GetGridViewControl();
			}
			if (conDataGridView != null)
			{
				if (e.IndexOfColumnSorted >= 0 && e.IndexOfColumnSorted < conDataGridView.ColumnCount && e.SortOrder != SortOrder.None)
				{
					int indexOfColumnSorted = e.IndexOfColumnSorted;
					int num;
					if (e.SortOrder != SortOrder.Ascending)
					{
						num = 1;
					}
					else
					{
						num = 0;
					}
					int jsortorder = num;
					PostMessageW(*(int*)((ulong)view + (ulong)((long)32)), 1025U, (uint)jsortorder, indexOfColumnSorted);
					e.Handled = true;
				}
			}
		}
	}

	/// <summary>
	/// Frees the GCHandle whose value is stored as an int in the slot and zeroes the slot, so the
	/// slot reads as empty afterwards.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void bij(eg* h)
	{
		IntPtr value = new IntPtr(*(int*)h);
		((GCHandle)value).Free();
		*(int*)h = 0;
	}

	/// <summary>
	/// Allocates a GCHandle with no target and stores its value in the slot; bis fills the target
	/// later.
	/// </summary>
	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal unsafe static ee* bik(ee* h)
	{
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
		*(int*)h = (int)intPtr.ToPointer();
		return h;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void bil(ee* h)
	{
		IntPtr value = new IntPtr(*(int*)h);
		((GCHandle)value).Free();
		*(int*)h = 0;
	}

	/// <summary>
	/// Lazily creates the delegate proxy bound to pNativeTarget in the handle slot at offset 4 of
	/// e. Later calls return the same proxy, and the target passed to them is ignored.
	/// </summary>
	internal unsafe static CConRowsView.delegate_proxy_type bin(eh* e, CConRowsView* pNativeTarget)
	{
		eh* intPtr = (eh*)((ulong)e + (ulong)((long)4));
		if (bit((ei*)intPtr) == null)
		{
			bis((ei*)intPtr, new CConRowsView.delegate_proxy_type(pNativeTarget));
		}
		return bit((ei*)intPtr);
	}

	/// <summary>
	/// Frees the wide buffer only when it has moved off the inline buffer at offset 4; the inline
	/// buffer is part of the object and must not be freed.
	/// </summary>
	internal unsafe static void bio(ey* e)
	{
		char* intPtr = (char*)(*(int*)e);
		if ((ulong)intPtr != (ulong)e + (ulong)((long)4))
		{
			free((void*)intPtr);
		}
	}

	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal unsafe static ei* biq(ei* h)
	{
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
		*(int*)h = (int)intPtr.ToPointer();
		return h;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void bir(ei* h)
	{
		IntPtr value = new IntPtr(*(int*)h);
		((GCHandle)value).Free();
		*(int*)h = 0;
	}

	/// <summary>
	/// Replaces the target of an existing handle. The slot must already hold a handle from biq, as
	/// bin relies on.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static ei* bis(ei* h, CConRowsView.delegate_proxy_type t)
	{
		IntPtr value = new IntPtr(*(int*)h);
		GCHandle handle = (GCHandle)value;
		handle.Target = t;
		return h;
	}

	[SecuritySafeCritical]
	internal unsafe static CConRowsView.delegate_proxy_type bit(ei* h)
	{
		return (CConRowsView.delegate_proxy_type)((GCHandle)new IntPtr(*(int*)h)).Target;
	}

	[SecuritySafeCritical]
	internal unsafe static CConRowsView.delegate_proxy_type biu(ei* h)
	{
		return (CConRowsView.delegate_proxy_type)((GCHandle)new IntPtr(*(int*)h)).Target;
	}

	/// <summary>
	/// Converts a multibyte string in code page nCodePage to wide characters in e. Null input
	/// stores a null pointer. The length includes the terminator, so "abc" needs 4 characters,
	/// which fits the inline 128-character buffer.
	/// </summary>
	internal unsafe static void biv(ey* e, sbyte* psz, uint nCodePage)
	{
		if (psz == null)
		{
			*(int*)e = 0;
			return;
		}
		int num = lstrlenA(psz) + 1;
		bjk((char**)e, num, (char*)((ulong)e + (ulong)((long)4)), 128);
		if (0 == MultiByteToWideChar(nCodePage, 0U, psz, num, *(int*)e, num))
		{
			// On ERROR_INSUFFICIENT_BUFFER the needed size is queried, the buffer resized and the
			// conversion retried once. Any other failure, or a failed retry, goes to bfh with the
			// last error.
			if (GetLastError() == 122U)
			{
				int num2 = MultiByteToWideChar(nCodePage, 0U, psz, num, 0, 0);
				bjk((char**)e, num2, (char*)((ulong)e + (ulong)((long)4)), 128);
				if (0 != MultiByteToWideChar(nCodePage, 0U, psz, num, *(int*)e, num2))
				{
					return;
				}
			}
			bfh();
		}
	}

	/// <summary>
	/// Same count-then-elements serialization as bfc, for the ej array, with elements written by
	/// bzo.
	/// </summary>
	internal unsafe static void biy(ej* e, CArchive* ar)
	{
		if ((*(int*)((ulong)ar + (ulong)((long)24)) & 1) != 0)
		{
			uint num = byk(ar);
			biw(e, (int)num, -1);
		}
		else
		{
			byl(ar, (uint)(*(int*)((ulong)e + (ulong)((long)8))));
		}
		bzo(ar, *(int*)((ulong)e + (ulong)((long)4)), *(int*)((ulong)e + (ulong)((long)8)));
	}

	/// <summary>
	/// Same pattern for the 24-byte column-info array, resizing with bjq on load and moving
	/// elements with bjs.
	/// </summary>
	internal unsafe static void bjb(ek* e, CArchive* ar)
	{
		if ((*(int*)((ulong)ar + (ulong)((long)24)) & 1) != 0)
		{
			uint num = byk(ar);
			bjq(e, (int)num, -1);
		}
		else
		{
			byl(ar, (uint)(*(int*)((ulong)e + (ulong)((long)8))));
		}
		bjs(ar, (tagCColumnInfo*)(*(int*)((ulong)e + (ulong)((long)4))), *(int*)((ulong)e + (ulong)((long)8)));
	}

	/// <summary>
	/// Returns the address of element nIndex (8 bytes each) and throws an invalid-argument
	/// exception for any index outside 0..count-1.
	/// </summary>
	internal unsafe static CSortInfo* bjd(el* e, int nIndex)
	{
		if (nIndex >= 0)
		{
			if (nIndex < *(int*)((ulong)e + (ulong)((long)8)))
			{
				return (CSortInfo*)(nIndex * 8 + *(int*)((ulong)e + (ulong)((long)4)));
			}
		}
		AfxThrowInvalidArgException();
		return null;
	}

	internal unsafe static CSortInfo* cgw(el* e, int nIndex)
	{
		if (nIndex >= 0)
		{
			if (nIndex < *(int*)((ulong)e + (ulong)((long)8)))
			{
				return (CSortInfo*)(nIndex * 8 + *(int*)((ulong)e + (ulong)((long)4)));
			}
		}
		AfxThrowInvalidArgException();
		return null;
	}

	internal unsafe static int bjf(ex* e)
	{
		return *(int*)((ulong)e + (ulong)((long)8));
	}

	/// <summary>
	/// Returns the address of int element nIndex, with the same bounds rule as bjd.
	/// </summary>
	internal unsafe static int* bjh(ex* e, int nIndex)
	{
		if (nIndex >= 0)
		{
			if (nIndex < *(int*)((ulong)e + (ulong)((long)8)))
			{
				return (int*)(nIndex * 4 + *(int*)((ulong)e + (ulong)((long)4)));
			}
		}
		AfxThrowInvalidArgException();
		return null;
	}

	/// <summary>
	/// Same count-then-elements serialization for the int array, resizing with bjg on load.
	/// </summary>
	internal unsafe static void bjj(ex* e, CArchive* ar)
	{
		if ((*(int*)((ulong)ar + (ulong)((long)24)) & 1) != 0)
		{
			uint num = byk(ar);
			bjg(e, (int)num, -1);
		}
		else
		{
			byl(ar, (uint)(*(int*)((ulong)e + (ulong)((long)8))));
		}
		bjp(ar, (int*)(*(int*)((ulong)e + (ulong)((long)4))), *(int*)((ulong)e + (ulong)((long)8)));
	}

	/// <summary>
	/// Makes *ppBuff hold at least nLength wide characters, preferring pszFixedBuffer when it is
	/// large enough. Null arguments or a negative length go to ayt with E_INVALIDARG, and a null
	/// result at the end goes to ayt with E_OUTOFMEMORY.
	/// </summary>
	internal unsafe static void bjk(char** ppBuff, int nLength, char* pszFixedBuffer, int nFixedBufferLength)
	{
		if (ppBuff == null)
		{
			ayt(-2147024809);
		}
		if (nLength < 0)
		{
			ayt(-2147024809);
		}
		if (pszFixedBuffer == null)
		{
			ayt(-2147024809);
		}
		char* ptr = (char*)(*(int*)ppBuff);
		// The current buffer is on the heap: it grows with _recalloc, or is freed and replaced by
		// the fixed buffer when nLength fits.
		if ((int)((void*)ptr) != (nint)pszFixedBuffer)
		{
			if (nLength > nFixedBufferLength)
			{
				char* ptr2 = (char*)_recalloc((void*)ptr, (uint)nLength, 2U);
				if (ptr2 == null)
				{
					ayt(-2147024882);
				}
				*(int*)ppBuff = (int)((void*)ptr2);
			}
			else
			{
				free((void*)ptr);
				*(int*)ppBuff = (int)((void*)pszFixedBuffer);
			}
		}
		else if (nLength > nFixedBufferLength)
		{
			*(int*)ppBuff = (int)((void*)calloc((uint)nLength, 2U));
		}
		else
		{
			*(int*)ppBuff = (int)((void*)pszFixedBuffer);
		}
		if (*(int*)ppBuff == 0)
		{
			ayt(-2147024882);
		}
	}

	/// <summary>
	/// The int counterpart of bfg: chunks are capped at 536870911 elements so that the chunk times
	/// 4 fits 32 bits, and a short read on load raises an archive exception.
	/// </summary>
	internal unsafe static void bjp(CArchive* ar, int* pElements, int nCount)
	{
		if (nCount != 0)
		{
			if (pElements == null)
			{
				AfxThrowInvalidArgException();
			}
		}
		if ((*(int*)((ulong)ar + (ulong)((long)24)) & 1) != 0)
		{
			uint num = (uint)nCount;
			int* ptr = pElements;
			if ((uint)nCount > 0U)
			{
				for (;;)
				{
					uint num2;
					if (num < 536870911U)
					{
						num2 = num;
					}
					else
					{
						num2 = 536870911U;
					}
					uint num3 = num2 * 4U;
					if (byi(ar, (void*)ptr, num3) != num3)
					{
						break;
					}
					num -= num2;
					ptr = (int*)((ulong)ptr + (ulong)(num2 * 4U));
					if (num <= 0)
					{
						return;
					}
				}
				AfxThrowArchiveException(3, 0);
				return;
			}
		}
		else
		{
			uint num = (uint)nCount;
			int* ptr2 = pElements;
			if ((uint)nCount > 0U)
			{
				do
				{
					uint num2;
					if (num < 536870911U)
					{
						num2 = num;
					}
					else
					{
						num2 = 536870911U;
					}
					byj(ar, (void*)ptr2, num2 * 4U);
					num -= num2;
					ptr2 = (int*)((ulong)ptr2 + (ulong)(num2 * 4U));
				}
				while (num > 0);
			}
		}
	}

	/// <summary>
	/// Stores a copy of newElement at nIndex, first growing the array to nIndex + 1 when the index
	/// is at or past the end. A negative index throws.
	/// </summary>
	internal unsafe static void bjr(ek* e, int nIndex, tagCColumnInfo* newElement)
	{
		if (nIndex < 0)
		{
			AfxThrowInvalidArgException();
		}
		if (nIndex >= *(int*)((ulong)e + (ulong)((long)8)))
		{
			bjq(e, nIndex + 1, -1);
		}
		tagCColumnInfo* ptr = (tagCColumnInfo*)(nIndex * 24 + *(int*)((ulong)e + (ulong)((long)4)));
		// The first two 4-byte fields are copied with bwp rather than as raw ints, then the
		// remaining int, byte and int fields at offsets 8–20 of the 24-byte element are copied
		// directly.
		bwp((ae*)ptr, (ae*)newElement);
		bwp((ae*)((ulong)ptr + (ulong)((long)4)), (ae*)((ulong)newElement + (ulong)((long)4)));
		*(int*)((ulong)ptr + (ulong)((long)8)) = *(int*)((ulong)newElement + (ulong)((long)8));
		*(int*)((ulong)ptr + (ulong)((long)12)) = *(int*)((ulong)newElement + (ulong)((long)12));
		*(sbyte*)((ulong)ptr + (ulong)((long)16)) = *(sbyte*)((ulong)newElement + (ulong)((long)16));
		*(int*)((ulong)ptr + (ulong)((long)20)) = *(int*)((ulong)newElement + (ulong)((long)20));
	}

	/// <summary>
	/// The 24-byte element version of bfg: chunks are capped at 89478485 elements, the largest
	/// count whose byte size (2147483640) stays under 2^31.
	/// </summary>
	internal unsafe static void bjs(CArchive* ar, tagCColumnInfo* pElements, int nCount)
	{
		if (nCount != 0)
		{
			if (pElements == null)
			{
				AfxThrowInvalidArgException();
			}
		}
		if ((*(int*)((ulong)ar + (ulong)((long)24)) & 1) != 0)
		{
			uint num = (uint)nCount;
			tagCColumnInfo* ptr = pElements;
			if ((uint)nCount > 0U)
			{
				for (;;)
				{
					uint num2;
					if (num < 89478485U)
					{
						num2 = num;
					}
					else
					{
						num2 = 89478485U;
					}
					uint num3 = num2 * 24U;
					uint num4 = num3;
					if (byi(ar, (void*)ptr, num3) != num4)
					{
						break;
					}
					num -= num2;
					ptr = (tagCColumnInfo*)((ulong)ptr + (ulong)num3);
					if (num <= 0)
					{
						return;
					}
				}
				AfxThrowArchiveException(3, 0);
				return;
			}
		}
		else
		{
			uint num = (uint)nCount;
			tagCColumnInfo* ptr2 = pElements;
			if ((uint)nCount > 0U)
			{
				do
				{
					uint num2;
					if (num < 89478485U)
					{
						num2 = num;
					}
					else
					{
						num2 = 89478485U;
					}
					uint num3 = num2 * 24U;
					byj(ar, (void*)ptr2, num3);
					num -= num2;
					ptr2 = (tagCColumnInfo*)((ulong)ptr2 + (ulong)num3);
				}
				while (num > 0);
			}
		}
	}

	/// <summary>
	/// Wraps memmove_s: 0 and 80 (STRUNCATE) count as success, 12 (ENOMEM) raises a memory
	/// exception, and any other result raises an invalid-argument exception.
	/// </summary>
	internal unsafe static void bjt(void* _S1, uint _S1max, void* _S2, uint _N)
	{
		int result = memmove_s(_S1, _S1max, _S2, _N);
		if (result != 0 && result != 80)
		{
			if (result == 12)
			{
				AfxThrowMemoryException();
			}
			else
			{
				AfxThrowInvalidArgException();
			}
		}
	}

	internal unsafe static int bju(CDWordArray* e)
	{
		return *(int*)((ulong)e + (ulong)((long)8));
	}

	/// <summary>
	/// Activates the window whose handle is at offset 32 and wraps the previously active handle
	/// returned by SetActiveWindow through bws.
	/// </summary>
	internal unsafe static CWnd* bjw(CWnd* e)
	{
		return bws(SetActiveWindow(*(int*)((ulong)e + (ulong)((long)32))));
	}

	/// <summary>
	/// Empties both parts of the key values: the dword array at offset 0 and the string array at
	/// offset 20 are both resized to 0.
	/// </summary>
	internal unsafe static void bjx(tagCSelObjKeyValues* e)
	{
		cby((CDWordArray*)e, 0, -1);
		cbw((CStringArray*)((ulong)e + (ulong)((long)20)), 0, -1);
	}

	internal unsafe static AcDbDatabase* bjz(AcDbHostApplicationServices* e)
	{
		return (AcDbDatabase*)(*(int*)((ulong)e + (ulong)((long)8)));
	}
}
