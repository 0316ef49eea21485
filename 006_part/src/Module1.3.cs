/*
 * Implements handlers and helpers for a rows document, its frame, its view, a column-sort dialog
 * and a progress dialog, each taking a raw object pointer and reaching fields at fixed byte
 * offsets. Native child controls are driven with SendMessageW or PostMessageW on the handle stored
 * at offset 32 of each embedded control object, so a combo box embedded at 500 is addressed
 * through offset 532. The view helpers all reach a managed ConDataGridView through the object at
 * offset 128 and report -1, 0 or false when no grid is present. The selection routines build on
 * those helpers: bpd checks btd before bpe reads the current cell, picks a target row and moves
 * the current cell through brt, brd and brh. The template combo routines in the frame keep index 0
 * as a special new-entry item when reporting selection.
 */
using System;
using System.Windows.Forms;

/////////////////////////////////////////////////////////////////////////////
// CConRowsView

internal partial class Module1
{
    /// <summary>
    /// Posts WM_COMMAND (273) with command ID 26073 to the handle at offset 32, which is the same
    /// command bpb posts when fSync is false; the grid event arguments are not used, and the call
    /// returns before the command is handled.
    /// </summary>
    internal static unsafe void bkm(CConRowsView* o, object sender, DataGridViewCellMouseEventArgs e)
    {
        PostMessageW(*(int*)((nint)o + 32), 273u, 26073u, 0);
    }

    internal static unsafe void blc(af* e)
    {
        uint temp;

        // The first int of the structure is passed to bwb only when it is nonzero, so a zero value
        // produces no call.
        temp = (uint)(*(int*)e);
        if (temp != 0)
        {
            bwb(temp);
        }
    }

    ///////////////////////////////////////////////////////////////////////////
    //
    // Function name    : CStrArray::_GetAt
    // Description      : Return the address of string[i].
    //
    ///////////////////////////////////////////////////////////////////////////
    internal static unsafe int* cgx(ex* e, int nIndex)
    {
        // The element count is held at offset 8 and the base of a buffer of 4-byte slots at offset
        // 4; element i lives at base + i*4, so index 3 with base 1000 gives 1012. A negative index
        // or one at or past the count goes to AfxThrowInvalidArgException instead.
        if (nIndex >= 0 && nIndex < *(int*)((nint)e + 8))
        {                    // Validate index.
            return (int*)(nIndex * 4 + *(int*)((nint)e + 4));
        }

        AfxThrowInvalidArgException();
        return null;
    }

    ///////////////////////////////////////////////////////////////////////////
    //
    // Function name    : CStrArray::RemoveRange
    // Description      : Remove a range of elements from the table.
    //
    ///////////////////////////////////////////////////////////////////////////
    internal static unsafe void ble(ex* e, int nIndex, int nCount)
    {
        int nLower1;
        int nUpper;
        int nCopyLen;
        int nLast;
        uint nMemSize;

        // nLower1 is the index just past the removed range, where the surviving tail begins.
        nLower1 = nIndex + nCount;
        if (nIndex >= 0 && nCount >= 0)                     // Validate count.
        {
            nLast = *(int*)((nint)e + 8);                     // nLast is always valid.
            // The two >= checks reject a sum that overflowed int. For example, a count of 10 with
            // nIndex 2 and nCount 3 gives nLower1 5, so the 5 trailing elements (20 bytes) move
            // from slot 5 to slot 2 and the count drops to 7.
            if (nLower1 <= nLast && nLower1 >= nIndex && nLower1 >= nCount)
            {
                // OK - deleting elements in a valid range is ok.
                // Everything beyond the deleted ones has to be moved down.

                nCopyLen = nLast - nLower1;
                // When the range ends at the last element nothing follows it, so only the stored
                // count shrinks.
                if (nCopyLen != 0)
                {
                    nMemSize = (uint)(nCopyLen * 4);
                    nUpper = *(int*)((nint)e + 4);

                    // Addresses and sizes are in bytes: the first address is slot nIndex, the
                    // source is slot nLower1, and both sizes are nCopyLen*4.
                    bjt(nIndex * 4 + nUpper, nMemSize, nLower1 * 4 + nUpper, nMemSize);
                }

                *(int*)((nint)e + 8) = *(int*)((nint)e + 8) - nCount;
                return;
            }
        }

        // A negative index or count, or a range running past the count, ends here with a throw and
        // leaves the array unchanged.
        AfxThrowInvalidArgException();
    }

    /// <summary>
    /// Atomically increments the int at offset 4 and returns the incremented value.
    /// </summary>
    internal static unsafe int blk(ATL.IDocument* e) => InterlockedIncrement((int*)((nint)e + 4));

    /// <summary>
    /// Returns the int stored at offset 8 reinterpreted as a pointer.
    /// </summary>
    internal static unsafe void* blw(CDocument.CDocumentAdapter* e) => (void*)*(int*)((nint)e + 8);

    /// <summary>
    /// This method and the other CDocument stubs below have empty bodies, so calling them has no
    /// effect.
    /// </summary>
    internal static unsafe void blz(CDocument* e) { }

    #region Conditional Read-only properties

    internal static unsafe void bma(CDocument* e) { }


    internal static unsafe void bmb(CDocument* e) { }


    internal static unsafe void bmc(CDocument* e) { }

    #endregion


    internal static unsafe void bmd(CDocument* e) { }

    internal static unsafe void bme(CDocument* e) { }

    ///////////////////////////////////////////////////////////////////////////
    //
    // Function name    : CConRowsDoc::GetModified
    // Description      : Returns TRUE if this document has been modified
    //                    since the last save operation.
    //
    ///////////////////////////////////////////////////////////////////////////
    internal static unsafe int bmg(CDocument* e) { return *(int*)((nint)e + 72); }

    ///////////////////////////////////////////////////////////////////////////
    //
    // Function name    : CConRowsDoc::SetModified
    // Description      : Set or reset the dirty flag on this document.
    //
    ///////////////////////////////////////////////////////////////////////////
    internal static unsafe void bmh(CDocument* e, int bModified)
    {
        *(int*)((nint)e + 72) = bModified;
    }

    /////////////////////////////////////////////////////////////////////////////
    // CConRowsDoc

    internal static unsafe CRuntimeClass* bmj() => cdn();

    /// <summary>
    /// Forwards to cdp with the document viewed as its CDocument base.
    /// </summary>
    internal static unsafe void bmq(CConRowsDoc* e) => cdp((CDocument*)e);

    internal static unsafe int bmr(CConRowsDoc* e)
    {
        // Normalizes whatever cdq returns to exactly 1 or 0.
        return cdq((CDocument*)e) != 0 ? 1 : 0;
    }

    /// <summary>
    /// Returns the address of the object embedded at offset 224 inside the document, not a separate
    /// object.
    /// </summary>
    internal static unsafe ATL.ae* bmt(CConRowsDoc* e) => (ATL.ae*)((nint)e + 224);

    /////////////////////////////////////////////////////////////////////////////
    // CConRowsFrame

    internal static unsafe void bmv(CWnd* e, CFont* pFont, int bRedraw)
    {
        // Sends WM_SETFONT (0x30) with the handle read from offset 4 of the CFont, or a null
        // handle when pFont is null; bRedraw is passed through as lParam.
        void* temp;

        if (pFont == null)
            temp = null;
        else
            temp = (void*)*(int*)((nint)pFont + 4);

        SendMessageW(*(int*)((nint)e + 32), 0x30u, temp, bRedraw);
    }

    /// <summary>
    /// CB_GETCURSEL (0x147) returns the selected index, or -1 when nothing is selected.
    /// </summary>
    internal static unsafe int bmx(CComboBox* e) => SendMessageW(*(int*)((nint)e + 32), 327u, 0u, 0);

    /// <summary>
    /// CB_SETCURSEL (0x14E) with nSelect; per Win32, -1 clears the selection.
    /// </summary>
    internal static unsafe int bmy(CComboBox* e, int nSelect) => SendMessageW(*(int*)((nint)e + 32), 334u, (uint)nSelect, 0);

    /// <summary>
    /// CB_ADDSTRING (0x143) returns the index of the added item or a negative error code.
    /// </summary>
    internal static unsafe int bmz(CComboBox* e, char* lpszString) => SendMessageW(*(int*)((nint)e + 32), 0x143u, 0u, lpszString);

    internal static unsafe AFX_MSGMAP* bnb(CConRowsFrame* e) => bnc();

    ///////////////////////////////////////////////////////////////////////////
    //
    // Function name    : CConRowsFrame::CreateObject
    // Description      : Create a new frame object.
    //
    ///////////////////////////////////////////////////////////////////////////
    internal static unsafe CObject* bng()
    {
        // Allocates 752 bytes and constructs the frame in place with bnd, returning it as a
        // CObject; if the allocation returns null, bnd is skipped.
        bool cppStatus;
        CConRowsFrame* cppTemp;
        CConRowsFrame* cppObj;
        CObject* returnValue;

        cppObj = (CConRowsFrame*)@new(752u);
        cppStatus = false;
        try
        {
            if (cppObj != null)
                cppTemp = bnd(cppObj);
            else
                cppTemp = null;
            cppStatus = true;
        }
        finally
        {
            // cppStatus stays false only when bnd throws, and in that case the raw block is
            // released through the unwind helper with ayu while the exception continues outward.
            if (!cppStatus)
                ___CxxCallUnwindDelDtor((delegate*<void*, void>)(&ayu), (void*)cppObj);
        }
        returnValue = (CObject*)cppTemp;
        return returnValue;
    }

    ///////////////////////////////////////////////////////////////////////////
    //
    // Function name    : CConRowsFrame::GetRuntimeClass
    // Description      : Called directly or by RUNTIME_CLASS macro.
    //
    ///////////////////////////////////////////////////////////////////////////
    internal static unsafe CRuntimeClass* bnh()
    {
        return ceh();
    }

    internal static unsafe bool bnn(CConRowsFrame* e, char* szSelect)
    {
        // Offset 532 is the handle at offset 32 of the combo embedded at 500. CB_GETCOUNT (0x146)
        // must be positive before CB_SELECTSTRING (0x14D) is tried; wParam uint.MaxValue (-1)
        // searches the whole list, and a -1 reply means no item begins with szSelect.
        if (SendMessageW(*(int*)((nint)e + 532), 0x146u, 0u, 0) > 0)
        {
            int temp;

            temp = *(int*)((nint)e + 532);
            if (-1 != SendMessageW(temp, 0x14Du, uint.MaxValue, szSelect))
            {
                return true;
            }
        }

        return false;
    }

    internal static unsafe bool bno(CConRowsFrame* e, char* szSelect)
    {
        // Same as bnn but for the combo embedded at 616, whose handle sits at 648.
        if (SendMessageW(*(int*)((nint)e + 648), 0x146u, 0u, 0) > 0)
        {
            int temp;

            temp = *(int*)((nint)e + 648);
            if (-1 != SendMessageW(temp, 0x14Du, uint.MaxValue, szSelect))
            {
                return true;
            }
        }

        return false;
    }

    internal static unsafe bool bnp(CConRowsFrame* e, bool fNewEntryValid)
    {
        int nCurSel;

        // Index 0 of the combo at 500 counts as the new-entry item: the result is true when
        // something is selected and it is either past index 0 or fNewEntryValid is set. For
        // example, selection 0 with fNewEntryValid false gives false.
        nCurSel = SendMessageW(*(int*)((nint)e + 532), 327u, 0u, 0);
        if (nCurSel != -1)
        {
            if (fNewEntryValid || (nCurSel != 0))
            {
                return true;
            }
        }

        return false;
    }

    internal static unsafe bool bnq(CConRowsFrame* e, bool bLinkTemplate, ATL.ae* strNewTName, bool fSelect)
    {
        CComboBox* pOurComboCtl;

        // bLinkTemplate picks the combo at 500, otherwise the one at 616; each keeps its handle at
        // its own offset 32.
        if (bLinkTemplate)
            pOurComboCtl = (CComboBox*)((nint)e + 500);
        else
            pOurComboCtl = (CComboBox*)((nint)e + 616);

        int returnValue;
        char* temp;

        temp = bwl((ATL.ag*)strNewTName);
        // CB_FINDSTRINGEXACT (0x158) with start -1 searches the whole list; any match means the
        // name already exists, so nothing is added and false is returned.
        if (SendMessageW(*(int*)((nint)pOurComboCtl + 32), 0x158u, uint.MaxValue, temp) >= 0)
            return false;

        temp = bwl((ATL.ag*)strNewTName);
        returnValue = SendMessageW(*(int*)((nint)pOurComboCtl + 32), 0x143u, 0u, temp);

        // With fSelect the new item is selected, and only an add result of -1 makes this fail;
        // without fSelect the new item takes the selection only when index 0 was selected.
        if (fSelect)
        {
            if (returnValue == -1)
                return false;
            SendMessageW(*(int*)((nint)pOurComboCtl + 32), 0x14Eu, (uint)returnValue, 0);
        }
        else if (SendMessageW(*(int*)((nint)pOurComboCtl + 32), 0x147u, 0u, 0) == 0)
        {
            SendMessageW(*(int*)((nint)pOurComboCtl + 32), 0x14Eu, (uint)returnValue, 0);
        }

        return true;
    }

    internal static unsafe bool bnr(CConRowsFrame* e, bool bLinkTemplate, ATL.ae* strTName)
    {
        CComboBox* pOurComboCtl;

        if (bLinkTemplate)
            pOurComboCtl = (CComboBox*)((nint)e + 500);
        else
            pOurComboCtl = (CComboBox*)((nint)e + 616);

        int nItemNo;

        bool returnValue = false;
        int bChangeSelection;
        char* temp;

        temp = bwl((ATL.ag*)strTName);
        // The item is located by exact text, and a missing name returns false without changing the
        // list.
        nItemNo = SendMessageW(*(int*)((nint)pOurComboCtl + 32), 0x158u, uint.MaxValue, temp);
        if (nItemNo >= 0)
        {
            // Whether the item is selected is recorded before CB_DELETESTRING (0x144) shifts the
            // indexes; if it was, the selection moves to index 0 after the delete.
            bChangeSelection = SendMessageW(*(int*)((nint)pOurComboCtl + 32), 0x147u, 0u, 0) == nItemNo ? 1 : 0;

            if (0 <= SendMessageW(*(int*)((nint)pOurComboCtl + 32), 0x144u, (uint)nItemNo, 0))
            {
                if (bChangeSelection != 0)
                    SendMessageW(*(int*)((nint)pOurComboCtl + 32), 0x14Eu, 0u, 0);
                returnValue = true;
            }
        }
        return returnValue;
    }

    internal static unsafe bool bns(CConRowsFrame* e, bool bLinkTemplate, ATL.ae* strOldTName, ATL.ae* strNewTName)
    {
        CComboBox* pOurComboCtl;

        if (bLinkTemplate)
            pOurComboCtl = (CComboBox*)((nint)e + 500);
        else
            pOurComboCtl = (CComboBox*)((nint)e + 616);

        int nItemNo;

        bool returnValue = false;
        char* temp;
        int bChangeSelection;

        temp = bwl((ATL.ag*)strOldTName);
        nItemNo = SendMessageW(*(int*)((nint)pOurComboCtl + 32), 0x158u, uint.MaxValue, temp);
        if (nItemNo >= 0)
        {
            // Renaming deletes the old item and inserts the new text with CB_INSERTSTRING (0x14A)
            // at the same index, so the list order is kept, and the selection is restored only if
            // the renamed item held it. If the insert fails after the delete, false is returned.
            bChangeSelection = SendMessageW(*(int*)((nint)pOurComboCtl + 32), 0x147u, 0u, 0) == nItemNo ? 1 : 0;

            if (0 <= SendMessageW(*(int*)((nint)pOurComboCtl + 32), 0x144u, (uint)nItemNo, 0))
            {
                temp = bwl((ATL.ag*)strNewTName);
                if (0 <= SendMessageW(*(int*)((nint)pOurComboCtl + 32), 0x14Au, (uint)nItemNo, temp))
                {
                    if (bChangeSelection != 0)
                        SendMessageW(*(int*)((nint)pOurComboCtl + 32), 0x14Eu, (uint)nItemNo, 0);
                    returnValue = true;
                }
            }
        }
        return returnValue;
    }

    internal static unsafe bool bnt(CConRowsFrame* e, ATL.ae* strLinkTemplate, bool* fNewFlag)
    {
        // An empty combo returns false and leaves both outputs untouched.
        if (SendMessageW(*(int*)((nint)e + 532), 0x146u, 0u, 0) <= 0)
        {
            return false;
        }

        // *fNewFlag is written as a single byte, 1 when index 0 is selected; the combo object at
        // 500 and the output string are then passed to cdt.
        int temp = SendMessageW(*(int*)((nint)e + 532), 0x147u, 0u, 0) == 0 ? 1 : 0;

        *(sbyte*)fNewFlag = (sbyte)temp;

        cdt((CWnd*)((nint)e + 500), strLinkTemplate);

        return true;
    }

    internal static unsafe bool bnu(CConRowsFrame* e, ATL.ae* strLabelTemplate, bool* fNewFlag)
    {
        // Same as bnt for the combo at 616, with its handle at 648.
        if (SendMessageW(*(int*)((nint)e + 648), 0x146u, 0u, 0) <= 0)
        {
            return false;
        }

        int temp = SendMessageW(*(int*)((nint)e + 648), 0x147u, 0u, 0) == 0 ? 1 : 0;

        *(sbyte*)fNewFlag = (sbyte)temp;

        cdt((CWnd*)((nint)e + 616), strLabelTemplate);

        return true;
    }

    internal static unsafe uint bog(CConRowsFrame* e)
    {
        // Passes the toolbar embedded at offset 280 and 0 to cer.
        return cer((CToolBar*)((nint)e + 280), 0);
    }

    internal static unsafe void boj(CConRowsFrame* e)
    {
        int temp;

        // The bytes at 740 and 741 act as two flags that are not left on together, and 742 and 743
        // record that each one changed. Toggling 740 always sets 742; if 740 turns on while 741 is
        // on, 741 is cleared and 743 set. For example, 740=0 and 741=1 end as 740=1 and 741=0,
        // with both change bytes 1.
        if (*(byte*)((nint)e + 740) == 0)
            temp = 1;
        else
            temp = 0;
        bool value = temp != 0;

        *(bool*)((nint)e + 740) = value;
        *(sbyte*)((nint)e + 742) = 1;
        if (value)
        {
            if (*(byte*)((nint)e + 741) != 0)
            {
                *(sbyte*)((nint)e + 741) = 0;
                *(sbyte*)((nint)e + 743) = 1;
            }
        }
    }

    internal static unsafe void bok(CConRowsFrame* e)
    {
        int temp;

        // Mirror of boj: toggles 741 and sets 743, and if 741 turns on while 740 is on, clears 740
        // and sets 742.
        if (*(byte*)((nint)e + 741) == 0)
            temp = 1;
        else
            temp = 0;
        bool value = temp != 0;

        *(bool*)((nint)e + 741) = value;
        *(sbyte*)((nint)e + 743) = 1;
        if (*(byte*)((nint)e + 740) != 0)
        {
            if (value)
            {
                *(sbyte*)((nint)e + 740) = 0;
                *(sbyte*)((nint)e + 742) = 1;
            }
        }
    }

    internal static unsafe void bol(CConRowsFrame* e)
    {
        byte value;

        // Same toggle as boj, computed as a byte instead of a bool.
        if (*(byte*)((nint)e + 740) == 0)
            value = 1;
        else
            value = 0;

        *(byte*)((nint)e + 740) = value;
        *(sbyte*)((nint)e + 742) = 1;
        if (value != 0)
        {
            if (*(byte*)((nint)e + 741) != 0)
            {
                *(sbyte*)((nint)e + 741) = 0;
                *(sbyte*)((nint)e + 743) = 1;
            }
        }
    }

    internal static unsafe void bom(CConRowsFrame* e)
    {
        byte value;

        // Same toggle as bok, computed as a byte.
        if (*(byte*)((nint)e + 741) == 0)
            value = 1;
        else
            value = 0;

        *(byte*)((nint)e + 741) = value;
        *(sbyte*)((nint)e + 743) = 1;
        if (*(byte*)((nint)e + 740) != 0)
        {
            if (value != 0)
            {
                *(sbyte*)((nint)e + 740) = 0;
                *(sbyte*)((nint)e + 742) = 1;
            }
        }
    }

    internal static unsafe void bop(CConRowsFrame* e, int bRtoL)
    {
        // bRtoL is not used; the call goes straight to boq.
        boq(e);
    }

    // overrides
    internal static unsafe int bor(CConRowsFrame* e, uint wParam, int lParam)
    {
        // Returns 1 without reading wParam or lParam.
        return 1;
    }

    internal static unsafe void bos(CConRowsFrame* e) { }

    #region EnableTemplateControls

    internal static unsafe void bot(CConRowsFrame* e, bool fEnable)
    {
        // Both embedded combos, at 500 and 616, are enabled or disabled together through bww, and
        // bnv then gets the inverse of fEnable as its first flag.
        bww((CWnd*)((nint)e + 500), fEnable ? 1 : 0);
        bww((CWnd*)((nint)e + 616), fEnable ? 1 : 0);

        var fChangeChildFocus = (byte)(!fEnable ? 1 : 0);

        bnv(e, fChangeChildFocus != 0, true);
    }

    #endregion

    /// <summary>
    /// Before the base handler cel runs, 8 is ORed into the int at offset 44 and 400 and 310 are
    /// written to offsets 20 and 16; in the 32-bit CREATESTRUCTW layout these are dwExStyle, cx and
    /// cy, giving a 400 by 310 frame.
    /// </summary>
    internal static unsafe int bou(CConRowsFrame* e, tagCREATESTRUCTW* cs)
    {
        // Extended style: keep the frame on top...
        *(int*)((nint)cs + 44) = *(int*)((nint)cs + 44) | 8;
        // Dimensions...
        *(int*)((nint)cs + 20) = 400;
        *(int*)((nint)cs + 16) = 310;

        return cel((CFrameWnd*)e, cs);
    }

    internal static unsafe void box(CConRowsFrame* e)
    {
        uint temp;

        // The value at offset 272 is passed to bah only when nonzero, and the base handler cen
        // always runs last.
        temp = (uint)(*(int*)((nint)e + 272));
        if (temp != 0)
            bah(temp);

        cen((CFrameWnd*)e);
    }

    #region Select Row

    /// <summary>
    /// The byte at 340 is 1 only while btd(e, true) and the command run, and it is reset afterwards
    /// whatever btd returns; WM_COMMAND 19104 is sent synchronously only when btd succeeds.
    /// </summary>
    internal static unsafe void bpa(CConRowsView* e)
    {
        *(sbyte*)((nint)e + 340) = 1;

        if (btd(e, true))
        {
            SendMessageW(*(int*)((nint)e + 32), 273u, 19104u, 0);
        }

        *(sbyte*)((nint)e + 340) = 0;
    }

    internal static unsafe void bpb(CConRowsView* e, bool fSync)
    {
        *(sbyte*)((nint)e + 340) = 1;

        if (btd(e, true))
        {
            // fSync chooses SendMessageW, which returns after the command is handled, or
            // PostMessageW, which only queues it; in the posted case the byte at 340 is already
            // back to 0 when the command runs.
            if (fSync)
                SendMessageW(*(int*)((nint)e + 32), 273u, 26073u, 0);
            else
                PostMessageW(*(int*)((nint)e + 32), 273u, 26073u, 0);
        }

        *(sbyte*)((nint)e + 340) = 0;
    }

    internal static unsafe void bpc(CConRowsView* e)
    {
        *(sbyte*)((nint)e + 340) = 1;

        if (btd(e, true))
        {
            // Same guarded pattern, sending command 26074 synchronously.
            SendMessageW(*(int*)((nint)e + 32), 273u, 26074u, 0);
        }

        *(sbyte*)((nint)e + 340) = 0;
    }

    #endregion

    #region Selection Queries

    internal static unsafe bool bpd(CConRowsView* e, CConDataView.eSelectType eType, char* szRange, int* nActualRowsSelected, int nFindExact, int nFindAll)
    {
        bool ret = false;
        // When btd(e, true) fails, nothing is selected, false is returned and *nActualRowsSelected
        // is not written.
        if (btd(e, true))
            ret = bpe(e, eType, szRange, nActualRowsSelected, nFindExact, nFindAll);
        return ret;
    }

    internal static unsafe bool bpe(CConRowsView* e, CConDataView.eSelectType eType, char* szRange, int* nActualRowsSelected, int nFindExact, int nFindAll)
    {
        int newEntryPreselect = -1;
        var success = true;
        // The current row and column are read before any selection change, so Next and Prev are
        // relative to the starting row and the starting column can be restored below.
        var nCurrentRowNo = brg(e);             // Save cur rowno
        var nCurrentColNo = brf(e);

        //Make sure to know I have no actual rows selected before I try to select.
        *nActualRowsSelected = 0;
        // Restart the KEY matching every time.
        brr(e);

        // With no current row, stepping to the next or previous row selects the first one.
        if (-1 == nCurrentRowNo)
        {
            if (CConDataView.eSelectType.eSelNext == eType
                || CConDataView.eSelectType.eSelPrev == eType)
            {
                eType = CConDataView.eSelectType.eSelFirst;
            }
        }

        switch (eType)
        {
            case CConDataView.eSelectType.eSelAll:
                // eSelAll calls bru and reports brl's row count as the number selected.
                bru(e);
                *nActualRowsSelected = brl(e);
                break;

            case CConDataView.eSelectType.eSelFirst:
                newEntryPreselect = 0;
                break;

            case CConDataView.eSelectType.eSelLast:
                // brj gives RowCount - 1, which is -1 for an empty grid, so brm below rejects it
                // and success becomes false.
                newEntryPreselect = brj(e);
                break;

            case CConDataView.eSelectType.eSelNext:
                newEntryPreselect = nCurrentRowNo + 1;
                break;

            case CConDataView.eSelectType.eSelPrev:
                // At row 0, eSelPrev produces -1 and fails brm; eSelNext from the last row also
                // lands out of range and fails.
                newEntryPreselect = nCurrentRowNo - 1;
                break;

            case CConDataView.eSelectType.eSelEqual:
                // eSelEqual runs bpj first and then the same bpl search that eSelRange uses.
                bpj(e, szRange, nActualRowsSelected);
                success = bpl(e, szRange, nActualRowsSelected, nFindExact, nFindAll);
                break;

            case CConDataView.eSelectType.eSelRange:
                success = bpl(e, szRange, nActualRowsSelected, nFindExact, nFindAll);
                break;

            default:
                // An unrecognized type returns false, with the selected count left at 0.
                success = false;
                break;
        }

        // Preset the current row selection.
        if (CConDataView.eSelectType.eSelFirst == eType
            || CConDataView.eSelectType.eSelLast == eType
            || CConDataView.eSelectType.eSelNext == eType
            || CConDataView.eSelectType.eSelPrev == eType)
        {
            // For the four single-row types, a valid row is selected through brt and made current,
            // keeping the previous column, or using the first visible column when there was none.
            // For example, current cell (4,2) with eSelNext selects row 5 and moves to (5,2).
            if (brm(e, newEntryPreselect))
            {
                *nActualRowsSelected = 1;
                brt(e, newEntryPreselect, newEntryPreselect, true);
                if (-1 != nCurrentColNo)
                    brd(e, newEntryPreselect, nCurrentColNo);
                else
                    brh(e, newEntryPreselect);
            }
            else
                success = false;
        }
        return success;
    }

    internal static unsafe bool bpf(CConRowsView* e, char* szColumn)
    {
        bool ret = false;
        // Same btd gate as bpd before delegating to bpg.
        if (btd(e, true))
            ret = bpg(e, szColumn);
        return ret;
    }
    #endregion

    internal static unsafe CRuntimeClass* bpo()
    {
        // Returns cew's runtime class; bqn returns the same one.
        return cew();
    }

    /////////////////////////////////////////////////////////////////////////////
    // CColumnSortDlg message handlers


    internal static unsafe int bpt(CColumnSortDlg* e, tagCREATESTRUCTW* lpCreateStruct)
    {
        // Creation is aborted with -1 when cfh fails; otherwise cds receives 0, 0x40000 and 0, and
        // 0 is returned.
        if (cfh((CWnd*)e) == -1)
        {
            return -1;
        }

        cds((CWnd*)e, 0u, 0x40000u, 0u);

        return 0;
    }

    //====================================================================
    // Called to do the dialog data exchange
    internal static unsafe void bpu(CColumnSortDlg* e, CDataExchange* pDX)
    {
        // Data exchange is delegated entirely to the base dialog's cfb.
        cfb((CAcUiDialog*)e, pDX);
    }

    // External interface for updating this dialogs portion of
    // the ITable "Sort Order" object's data.
    internal static unsafe void bpv(CColumnSortDlg* e, el* sortInfo)
    {
        // Passes the sort-info object embedded at offset 264 and the caller's object to bjc.
        bjc((el*)((nint)e + 264), sortInfo);
    }

    internal static unsafe AFX_MSGMAP* bpw(CColumnSortDlg* e)
    {
        // Returns bpx's message map.
        return bpx();
    }

    internal static unsafe void bpz(CColumnSortDlg* e, uint nID, int bEnable)
    {
        // Subtracting 26192 maps IDs 26192 to 26196 onto cases 0 to 4; each case enables or
        // disables four controls found with cfc, and any other ID changes nothing.
        switch ((int)nID - 26192)
        {
            case 0:
                bww(cfc((CWnd*)e, 26192), bEnable);
                bww(cfc((CWnd*)e, 26178), bEnable);
                bww(cfc((CWnd*)e, 26177), bEnable);
                bww(cfc((CWnd*)e, 26179), bEnable);
                break;
            case 1:
                bww(cfc((CWnd*)e, 26193), bEnable);
                bww(cfc((CWnd*)e, 26180), bEnable);
                bww(cfc((CWnd*)e, 26181), bEnable);
                bww(cfc((CWnd*)e, 26182), bEnable);
                break;
            case 2:
                bww(cfc((CWnd*)e, 26194), bEnable);
                bww(cfc((CWnd*)e, 26183), bEnable);
                bww(cfc((CWnd*)e, 26184), bEnable);
                bww(cfc((CWnd*)e, 26185), bEnable);
                break;
            case 3:
                bww(cfc((CWnd*)e, 26195), bEnable);
                bww(cfc((CWnd*)e, 26186), bEnable);
                bww(cfc((CWnd*)e, 26187), bEnable);
                bww(cfc((CWnd*)e, 26188), bEnable);
                break;
            case 4:
                bww(cfc((CWnd*)e, 26196), bEnable);
                bww(cfc((CWnd*)e, 26189), bEnable);
                bww(cfc((CWnd*)e, 26190), bEnable);
                bww(cfc((CWnd*)e, 26191), bEnable);
                break;
        }
    }

    internal static unsafe void bqd(CColumnSortDlg* e)
    {
        uint temp;

        // The ints at 268, 272 and 276 lie inside the sort-info object at 264; a nonzero value at
        // 268 is passed to bwb and cleared, and the other two are zeroed, before bqc runs for IDs
        // 26192 to 26196 and cfa finishes.
        temp = (uint)(*(int*)((nint)e + 264 + 4));
        if (temp != 0)
        {
            bwb(temp);
            *(int*)((nint)e + 264 + 4) = 0;
        }
        *(int*)((nint)e + 264 + 12) = 0;
        *(int*)((nint)e + 264 + 8) = 0;
        bqc(e, 26192u);
        bqc(e, 26193u);
        bqc(e, 26194u);
        bqc(e, 26195u);
        bqc(e, 26196u);
        cfa((CAcUiDialog*)e);
    }

    internal static unsafe void bqf(CColumnSortDlg* e)
    {
        // This handler and the four after it each pass one of IDs 26192 to 26196 to bqa.
        bqa(e, 26192u);
    }

    internal static unsafe void bqg(CColumnSortDlg* e)
    {
        bqa(e, 26193u);
    }

    internal static unsafe void bqh(CColumnSortDlg* e)
    {
        bqa(e, 26194u);
    }

    internal static unsafe void bqi(CColumnSortDlg* e)
    {
        bqa(e, 26195u);
    }

    internal static unsafe void bqj(CColumnSortDlg* e)
    {
        bqa(e, 26196u);
    }

    // overrides
    internal static unsafe int bql(CColumnSortDlg* e, uint wParam, int lParam)
    {
        // Calls cey and returns 1 regardless of wParam and lParam.
        cey((CAcUiDialog*)e);
        return 1;
    }

    internal static unsafe void bqm(CColumnSortDlg* e)
    {
        // Calls cey with no other work.
        cey((CAcUiDialog*)e);
    }

    internal static unsafe CRuntimeClass* bqn()
    {
        return cew();
    }

    internal static unsafe void bqt(CProgressDlg* e, CDataExchange* pDX)
    {
        // The base exchange runs first, then DDX_Control binds control ID 44027 to the object at
        // offset 236, whose handle at its own offset 32 is the 268 used by the progress calls.
        cfb((CAcUiDialog*)e, pDX);

        DDX_Control(pDX, 44027, (CWnd*)((nint)e + 236));
    }

    /////////////////////////////////////////////////////////////////////////////
    // CProgressDlg message handlers

    /**
     * Called during OnInitDialog so we can 
     * set the progress bar values.
     */
    internal static unsafe int bqu(CProgressDlg* e)
    {
        int returnValue;

        returnValue = cez((CAcUiDialog*)e);

        // PBM_SETRANGE (0x401) with lParam 0x640000 packs a low word of 0 and a high word of 0x64,
        // giving a range of 0 to 100; PBM_SETPOS (0x402) then starts at 0 and PBM_SETSTEP (0x404)
        // sets a step of 1.
        SendMessageW(*(int*)((nint)e + 268), 0x401u, 0u, 0x640000);
        SendMessageW(*(int*)((nint)e + 268), 0x402u, 0u, 0);
        SendMessageW(*(int*)((nint)e + 268), 0x404u, 1u, 0);

        // cez's result is returned unchanged after the progress control is set up.
        return returnValue;
    }

    // public methods

    /**
     * This turns off the cancel operation
     * specified by this dialog.
     */
    internal static unsafe void bqv(CProgressDlg* e)
    {
        *(sbyte*)((nint)e + 0x168) = 1;
    }

    /**
     * Called by the outside world to 
     * update the status bar progress 
     * control.
     */
    internal static unsafe void bqx(CProgressDlg* e, int nPercentDone)
    {
        int temp;

        // A null dialog yields handle 0, which IsWindow rejects, so the position is set only while
        // the dialog window exists; nPercentDone is passed unclamped against the 0 to 100 range
        // set in bqu.
        if (e == null)
            temp = 0;
        else
            temp = *(int*)((nint)e + 32);

        if (IsWindow(temp) != 0)
        {
            SendMessageW(*(int*)((nint)e + 268), 0x402u, (uint)nPercentDone, 0);
        }
    }

    /**
     * Called by the outside world to 
     * discover if the user has cancelled 
     * the dialog by pressing the cancel 
     * button.
     */
    internal static unsafe void bqz(CProgressDlg* e, int* bAbort)
    {
        // bqy runs before the byte at 0x168 is read, and that byte, which bqv sets to 1, is
        // widened into *bAbort.
        bqy(e);
        *bAbort = *(byte*)((nint)e + 0x168);
    }

    /// <summary>
    /// Both outputs are set to -1 before any lookup, so a missing grid or missing current cell
    /// returns false with -1 in each.
    /// </summary>
    internal static unsafe bool brc(CConRowsView* e, int* nRow, int* nCol)
    {
        *nRow = -1;
        *nCol = -1;
        ConDataGrid.ConDataGridView gridCtl;
        DataGridViewCell gridCell;

        // Every grid helper below reaches the grid the same way: bch on the object at offset 128,
        // a cast to ConDataGridControl, then GetGridViewControl; a null at either step means no
        // grid.
        ConDataGrid.ConDataGridControl editorCtlGridControl = (ConDataGrid.ConDataGridControl)(object)bch((Microsoft.VisualC.MFC.ed*)((nint)e + 128));
        if (editorCtlGridControl == null)
            gridCtl = null;
        else
            gridCtl = editorCtlGridControl.GetGridViewControl();
        if (gridCtl == null)
            return false;
        gridCell = gridCtl.CurrentCell;
        if (gridCell == null)
            return false;
        *nRow = gridCell.RowIndex;
        *nCol = gridCell.ColumnIndex;
        return true;
    }

    internal static unsafe bool brd(CConRowsView* e, int nRow, int nCol)
    {
        ConDataGrid.ConDataGridView editorGridCtl;
        bool returnValue = false;

        ConDataGrid.ConDataGridControl editorCtlGridControl = (ConDataGrid.ConDataGridControl)(object)bch((Microsoft.VisualC.MFC.ed*)((nint)e + 128));
        if (editorCtlGridControl == null)
            editorGridCtl = null;
        else
            editorGridCtl = editorCtlGridControl.GetGridViewControl();
        if (editorGridCtl == null)
            return false;
        // A row or column outside the grid, including -1, returns false without touching it;
        // otherwise the result comes from SetCurrentCellAndKeepSelection with the column passed
        // first.
        if (nRow >= 0 && nRow < editorGridCtl.RowCount
            && nCol >= 0 && nCol < editorGridCtl.ColumnCount)
        {
            returnValue = editorGridCtl.SetCurrentCellAndKeepSelection(nCol, nRow, true);
        }
        return returnValue;
    }

    internal static unsafe int bre(CConRowsView* e)
    {
        ConDataGrid.ConDataGridView editorCtlGridCtl;
        ConDataGrid.ConDataGridControl editorCtlGridControl = (ConDataGrid.ConDataGridControl)(object)bch((Microsoft.VisualC.MFC.ed*)((nint)e + 128));
        if (editorCtlGridControl == null)
            editorCtlGridCtl = null;
        else
            editorCtlGridCtl = editorCtlGridControl.GetGridViewControl();
        // With no grid, -1 is returned instead of a column index.
        if (null == editorCtlGridCtl)
            return -1;
        return editorCtlGridCtl.FirstVisibleColumn;
    }

    internal static unsafe int brf(CConRowsView* e)
    {
        ConDataGrid.ConDataGridView editorCtlGridCtl;
        int nCol = -1;
        DataGridViewCell gridCell;

        ConDataGrid.ConDataGridControl editorCtlGridControl = (ConDataGrid.ConDataGridControl)(object)bch((Microsoft.VisualC.MFC.ed*)((nint)e + 128));
        if (editorCtlGridControl == null)
            editorCtlGridCtl = null;
        else
            editorCtlGridCtl = editorCtlGridControl.GetGridViewControl();
        if (editorCtlGridCtl == null)
            return -1;
        // The column is -1 both when there is no grid and when no cell is current.
        gridCell = editorCtlGridCtl.CurrentCell;
        if (gridCell != null)
            nCol = gridCell.ColumnIndex;
        return nCol;
    }

    internal static unsafe int brg(CConRowsView* e)
    {
        ConDataGrid.ConDataGridView editorCtlGridCtl;
        int nRow = -1;
        DataGridViewCell gridCell;

        ConDataGrid.ConDataGridControl editorCtlGridControl = (ConDataGrid.ConDataGridControl)(object)bch((Microsoft.VisualC.MFC.ed*)((nint)e + 128));
        if (editorCtlGridControl == null)
            editorCtlGridCtl = null;
        else
            editorCtlGridCtl = editorCtlGridControl.GetGridViewControl();
        if (editorCtlGridCtl == null)
            return -1;
        // The row is -1 both when there is no grid and when no cell is current.
        gridCell = editorCtlGridCtl.CurrentCell;
        if (gridCell != null)
            nRow = gridCell.RowIndex;
        return nRow;
    }

    internal static unsafe void brh(CConRowsView* e, int row)
    {
        ConDataGrid.ConDataGridView editorCtlGridCtl;

        ConDataGrid.ConDataGridControl editorCtlGridControl = (ConDataGrid.ConDataGridControl)(object)bch((Microsoft.VisualC.MFC.ed*)((nint)e + 128));
        if (editorCtlGridControl == null)
            editorCtlGridCtl = null;
        else
            editorCtlGridCtl = editorCtlGridControl.GetGridViewControl();
        if (null != editorCtlGridCtl)
        {
            // If the first visible column is -1, brd rejects it and the current cell stays where
            // it was.
            var nFirstVisCol = editorCtlGridCtl.FirstVisibleColumn;
            brd(e, row, nFirstVisCol);
        }
    }

    internal static unsafe void bri(CConRowsView* e, int row)
    {
        ConDataGrid.ConDataGridView editorCtlGridCtl;

        ConDataGrid.ConDataGridControl editorCtlGridControl = (ConDataGrid.ConDataGridControl)(object)bch((Microsoft.VisualC.MFC.ed*)((nint)e + 128));
        if (editorCtlGridControl == null)
            editorCtlGridCtl = null;
        else
            editorCtlGridCtl = editorCtlGridControl.GetGridViewControl();
        // The row becomes the first displayed one only when it lies inside the grid; other values
        // are ignored.
        if (null != editorCtlGridCtl
            && row < editorCtlGridCtl.RowCount
            && row >= 0)
        {
            editorCtlGridCtl.FirstDisplayedScrollingRowIndex = row;
        }
    }

    internal static unsafe int brj(CConRowsView* e)
    {
        ConDataGrid.ConDataGridView editorCtlGridCtl;

        ConDataGrid.ConDataGridControl editorCtlGridControl = (ConDataGrid.ConDataGridControl)(object)bch((Microsoft.VisualC.MFC.ed*)((nint)e + 128));
        if (editorCtlGridControl == null)
            editorCtlGridCtl = null;
        else
            editorCtlGridCtl = editorCtlGridControl.GetGridViewControl();
        int nRowCount;
        if (null == editorCtlGridCtl)
            nRowCount = 0;
        else
            nRowCount = editorCtlGridCtl.RowCount;
        // With 8 rows this returns 7; an empty or missing grid gives -1.
        return nRowCount - 1;
    }

    internal static unsafe int brk(CConRowsView* e)
    {
        ConDataGrid.ConDataGridView editorCtlGridCtl;

        ConDataGrid.ConDataGridControl editorCtlGridControl = (ConDataGrid.ConDataGridControl)(object)bch((Microsoft.VisualC.MFC.ed*)((nint)e + 128));
        if (editorCtlGridControl == null)
            editorCtlGridCtl = null;
        else
            editorCtlGridCtl = editorCtlGridControl.GetGridViewControl();
        if (null == editorCtlGridCtl)
            return -1;
        // NewRowIndex is reported only while AllowUserToAddRows is on; otherwise, or with no grid,
        // -1.
        if (editorCtlGridCtl.AllowUserToAddRows)
            return editorCtlGridCtl.NewRowIndex;
        return -1;
    }

    internal static unsafe int brl(CConRowsView* e)
    {
        ConDataGrid.ConDataGridView editorCtlGridCtl;
        ConDataGrid.ConDataGridControl editorCtlGridControl = (ConDataGrid.ConDataGridControl)(object)bch((Microsoft.VisualC.MFC.ed*)((nint)e + 128));
        if (editorCtlGridControl == null)
            editorCtlGridCtl = null;
        else
            editorCtlGridCtl = editorCtlGridControl.GetGridViewControl();
        // A missing grid counts as 0 rows.
        if (null == editorCtlGridCtl)
            return 0;
        return editorCtlGridCtl.RowCount;
    }

    internal static unsafe bool brm(CConRowsView* e, int row)
    {
        ConDataGrid.ConDataGridView editorCtlGridCtl;
        int temp;

        ConDataGrid.ConDataGridControl editorCtlGridControl = (ConDataGrid.ConDataGridControl)(object)bch((Microsoft.VisualC.MFC.ed*)((nint)e + 128));
        if (editorCtlGridControl == null)
            editorCtlGridCtl = null;
        else
            editorCtlGridCtl = editorCtlGridControl.GetGridViewControl();
        if (null == editorCtlGridCtl)
            return false;
        // True only for 0 <= row < RowCount, and false when there is no grid.
        if (row >= 0 && row < editorCtlGridCtl.RowCount)
            temp = 1;
        else
            temp = 0;
        return temp != 0;
    }

    internal static unsafe int brn(CConRowsView* e)
    {
        ConDataGrid.ConDataGridView editorCtlGridCtl;
        ConDataGrid.ConDataGridControl editorCtlGridControl = (ConDataGrid.ConDataGridControl)(object)bch((Microsoft.VisualC.MFC.ed*)((nint)e + 128));
        if (editorCtlGridControl == null)
            editorCtlGridCtl = null;
        else
            editorCtlGridCtl = editorCtlGridControl.GetGridViewControl();
        if (null == editorCtlGridCtl)
            return 0;
        // A missing grid counts as 0 columns.
        return editorCtlGridCtl.ColumnCount;
    }

    internal static unsafe int bro(CConRowsView* e, int col)
    {
        ConDataGrid.ConDataGridView editorCtlGridCtl;
        ConDataGrid.ConDataGridControl editorCtlGridControl = (ConDataGrid.ConDataGridControl)(object)bch((Microsoft.VisualC.MFC.ed*)((nint)e + 128));
        if (editorCtlGridControl == null)
            editorCtlGridCtl = null;
        else
            editorCtlGridCtl = editorCtlGridControl.GetGridViewControl();
        // col is returned unchanged whenever a grid exists; only a missing grid turns it into -1.
        if (null == editorCtlGridCtl)
            return -1;
        return col;
    }

    internal static unsafe bool brq(CConRowsView* e, int col)
    {
        ConDataGrid.ConDataGridView editorCtlGridCtl;
        int temp;

        ConDataGrid.ConDataGridControl editorCtlGridControl = (ConDataGrid.ConDataGridControl)(object)bch((Microsoft.VisualC.MFC.ed*)((nint)e + 128));
        if (editorCtlGridControl == null)
            editorCtlGridCtl = null;
        else
            editorCtlGridCtl = editorCtlGridControl.GetGridViewControl();
        if (null == editorCtlGridCtl)
            return false;
        // True only for 0 <= col < ColumnCount, and false when there is no grid.
        if (col >= 0 && col < editorCtlGridCtl.ColumnCount)
            temp = 1;
        else
            temp = 0;
        return temp != 0;
    }
}
