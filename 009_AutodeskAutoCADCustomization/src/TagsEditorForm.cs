/*
 * Edits tags as comma-separated text in a rich text box. Accepted tags use an 11-point font and
 * text being typed uses a 10-point font; font size is how the code tells the two apart. A resource
 * placeholder after the last tag is left out of the real length and the result. Key, mouse and
 * selection handlers keep commas between words, snap the caret past whole tags and paint
 * selections with background colours, raising b_DisableSelectChange around programmatic Select
 * calls. The word before the caret is matched against ExistingTags and shown in a floating check
 * list, and OK splits the text into Result.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.Windows;


namespace Autodesk.AutoCAD.Customization
{
    /// <summary>
    /// The constructor reads the static ExistingTags and MacroName, so both must be assigned before
    /// an instance is built. Result holds the edited tags after OK. Most helpers move the native
    /// caret to probe one character's font or colour, so they save and restore SelectionStart and
    /// SelectionLength around the probe.
    /// </summary>
    internal class TagsEditorForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Placeholder prompt, loaded from the resource AddaTagText at the end of
        /// InitializeComponent. It is kept at the very end of the box in the tag font.
        /// GetBoxTextRealLength subtracts it, and GetResult drops any segment equal to it, ignoring
        /// case.
        /// </summary>
        private string strAddaTag;
        /// <summary>
        /// Anchor of the current selection: the caret index where the left button went down or
        /// where keyboard shift-selection began. SelectionChanged grows or shrinks SelRange
        /// relative to this index, and a selection that shrinks back to it is cleared.
        /// </summary>
        private int i_MouseDownPos = 0;          
        /// <summary>
        /// Upper bound on a tag's length in characters. GetResult cuts longer tags to this many
        /// characters, and KeyPress refuses further characters once the typed segment at the caret
        /// has reached it.
        /// </summary>
        private int MAXTagLength = 256;          
        /// <summary>
        /// True while the constructor and InitialTags fill the box. SelectionChanged and
        /// TextChanged return at once while it is set, so laying out the initial tags neither adds
        /// commas nor opens suggestions.
        /// </summary>
        private bool b_IsInitialTags;                    
        /// <summary>
        /// Set by MouseDown while it replays a shift-click selection, so that SelectionChanged
        /// treats the resulting native selection as an extension from the anchor.
        /// </summary>
        private bool b_IsMouseShift_Select;
        /// <summary>
        /// Drag state. It is 0 with no drag, becomes 1 on the first MouseMove with the button down,
        /// and becomes 2 once SelectionChanged has handled the first step of the drag. MouseUp and
        /// MouseLeave reset it to 0.
        /// </summary>
        private int i_IsMouseSelecting_Begin;
        /// <summary>
        /// Client width of the text box in pixels, captured by InitialTags and used to decide where
        /// line breaks go between the initial tags.
        /// </summary>
        private int BoxWidth;

        /// <summary>
        /// When set, the next TextChanged skips IsRealTextChanged once and clears the flag. The
        /// b_IsTextEdited value chosen by a key or paste handler is then not overwritten by the
        /// length comparison.
        /// </summary>
        private bool b_DisableTestTextEdited;

        /// <summary>
        /// Set by a plain Up key. The next SelectionChanged then moves a caret that landed inside
        /// an accepted tag to the start of that tag, and clears the flag.
        /// </summary>
        private bool b_IsUpArrowPress;
        /// <summary>
        /// Set by a plain Down key. The next SelectionChanged then moves a caret that landed inside
        /// an accepted tag past the tag's comma, and clears the flag.
        /// </summary>
        private bool b_IsDownArrowPress;
        /// <summary>
        /// True while Shift is combined with Up or Down. SelectionChanged uses it to choose which
        /// way selection edges snap to tag boundaries. KeyUp clears it.
        /// </summary>
        private bool b_IsUpDownArrow_Shift;
        /// <summary>
        /// Mirrors whether Shift is held. MouseDown uses it to tell a shift-click from a plain
        /// click.
        /// </summary>
        private bool b_IsShiftKeyDown;
        /// <summary>
        /// Mirrors whether Ctrl is held. KeyPress discards characters while it is set, because the
        /// Ctrl shortcuts are handled in KeyDown.
        /// </summary>
        private bool b_IsCtrlKeyDown;
        /// <summary>
        /// Selection anchor captured when Shift goes down: the caret if nothing is painted,
        /// otherwise the existing anchor. A shift-click made with no painted selection takes it as
        /// the anchor.
        /// </summary>
        private int i_LastSelStartAtShift;
        /// <summary>
        /// When set, TextChanged stops after its edit check, so text restored by RichTextBox.Undo
        /// gets no extra commas and no suggestion list. UndoOperation sets it before its Undo calls
        /// and clears it on both paths that follow them.
        /// </summary>
        private bool b_DisableTextChange;

        /// <summary>
        /// How many RichTextBox.Undo calls UndoOperation makes to reverse the last compound edit.
        /// TWO to FIVE are replayed as that many calls. DEFAULT and ONE both take the path that
        /// undoes once and then decides from the resulting text whether more undos are needed.
        /// </summary>
        private enum NeedUndoTimes 
        { 
            DEFAULT,
            ONE,  
            TWO, 
            TRIPLE,
            FOUR,
            FIVE,
        }
        /// <summary>
        /// The tag collection passed to the constructor. OK replaces it with a new collection only
        /// when the edited tags differ; otherwise the caller's collection stays in place.
        /// </summary>
        private StringCollection _CurrentTags;
        /// <summary>
        /// Recorded by DelSelection: the deleted range covered all text, or was followed by the
        /// real end, a line break or an accepted tag. SetUndoTimesForValidInput then picks TRIPLE,
        /// and the single-undo path of UndoOperation undoes once more while it is set.
        /// </summary>
        private bool b_IfPopulateCommasWhenDel;   
        /// <summary>
        /// Set by DelSelection when the deleted range ended at the last real character, right
        /// before the placeholder.
        /// </summary>
        private bool b_IsSelBeforeAddaTag;         
        /// <summary>
        /// Set by DelSelection when the deleted range covered all real text.
        /// SetUndoTimesForValidInput maps it to FOUR undos.
        /// </summary>
        private bool b_IsSelAll;                 
        /// <summary>
        /// Set by DelSelection when a range ending before the placeholder began inside a typed
        /// word, that is, when both its first character and the one before it are in the edit font.
        /// This case maps to FIVE undos.
        /// </summary>
        private bool b_IsCutLeftEditFontBeforeAddaTag;  
        /// <summary>
        /// Whether the suggestion form is shown. ShowCheckedListBox and HideCheckedListBox are the
        /// only places that change it, and most key and mouse handlers call HideCheckedListBox
        /// first.
        /// </summary>
        private bool b_IsShowCheckedListBox;      
        /// <summary>
        /// Raised while ShowCheckedListBox adds items and sets their initial check marks, so
        /// checkedListBox1_ItemCheck returns without editing the text.
        /// </summary>
        private bool b_CheckList_ItemCheck_Load; 
        /// <summary>
        /// Tracks whether the check list has focus. TextChanged does not rebuild suggestions while
        /// it does, because the list handlers themselves rewrite the text.
        /// </summary>
        private bool b_IsCheckListFocus;

        /// <summary>
        /// A text segment of the box: inclusive character indices iLeft to iRight plus the trimmed
        /// tag text. Segments found by GetStrAtIndex include the closing comma when there is one,
        /// so "cd," at 3..5 has Length 3 and strTag "cd". The suggestion list stores these objects
        /// as its items.
        /// </summary>
        private class StrRange
        {        
            public string strTag;
            public int iLeft;
            public int iRight;

            public StrRange(string str, int l, int r)
            {
                strTag = str;
                iLeft = l;
                iRight = r;
            }
            public StrRange()
            {
                strTag = null;
                iLeft = -1;
                iRight = -1;
            }
            /// <summary>
            /// Inclusive count, so 3..5 gives 3. A range with a negative left end, or with its
            /// right end before its left end, counts as 0.
            /// </summary>
            public int Length()
            {
                if (iLeft >= 0 && iLeft <= iRight)
                    return (iRight - iLeft + 1);
                else
                    return 0;
            }
            public bool Empty()
            {
                if (iLeft >= 0 && iRight >= iLeft)
                    return false;
                else
                    return true;
            }
            /// <summary>
            /// Keeps strTag, so a suggestion item can be marked as not present in the box while
            /// still naming its tag.
            /// </summary>
            public void SetEmpty()
            {
                iLeft = iRight = -1;
            }
            /// <summary>
            /// CheckedListBox shows items through ToString, so the list displays the bare tag.
            /// ShowCheckedListBox also uses this text's length to size the list.
            /// </summary>
            public override string ToString()
            {
                return strTag;
            }
        }



        /// <summary>
        /// Inclusive index range without text, used for SelRange (the painted selection) and for
        /// FindColoredRange. The reset state is iLeft = iRight = -1, but any iRight below iLeft
        /// also counts as empty, so the 5..4 range the shift-arrow code creates is empty until it
        /// is widened.
        /// </summary>
        private class SelectionRange
        {       
            public int iLeft;
            public int iRight;

            public SelectionRange(int l, int r)
            {
                iLeft = l;
                iRight = r;
            }
            public SelectionRange()
            {
                iLeft = iRight = -1;
            }
            public int Length()
            {
                if (iLeft >= 0 && iLeft <= iRight)
                    return (iRight - iLeft + 1);
                else
                    return 0;
            }
            public bool Empty()
            {
                if (iLeft >= 0 && iRight >= iLeft)
                    return false;
                else
                    return true;
            }
            public void SetEmpty()
            {
                iLeft = iRight = -1;
            }
        }


        /// <summary>
        /// RichTextBox whose Text getter reads the control's contents with the rich edit messages
        /// EM_GETTEXTLENGTHEX and EM_GETTEXTEX instead of the base property. The rest of the form
        /// indexes the returned string directly with selection positions and GetBoxTextRealLength.
        /// </summary>
        private class RichTextBoxEx : System.Windows.Forms.RichTextBox
        {
            private const int WM_USER               = 1024;
            private const int EM_GETTEXTEX          = WM_USER + 94;
            private const int EM_GETTEXTLENGTHEX    = WM_USER + 95;

            private const int GT_DEFAULT = 0;

            private const int GTL_DEFAULT   = 0; 
            private const int GTL_CLOSE     = 4; 

            /// <summary>
            /// Sequential layout keeps the fields in declaration order, so the struct marshals to
            /// the field order the message reads.
            /// </summary>
            [StructLayout(LayoutKind.Sequential)]
                private struct GETTEXTEX
            {
                public int cb;
                public int flags;
                public int codepage;
                public int lpDefaultChar;
                public int lpUsedDefChar;
             }

                 /// <summary>
                 /// Parameter block for EM_GETTEXTLENGTHEX: flags controlling how the length is
                 /// computed, and the code page it is measured in.
                 /// </summary>
                 [StructLayout(LayoutKind.Sequential)]
                     private struct GETTEXTLENGTHEX
             {
                 public int flags;
                  public int codepage;
             }
     
                  /// <summary>
                  /// Overload for EM_GETTEXTEX. The StringBuilder receives the text and is marked
                  /// Out, so the marshaller copies the characters back.
                  /// </summary>
                  [System.Runtime.InteropServices.DllImport("user32.dll", 
                 CharSet=System.Runtime.InteropServices.CharSet.Auto)]                    
                 private static extern int SendMessage(IntPtr hWnd,
                 int msg,  ref GETTEXTEX wParam,[Out] StringBuilder lParam);  
     
                  /// <summary>
                  /// Overload for EM_GETTEXTLENGTHEX, which takes no buffer and returns the length
                  /// as the message result.
                  /// </summary>
                  [System.Runtime.InteropServices.DllImport("user32.dll",
                 CharSet=System.Runtime.InteropServices.CharSet.Auto)]
                 private static extern int SendMessage(IntPtr hWnd,
                 int msg,  ref GETTEXTLENGTHEX wParam, int lParam);

             public RichTextBoxEx() : base()
             {
             }

             /// <summary>
             /// Two-step read: the length reply sizes the buffer, then the text request fills it.
             /// Both requests use code page 1200 (UTF-16), so the length is counted in the same
             /// units as .NET string indices.
             /// </summary>
             public override string Text
             {
                 get
                 {
             
              GETTEXTLENGTHEX GTLParams;
              GTLParams = new GETTEXTLENGTHEX();
            
              GTLParams.flags = GTL_CLOSE;   
             GTLParams.codepage = 1200;    

              int Length = SendMessage(this.Handle, 
                  EM_GETTEXTLENGTHEX, ref GTLParams, 0);
             
              GETTEXTEX GTParams;
              GTParams = new GETTEXTEX();
             
              // cb is in bytes: two per UTF-16 unit, plus one unit for the terminating null.
              GTParams.cb = (Length + 1) * 2; 
              GTParams.flags = GT_DEFAULT;   
              GTParams.codepage = 1200;   

            // The builder's capacity is the byte count cb, which is twice the number of characters
            // needed, so it holds the text and its terminator.
            StringBuilder str = new StringBuilder(GTParams.cb);
           SendMessage(this.Handle, EM_GETTEXTEX, ref GTParams, str);
           return str.ToString();
                 }
                    // Writes go straight to the base control; only reading is redirected.
                    set
                 {
                    base.Text = value;
           }
                 
            }
        }                          
       /// <summary>
       /// The segment after the caret as it stood when TextChanged last opened the suggestion list.
       /// When the user unchecks a suggestion or moves off one, this text plus a comma is written
       /// back in the edit font.
       /// </summary>
       private TagsEditorForm.StrRange strR_OnEdit;   
        /// <summary>
        /// Copy of the tags the dialog opened with, in order. InitialTags lays them out, and
        /// ResultChanged compares the final list against it.
        /// </summary>
        private StringCollection DefinedTags;     
        /// <summary>
        /// Copy of ExistingTags, used as the suggestion pool by GetSimilarStrFromCUIFile.
        /// </summary>
        private StringCollection AllDefinedTags;  
        /// <summary>
        /// Font for accepted tags, the placeholder and the comma after each tag; the constructor
        /// creates it at 11 points.
        /// </summary>
        private Font IntegerFont;                 
        /// <summary>
        /// Font for text being typed, at 10 points. EqualEditFont and EqualIntegerFont compare only
        /// point sizes, so the two sizes must stay different.
        /// </summary>
        private Font EditFont;                   
        /// <summary>
        /// The selection the user sees, painted with background colours. The native selection is
        /// collapsed after each step, so cut, copy, delete and typing over a selection all work
        /// from this range.
        /// </summary>
        private SelectionRange SelRange;         
        /// <summary>
        /// Undo count recorded by the last edit handler for UndoOperation. Plain keystrokes reset
        /// it to DEFAULT.
        /// </summary>
        private NeedUndoTimes LastNeedUndos;    
        /// <summary>
        /// Offset from the dialog's location to the suggestion form's location. It is recomputed
        /// whenever the list is placed, so TagsEditorForm_Move can carry the list along with the
        /// dialog.
        /// </summary>
        private Point Pt_Distance;                

        /// <summary>
        /// True from a left MouseDown without Shift until MouseUp or MouseLeave. MouseMove turns it
        /// into a drag.
        /// </summary>
        private bool b_IsMouseDown;            
        /// <summary>
        /// Set during a drag. SelectionChanged converts a native selection into SelRange only when
        /// this flag, the shift-arrow flag or the shift-click flag is set, and clears this flag
        /// afterwards.
        /// </summary>
        private bool b_IsMouseSelecting;          
        /// <summary>
        /// Whether the last change altered the text, as decided by IsRealTextChanged or set
        /// directly by input handlers. UndoOperation and the menu's Undo item act only when this is
        /// set or a painted selection exists.
        /// </summary>
        private bool b_IsTextEdited;             
        /// <summary>
        /// Stops TextChanged from opening the suggestion list while a painted selection is being
        /// deleted before new input replaces it.
        /// </summary>
        private bool b_DisableShowCheckListBox;

        /// <summary>
        /// Number of suggestions checked by the user since the list was last filled. Unchecking the
        /// last of them can restore the word that was being typed.
        /// </summary>
        private int i_AddedDefinednums;          
        /// <summary>
        /// Real text length recorded by IsRealTextChanged, starting from the length after
        /// InitialTags.
        /// </summary>
        private int LastLength;                  

        /// <summary>
        /// Millisecond part of the clock time of the last double-click, or -1 when none is pending.
        /// The next left MouseDown compares against it and resets it.
        /// </summary>
        private int LastDClickTime = -1;          

        /// <summary>
        /// Re-entry guard: SelectionChanged moves the caret itself, which raises the event again.
        /// </summary>
        private bool b_IsInSelectChange;           
        /// <summary>
        /// Re-entry guard for TextChanged, which inserts commas and so changes the text again.
        /// </summary>
        private bool b_IsInTextChange;            

        /// <summary>
        /// Characters trimmed from tag text and pasted text: space, comma and both line-break
        /// characters.
        /// </summary>
        private char[] TrimChar = new char[] {' ', ',', '\n', '\r'};

        /// <summary>
        /// Pool of known tag strings used for suggestions. The constructor reads its Count and
        /// casts each entry to string, so it must hold a list of strings before a form is created.
        /// </summary>
        public static ArrayList ExistingTags = null;  

        /// <summary>
        /// Text shown in MacroNameLabel; the constructor reads it once.
        /// </summary>
        public static string MacroName = "";     

        private System.Windows.Forms.Button BTN_OK;
        private System.Windows.Forms.Button BTN_Cancel;
        private System.Windows.Forms.Label Name_Label;
        private System.Windows.Forms.Label Tag_Label;
        private System.Windows.Forms.Label MacroNameLabel;
        private TagsEditorForm.RichTextBoxEx richTextBox1;
        private System.Windows.Forms.CheckedListBox checkedListBox1;
        private System.Windows.Forms.ContextMenuStrip EditContextMenu;
        private System.Windows.Forms.ToolStripMenuItem menuItem_separator1;
        private System.Windows.Forms.ToolStripMenuItem menuItem_separator2;
        private System.Windows.Forms.ToolStripMenuItem menuItem_separator3;
        private System.Windows.Forms.ToolStripMenuItem menuItem_Edit;
        private System.Windows.Forms.ToolStripMenuItem menuItem_Undo;
        private System.Windows.Forms.ToolStripMenuItem menuItem_Cut;
        private System.Windows.Forms.ToolStripMenuItem menuItem_Copy;
        private System.Windows.Forms.ToolStripMenuItem menuItem_Paste;
        private System.Windows.Forms.ToolStripMenuItem menuItem_Delete;
        private System.Windows.Forms.ToolStripMenuItem menuItem_SelectAll;
        /// <summary>
        /// Borderless form owned by the dialog. It hosts checkedListBox1 as a floating suggestion
        /// list placed below the caret.
        /// </summary>
        private Form FlyOut;

        /// <summary>
        /// While true, richTextBox1_SelectionChanged returns at once. Code raises it before moving
        /// the caret or selecting characters to read or set their format. Many helpers set it back
        /// to false when they finish, so callers raise it again after calling them, as
        /// SetSelRangeColor does inside its loop.
        /// </summary>
        private bool b_DisableSelectChange = false;

        /// <summary>
        /// Builds the buttons, labels, text box, context menu and suggestion form, and wires their
        /// event handlers. checkedListBox1 is added to FlyOut rather than to the dialog. strAddaTag
        /// is read last, after the layout calls.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources =
                    new ComponentResourceManager(typeof(TagsEditorForm));

            this.BTN_OK                 = new System.Windows.Forms.Button();
            this.BTN_Cancel             = new System.Windows.Forms.Button();
            this.Name_Label             = new System.Windows.Forms.Label();
            this.Tag_Label              = new System.Windows.Forms.Label();
            this.MacroNameLabel         = new System.Windows.Forms.Label();
            this.richTextBox1           = new TagsEditorForm.RichTextBoxEx();
            this.EditContextMenu        = new System.Windows.Forms.ContextMenuStrip();
            this.menuItem_Edit          = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_separator1    = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_Undo          = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_separator2    = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_Cut           = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_Copy          = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_Paste         = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_Delete        = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_separator3    = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_SelectAll     = new System.Windows.Forms.ToolStripMenuItem();
            this.checkedListBox1        = new System.Windows.Forms.CheckedListBox();
            this.FlyOut                 = new Form();
            this.FlyOut.SuspendLayout();
            this.SuspendLayout();

            resources.ApplyResources(this.BTN_OK,               "BTN_OK");
            this.BTN_OK.Name                                    = "BTN_OK";
            this.BTN_OK.Text                                    = resources.GetString("BTN_OK.Text");
            this.BTN_OK.UseVisualStyleBackColor                 = true;
            this.BTN_OK.Click                                   += new System.EventHandler(this.btnOK_Click);
     
            resources.ApplyResources(this.BTN_Cancel,           "BTN_Cancel");
            this.BTN_Cancel.Name                                = "BTN_Cancel";
            this.BTN_Cancel.Text                                = resources.GetString("BTN_Cancel.Text");
            this.BTN_Cancel.UseVisualStyleBackColor             = true;
            this.BTN_Cancel.Click                               += new System.EventHandler(this.btnCancel_Click);
        
            resources.ApplyResources(this.Name_Label,           "Name_Label");
            this.Name_Label.Name                                = "Name_Label";
            this.Name_Label.Text                                = resources.GetString("Name_Label.Text");

            resources.ApplyResources(this.Tag_Label,            "Tag_Label");
            this.Tag_Label.Name                                 = "Tag_Label";
            this.Tag_Label.Text                                 = resources.GetString("Tag_Label.Text");
     
            resources.ApplyResources(this.MacroNameLabel,       "MacroNameLabel");
            this.MacroNameLabel.Name                            = "MacroNameLabel";
      
            this.richTextBox1.BackColor                         = System.Drawing.SystemColors.Window;
            this.richTextBox1.ContextMenuStrip                  = this.EditContextMenu;
            resources.ApplyResources(this.richTextBox1,         "richTextBox1");
            this.richTextBox1.Name                              = "richTextBox1";
            this.richTextBox1.MouseDoubleClick                  += new System.Windows.Forms.MouseEventHandler(this.richTextBox1_MouseDoubleClick);
            this.richTextBox1.MouseClick                        += new System.Windows.Forms.MouseEventHandler(this.richTextBox1_MouseClick);
            this.richTextBox1.SelectionChanged                  += new System.EventHandler(this.richTextBox1_SelectionChanged);
            this.richTextBox1.MouseUp                           += new System.Windows.Forms.MouseEventHandler(this.richTextBox1_MouseUp);
            this.richTextBox1.KeyDown                           += new System.Windows.Forms.KeyEventHandler(this.richTextBox1_KeyDown);
            this.richTextBox1.MouseMove                         += new System.Windows.Forms.MouseEventHandler(this.richTextBox1_MouseMove);
            this.richTextBox1.MouseLeave                        += new System.EventHandler(this.richTextBox1_MouseLeave);
            this.richTextBox1.KeyPress                          += new System.Windows.Forms.KeyPressEventHandler(this.richTextBox1_KeyPress);
            this.richTextBox1.KeyUp                             += new System.Windows.Forms.KeyEventHandler(this.richTextBox1_KeyUp);
            this.richTextBox1.TextChanged                       += new System.EventHandler(this.richTextBox1_TextChanged);
            this.richTextBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.richTextBox1_MouseDown);

            // EditContextMenu
            //
            this.EditContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {                                   
                                                                                              this.menuItem_Edit,
                                                                                              this.menuItem_separator1,
                                                                                              this.menuItem_Undo,
                                                                                              this.menuItem_separator2,
                                                                                              this.menuItem_Cut,
                                                                                              this.menuItem_Copy,
                                                                                              this.menuItem_Paste,
                                                                                              this.menuItem_Delete,
                                                                                              this.menuItem_separator3,
                                                                                              this.menuItem_SelectAll});
            this.EditContextMenu.Opened                                     += new System.EventHandler(this.EditContextMenu_Popup);
            // 
            // menuItem_Edit
            // 
            resources.ApplyResources(this.menuItem_Edit,                    "menuItem_Edit");
            this.menuItem_Edit.Text                                         = resources.GetString("menuItem_Edit.Text");
            this.menuItem_Edit.Click                                        += new System.EventHandler(this.menuItem_Edit_Click);
            // 
            // menuItem_separator1
            // 
            resources.ApplyResources(this.menuItem_separator1,              "menuItem_separator1");
            // 
            // menuItem_Undo
            // 
            resources.ApplyResources(this.menuItem_Undo,                    "menuItem_Undo");
            this.menuItem_Undo.Text                                         = resources.GetString("menuItem_Undo.Text");
            this.menuItem_Undo.Click                                        += new System.EventHandler(this.menuItem_Undo_Click);
            // 
            // menuItem_separator2
            // 
            resources.ApplyResources(this.menuItem_separator2,              "menuItem_separator2");
            // 
            // menuItem_Cut
            // 
            resources.ApplyResources(this.menuItem_Cut,                     "menuItem_Cut");
            this.menuItem_Cut.Text                                          = resources.GetString("menuItem_Cut.Text");
            this.menuItem_Cut.Click                                         += new System.EventHandler(this.menuItem_Cut_Click);
            // 
            // menuItem_Copy
            // 
            resources.ApplyResources(this.menuItem_Copy,                    "menuItem_Copy");
            this.menuItem_Copy.Text                                         = resources.GetString("menuItem_Copy.Text");
            this.menuItem_Copy.Click                                        += new System.EventHandler(this.menuItem_Copy_Click);
            // 
            // menuItem_Paste
            // 
            resources.ApplyResources(this.menuItem_Paste,                   "menuItem_Paste");
            this.menuItem_Paste.Text                                        = resources.GetString("menuItem_Paste.Text");
            this.menuItem_Paste.Click                                       += new System.EventHandler(this.menuItem_Paste_Click);
            // 
            // menuItem_Delete
            // 
            resources.ApplyResources(this.menuItem_Delete,                  "menuItem_Delete");
            this.menuItem_Delete.Text                                       = resources.GetString("menuItem_Delete.Text");
            this.menuItem_Delete.Click                                      += new System.EventHandler(this.menuItem_Delete_Click);
            // 
            // menuItem_separator3
            // 
            resources.ApplyResources(this.menuItem_separator3,              "menuItem_separator3");  
            // 
            // menuItem_SelectAll
            // 
            resources.ApplyResources(this.menuItem_SelectAll,               "menuItem_SelectAll");
            this.menuItem_SelectAll.Text                                    = resources.GetString("menuItem_SelectAll.Text");
            this.menuItem_SelectAll.Click                                   += new System.EventHandler(this.menuItem_SelectAll_Click);
            
            // checkedListBox1
            // 
            this.checkedListBox1.BorderStyle                                = BorderStyle.FixedSingle;
            resources.ApplyResources(this.checkedListBox1,          "checkedListBox1");
            this.checkedListBox1.Name                               = "checkedListBox1";
            this.checkedListBox1.ThreeDCheckBoxes                   = true;
            this.checkedListBox1.UseCompatibleTextRendering         = true;
            this.checkedListBox1.MouseClick                         += new System.Windows.Forms.MouseEventHandler(this.checkedListBox1_MouseClick);
            this.checkedListBox1.SelectedIndexChanged               += new System.EventHandler(this.checkedListBox1_SelectedIndexChanged);
            this.checkedListBox1.ItemCheck                          += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBox1_ItemCheck);
            this.checkedListBox1.LostFocus                          += new System.EventHandler(this.checkedListBox1_LostFocus);
            this.checkedListBox1.GotFocus                           += new System.EventHandler(this.checkedListBox1_GotFocus);
            this.checkedListBox1.KeyDown                            += new System.Windows.Forms.KeyEventHandler(this.checkedListBox1_KeyDown);

            resources.ApplyResources(this.FlyOut,"FlyOut");
            this.FlyOut.Owner                                       = this;
            this.FlyOut.ControlBox                                  = false;
            this.FlyOut.Controls.Add(checkedListBox1);
            this.FlyOut.FormBorderStyle                             = FormBorderStyle.None;
            this.FlyOut.MaximizeBox                                 = false;
            this.FlyOut.MinimizeBox                                 = false;
            this.FlyOut.Name                                        = "FlyOut";
            this.FlyOut.ShowIcon                                    = false;
            this.FlyOut.ShowInTaskbar                               = false;
            this.FlyOut.TopMost                                     = false;
            
            resources.ApplyResources(this,                          "$this");
            this.Controls.Add(this.richTextBox1);
            this.Controls.Add(this.MacroNameLabel);
            this.Controls.Add(this.Tag_Label);
            this.Controls.Add(this.Name_Label);
            this.Controls.Add(this.BTN_Cancel);
            this.Controls.Add(this.BTN_OK);
            this.FormBorderStyle                                    = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox                                        = false;
            this.MinimizeBox                                        = false;
            this.Name                                               = "TagsEditorForm";
            this.Text                                               = resources.GetString("$this.Text");
            this.ShowInTaskbar                                      = false;
            Autodesk.Windows.Forms.FormExtensions.EnableDefaultAutoScale(this, AutoScaleMode.Dpi, true);
            this.Shown                                              += new System.EventHandler(this.TagsEditorForm_Shown);
            this.Move                                               += new System.EventHandler(this.TagsEditorForm_Move);
            this.FormClosing                                        += new System.Windows.Forms.FormClosingEventHandler(this.TagsEditorForm_FormClosing);
            this.KeyDown                                            += new System.Windows.Forms.KeyEventHandler(this.TagsEditorForm_KeyDown);
            this.MouseDown                                          += new System.Windows.Forms.MouseEventHandler(this.TagsEditorForm_MouseDown);

            FlyOut.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

            strAddaTag = resources.GetString("AddaTagText");
        }  
        /// <summary>
        /// The constructor's collection, or a new collection built by OK when the tags changed.
        /// </summary>
        public StringCollection Result
        {
            get { return _CurrentTags; }
        }

        #region Edit Menu of RichTextBox

        /// <summary>
        /// The ContextMenu to RichTextBox pops up.

        /// </summary>
        private void EditContextMenu_Popup(object sender, System.EventArgs e)
        {
            // Check whether there is text in the Clipboard

            if (Clipboard.ContainsText())
                this.menuItem_Paste.Enabled = true;
            else
                this.menuItem_Paste.Enabled = false;

            // Edit is offered only when the painted selection is exactly one accepted tag with its
            // comma; menuItem_Edit_Click turns that tag back into typed text.
            if (this.IsSelRangeIntegrFont())
                this.menuItem_Edit.Enabled = true;
            else
                this.menuItem_Edit.Enabled = false;

            // Copy, cut and delete act on SelRange, not on the native selection, which is usually
            // collapsed.
            if (SelRange.Empty())
            {
                menuItem_Copy.Enabled   = false;
                menuItem_Cut.Enabled    = false;
                menuItem_Delete.Enabled = false;
            }
            else
            {
                menuItem_Copy.Enabled   = true;
                menuItem_Cut.Enabled    = true;
                menuItem_Delete.Enabled = true;
            }

            // A box holding only the placeholder has real length 0, so there is nothing to select.
            if (this.GetBoxTextRealLength() != 0)
                this.menuItem_SelectAll.Enabled = true;
            else
                this.menuItem_SelectAll.Enabled = false;

            // The same condition UndoOperation checks before it does anything.
            if (richTextBox1.CanUndo && (this.b_IsTextEdited || !SelRange.Empty()))
            {
                this.menuItem_Undo.Enabled = true;
                return;
            }
            else
                this.menuItem_Undo.Enabled = false;
            return;
        }
        /// <summary>
        /// Turns the selected accepted tag back into editable text by giving it the edit font and
        /// default colours. IsSelRangeIntegrFont guarantees SelRange ends on the tag's comma, so
        /// putting the caret at iRight places it just before that comma, at the end of the word.
        /// </summary>
        private void menuItem_Edit_Click(object sender, System.EventArgs e)
        {
            b_DisableSelectChange = true;

            richTextBox1.Select(SelRange.iLeft, SelRange.Length());
            this.SetSelectionEditFont();                
            this.SetSelectionDefaultColor();            
            richTextBox1.SelectionLength = 0;
            richTextBox1.SelectionStart = SelRange.iRight;
            SelRange.SetEmpty();
            // The caret has moved, so the placeholder may need removing or restoring.
            IfNeedAddaTag();
            
            b_DisableSelectChange = false;
        }
        /// <summary>
        /// Copies the painted range. With no painted selection nothing is copied.
        /// </summary>
        private void CopyOperation()
        {
            if (!SelRange.Empty())
            {
                Clipboard.SetText(this.GetRichText().Substring(SelRange.iLeft, SelRange.Length()));    
            }
        }
        /// <summary>
        /// Copies the painted range and then deletes it. The flags DelSelection recorded for a
        /// typed replacement are then cleared, so the next undo takes the single-undo path.
        /// </summary>
        private void CutOperation()
        {
            if (!SelRange.Empty())
            {
                Clipboard.SetText(this.GetRichText().Substring(SelRange.iLeft, SelRange.Length()));                       
                DelSelection();
                b_IfPopulateCommasWhenDel   = false;
                LastNeedUndos               = NeedUndoTimes.DEFAULT;
            }
        }
        
        /// <summary>
        /// Pastes clipboard text at the caret as typed text. With a painted selection, the
        /// selection is deleted first and the undo count is chosen as for typing over it; without
        /// one, the count is DEFAULT.
        /// </summary>
        private void PasteOperation()
        {   
            if (Clipboard.ContainsText())
            {
                // Leading and trailing spaces, commas and line breaks are removed, so a clipboard
                // holding ", a,b," pastes as "a,b".
                string str = Clipboard.GetText().Trim(TrimChar);
                if (str != null && str != "")
                {
                    // Inner line breaks become spaces, so the pasted text stays on one line of the
                    // box.
                    str = str.Replace('\r', ' ');
                    str = str.Replace('\n', ' ');

                    if (SelRange.Empty())
                    {
                        // The native selection is normally empty here, so appending to
                        // SelectedText inserts the text at the caret.
                        richTextBox1.SelectedText       += str;   
                        LastNeedUndos                    = NeedUndoTimes.DEFAULT;
                    }
                    else
                    {
                        // Deleting raises TextChanged; this flag keeps that event from opening
                        // suggestions for the half-finished text.
                        b_DisableShowCheckListBox = true;
                        DelSelection();
                        b_DisableShowCheckListBox = false;
                        richTextBox1.SelectedText += str;

                        this.SetUndoTimesForValidInput();
                        // Marks the text as edited directly and makes the next TextChanged keep
                        // that value.
                        this.b_DisableTestTextEdited = true;
                        this.b_IsTextEdited = true;
                    }
                }
            }
            else
            return;    
        }

        // Clear the last operation.

        private void UndoOperation()
        {
            int Length;
            if (richTextBox1.CanUndo)
            {       
                // Nothing happens unless the control can undo and there is an edit or a painted
                // selection to reverse.
                if (b_IsTextEdited || !SelRange.Empty())
                {
                    // The suggestion list refers to text that is about to change, so it is closed
                    // first.
                    if (b_IsShowCheckedListBox)
                        HideCheckedListBox();

                    // if has selected chars, then clear the selection and 
                    // disselect and return

                    if (!SelRange.Empty())
                    {
                        // With a painted selection, undo only drops the selection; no
                        // RichTextBox.Undo call is made. The caret goes to the anchor, clamped to
                        // the real length: an anchor of 12 in a box whose real length is 9 puts
                        // the caret at 9, and an anchor of -1 keeps the current caret.
                        int Pos = i_MouseDownPos;
                        int L   = GetBoxTextRealLength();
                        
                        this.DisSelect();
                        if (Pos < 0)
                            Pos = richTextBox1.SelectionStart;
                        if (Pos > L)
                            Pos = L;
                        richTextBox1.SelectionStart   = Pos;
                        richTextBox1.SelectionLength  = 0;

                        // All deletion bookkeeping is reset, so the next typed replacement starts
                        // from a clean state.
                        b_IsTextEdited              = false;
                        b_IfPopulateCommasWhenDel   = false;
                        b_IsSelBeforeAddaTag        = false;
                        b_DisableTextChange         = false;
                        this.b_IsSelAll             = false;
                        this.b_IsCutLeftEditFontBeforeAddaTag = false;
                        LastNeedUndos               = NeedUndoTimes.DEFAULT;


                        richTextBox1.SelectionLength  = 0;

                        return;
                    }
                    this.b_DisableTextChange = true;
                    // A recorded count is replayed as that many control undo steps, the number the
                    // input handler expected its compound edit to have produced.
                    if (LastNeedUndos == NeedUndoTimes.TWO)
                    {
                        richTextBox1.Undo();
                        richTextBox1.Undo();
                    }
                    else if (LastNeedUndos == NeedUndoTimes.TRIPLE)
                    {
                        richTextBox1.Undo();
                        richTextBox1.Undo();
                        richTextBox1.Undo();
                    }
                    else if (LastNeedUndos == NeedUndoTimes.FOUR)
                    {
                        richTextBox1.Undo();
                        richTextBox1.Undo();
                        richTextBox1.Undo();
                        richTextBox1.Undo();
                    }
                    else if (LastNeedUndos == NeedUndoTimes.FIVE)
                    {
                        richTextBox1.Undo();
                        richTextBox1.Undo();
                        richTextBox1.Undo();
                        richTextBox1.Undo();
                        richTextBox1.Undo();
                    }
                    else
                    {
                        // Single-undo path. It undoes once, then undoes again if a comma is now
                        // needed at the caret, if the deletion flag is set, or if the step just
                        // reversed only put the placeholder back (the new text equals the old text
                        // plus strAddaTag). A third undo follows if a comma is still needed.
                        string strBefore = this.GetRichText();
                        
                        richTextBox1.Undo();
                        string strAfter = this.GetRichText();
                        
                        if (this.IsNeedCommas() || b_IfPopulateCommasWhenDel || strAfter == strBefore + strAddaTag)
                        {
                            richTextBox1.Undo();
                            this.IsRealTextChanged();
                        }
                        if (this.IsNeedCommas())
                        {
                            richTextBox1.Undo();
                            this.IsRealTextChanged();
                        } 
                    }
                    
                    // The recorded count is used up, so a second undo starts from the single-undo
                    // path.
                    LastNeedUndos = NeedUndoTimes.DEFAULT;
                    this.b_IfPopulateCommasWhenDel = false;
                    
                    Length = GetBoxTextRealLength();
                    // With the caret at the real end, restored text needs no recolouring.
                    if (richTextBox1.SelectionStart == Length)
                    {
                        richTextBox1.SelectionLength = 0;
                        this.b_DisableTextChange = false;
                        return;
                    }
                    b_DisableSelectChange = true;
                    // Undo may restore text that still has selection backgrounds. FindColoredRange
                    // takes the coloured run starting at the caret, and that run becomes the
                    // painted selection again, with its foreground set to white.
                    SelRange = FindColoredRange(richTextBox1.SelectionStart);
                    if (!SelRange.Empty())
                    {
                        int OriginalStart = richTextBox1.SelectionStart;
                        int OriginalLength = richTextBox1.SelectionLength;
                        richTextBox1.Select(SelRange.iLeft, SelRange.Length());
        
                        if (this.richTextBox1.SelectionBackColor != Color.White)
                            richTextBox1.SelectionColor = Color.White; 
                        int L = GetBoxTextRealLength();
                        // If the restored run reaches the last real character, the caret is parked
                        // at the real end long enough for IfNeedAddaTag to put the placeholder
                        // back.
                        if (SelRange.iRight == (L - 1))
                        {
                            richTextBox1.SelectionStart = L;
                            richTextBox1.SelectionLength = 0;
                            IfNeedAddaTag();
                            b_DisableSelectChange = true;
                        }
                        // The caret and native selection then return to where the undo left them.
                        richTextBox1.SelectionStart     = OriginalStart;
                        richTextBox1.SelectionLength    = OriginalLength;
                    }
                    richTextBox1.SelectionLength = 0; 
                    
                    b_DisableSelectChange   = false;

                    b_DisableTextChange     = false;
                    // The next typed character takes the edit font and default colours.
                    this.SetInputPosEditFont();
                }
            }
        }
        /// <summary>
        /// The menu items call the same operations as the Ctrl shortcuts in richTextBox1_KeyDown.
        /// </summary>
        private void menuItem_Undo_Click(object sender, System.EventArgs e)
        {
            this.UndoOperation();
        }
        private void menuItem_Cut_Click(object sender, System.EventArgs e)
        {
            this.CutOperation(); 
        }
        private void menuItem_Copy_Click(object sender, System.EventArgs e)
        {
            this.CopyOperation();
        }
        private void menuItem_Paste_Click(object sender, System.EventArgs e)
        {
            this.PasteOperation();
        }
        /// <summary>
        /// Delete removes the painted selection through DelSelection and keeps the deletion flags
        /// it records; Cut resets them.
        /// </summary>
        private void menuItem_Delete_Click(object sender, System.EventArgs e)
        {
            DelSelection();
        }
        private void menuItem_SelectAll_Click(object sender, System.EventArgs e)
        {
            SelectAllOperation();
        }

        /// <summary>
        /// Paints all real text as selected without touching the placeholder: SetSelRangeColor
        /// colours accepted tags black and typed text blue. The native caret goes to the real end,
        /// SelRange becomes 0..L-1 and the anchor becomes 0. With empty real text, SetSelRangeColor
        /// does nothing and the range 0..-1 counts as empty.
        /// </summary>
        private void SelectAllOperation()
        {
            this.b_DisableSelectChange  = true;

            int L = this.GetBoxTextRealLength();
            this.SetSelRangeColor(0, L);

            b_DisableSelectChange       = true;
            richTextBox1.SelectionLength = 0;
            richTextBox1.SelectionStart = L;


            SelRange.iLeft = 0;
            SelRange.iRight = L - 1;
            i_MouseDownPos = 0;

            SetInputPosEditFont();
            // IfNeedAddaTag sees a collapsed caret at the real end and appends the placeholder if
            // it is missing.
            IfNeedAddaTag();

            this.b_DisableSelectChange  = false;
        }
        #endregion

        #region Text measurement in RichTextBox

        /// <summary>
        /// Pixel width of the string as TextRenderer would draw it in the given font; InitialTags
        /// uses it for line wrapping.
        /// </summary>
        private int StringPixelWidth(string str,Font CurFont)
        {
            return TextRenderer.MeasureText(str,CurFont).Width;
        }
        /// <summary>
        /// The placeholder counts only at the very end of the text, matched ordinally and
        /// case-sensitively.
        /// </summary>
        private bool IsBoxTextHasAddaTag()
        {
            if (richTextBox1.Text != null && richTextBox1.Text != "" && 
                richTextBox1.Text.EndsWith(strAddaTag, StringComparison.Ordinal))
                return true;
            return false;
        }
        /// <summary>
        /// Text length minus the placeholder when it is present; for "ab," followed by the
        /// placeholder, this is 3. Most index checks use this length, which keeps the caret and
        /// selections out of the placeholder.
        /// </summary>
        private int GetBoxTextRealLength()
        {
            if (this.IsBoxTextHasAddaTag())
                return (richTextBox1.TextLength - strAddaTag.Length);
            else
                return richTextBox1.TextLength;
        }
        /// <summary>
        /// Up is blocked on the first line. Empty real text, or a caret at 0, counts as the first
        /// line; otherwise the caret's line is first when its first character index is 0.
        /// </summary>
        private bool IsIBeamAtFirstLine()
        {
            int Pos = richTextBox1.SelectionStart;
            if ((this.GetBoxTextRealLength() == 0) || (Pos == 0))
                return true;
            
            bool Return = ((richTextBox1.GetFirstCharIndexOfCurrentLine() == 0) ? true : false);
            return Return;
        }
        /// <summary>
        /// Down is blocked on the last line. This compares the line of the last real character with
        /// the caret's line; empty text, or a caret at or past the real end, counts as on the last
        /// line.
        /// </summary>
        private bool IsIBeamAtLastLine()
        {
            int Pos = richTextBox1.SelectionStart;
            int Length = this.GetBoxTextRealLength();
            if (Length == 0 || Pos >= Length)
                return true;

            int LastLine = richTextBox1.GetLineFromCharIndex(Length - 1);
            int CurLine = richTextBox1.GetLineFromCharIndex(richTextBox1.GetFirstCharIndexOfCurrentLine());
            
            return ((LastLine == CurLine) ? true : false);
        }
        #endregion

        /// <summary>
        /// Finds the run of characters starting at IndexStart whose background marks them as
        /// selected: DeepSkyBlue for typed text or Black for accepted tags. Line-break characters
        /// do not end the run. Each character is probed by selecting it, so the caller's selection
        /// is saved and restored. For example, with 5..8 blue and 9 white, IndexStart 5 gives 5..8;
        /// a white character at IndexStart gives an empty range.
        /// </summary>
        private SelectionRange FindColoredRange(int IndexStart)
        {
            SelectionRange range = new SelectionRange();
            range.SetEmpty(); 
            
            int Pos    = richTextBox1.SelectionStart;
            int Length = richTextBox1.SelectionLength;
            int iStart = GetBoxTextRealLength();

            b_DisableSelectChange = true;
            string str = this.GetRichText();

            int i;
            for (i = IndexStart; i < iStart; i++ )
            {
                richTextBox1.Select(i, 1);                

                if (str[i] != '\r' && str[i] != '\n' &&              
                    (richTextBox1.SelectionBackColor != Color.DeepSkyBlue) && 
                    (richTextBox1.SelectionBackColor != Color.Black))
                    break;
            }
            if (i != IndexStart)
            {
                range.iLeft = IndexStart;
                range.iRight = i - 1;
            }
            else
            { 
                range.SetEmpty();
            }
            if (!range.Empty())
            { 
                // Drops one trailing line-break character from the run, so the range ends on text.
                if (str[range.iRight] == '\r' || str[range.iRight] == '\n') 
                    range.iRight--;
            } 

            richTextBox1.SelectionStart     = Pos;
            richTextBox1.SelectionLength    = Length;     
            b_DisableSelectChange           = false;
            return range;
        }
        /// <summary>
        /// Paints iLeft..iLeft+Length-1 as selected. Accepted tags are painted whole in black even
        /// where the range covers only part of them, runs of typed text up to the next accepted
        /// character are painted blue, and line feeds are skipped. In "ab,cd," with "cd," accepted,
        /// painting 0..5 colours 0..2 blue and 3..5 black. A negative start, a zero length or a
        /// range past the real text paints nothing, and null is returned on every path.
        /// </summary>
        private SelectionRange SetSelRangeColor(int iLeft,int Length)
        {
            int iRight = iLeft + Length - 1;
            if (iLeft > iRight || iLeft < 0)
                return null;
            int TotalLength = this.GetBoxTextRealLength();
            if (iLeft + Length > TotalLength)
                return null; 
            
            this.b_DisableSelectChange  = true;

            for (int i = iLeft;i <= iRight;i++)
            {
                if (IsIndexCharIntegerFont(i))
                {
                    b_DisableSelectChange = true;
                    StrRange range = GetStrAtIndex(i);
                    
                    richTextBox1.Select(range.iLeft, range.Length());
                    SetSelectionIntegerColor();  
                    richTextBox1.SelectionLength = 0;

                    // Jumps to the tag's last character; the loop's increment then moves past it.
                    i = range.iRight; 
                }
                else if (this.richTextBox1.Text[i] == '\n')
                    b_DisableSelectChange = true;
                else
                {
                    b_DisableSelectChange = true;
                    int j;
                    // Finds the end of the typed run: j stops on the next accepted character and
                    // steps back one, or is clamped to the range end.
                    for (j = i + 1; j <= iRight; j++)
                        if (IsIndexCharIntegerFont(j))
                            break;
                    if (j > iRight)
                        j = iRight;
                    else
                        j--;
                    
                    richTextBox1.Select(i, j - i + 1);
                    SetSelectionEditColor();
                    richTextBox1.SelectionLength = 0;

                    i = j;
                }
            }
            
            richTextBox1.SelectionLength = 0;             
            this.b_DisableSelectChange = false; 
            return null;
        }
        
        #region String Type Setter(Font and Color) of a range of chars in RichTextBox
        /// <summary>
        /// Inserts the string at the caret as typed text. The native selection is collapsed first
        /// so nothing is replaced; the inserted characters get the edit font and the caret ends
        /// after them.
        /// </summary>
        private void InsertEditFontStr(string strInsert)
        {
            int Pos = richTextBox1.SelectionStart;
                
            richTextBox1.SelectionLength    = 0;
            richTextBox1.SelectedText       = strInsert;
            richTextBox1.Select(Pos, strInsert.Length);
            richTextBox1.SelectionFont = EditFont;
            richTextBox1.SelectionLength    = 0;
            richTextBox1.SelectionStart     += strInsert.Length;
            

            this.SetInputPosEditFont();
        }
        /// <summary>
        /// Inserts the string as accepted text in the tag font. Unlike InsertEditFontStr, it does
        /// not collapse the selection first, so any native selection is replaced. The caret ends
        /// after the inserted text, with the edit font set for typing.
        /// </summary>
        private void InsertIntegerFontStr(string strInsert)
        {
            int Pos = richTextBox1.SelectionStart;
            richTextBox1.SelectedText       = strInsert;
            richTextBox1.Select(Pos, strInsert.Length);
            richTextBox1.SelectionFont =  IntegerFont;
            richTextBox1.SelectionLength    = 0;
            richTextBox1.SelectionStart     += strInsert.Length;
            

            this.SetInputPosEditFont();
        }
        /// <summary>
        /// Sets the typing format at a collapsed caret to the edit font and black on white, so the
        /// next typed character counts as typed text rather than as part of an accepted tag. With a
        /// non-empty native selection it does nothing, since these setters would restyle the
        /// selected characters.
        /// </summary>
        private void SetInputPosEditFont()
        {
            if (richTextBox1.SelectionLength == 0)
            {
                richTextBox1.SelectionFont = EditFont;
                SetSelectionDefaultColor();
            }
        }
        private void SetSelectionIntegerFont()
        {
            richTextBox1.SelectionFont = IntegerFont;
        }
        private void SetSelectionEditFont()
        {
            richTextBox1.SelectionFont = EditFont;
        }
        /// <summary>
        /// White on DeepSkyBlue marks selected typed text; FindColoredRange recognises a selection
        /// by this background.
        /// </summary>
        private void SetSelectionEditColor()
        {
            richTextBox1.SelectionColor      = Color.White;
            richTextBox1.SelectionBackColor  = Color.DeepSkyBlue;
        }
        /// <summary>
        /// White on Black marks a selected accepted tag.
        /// </summary>
        private void SetSelectionIntegerColor()
        {
            richTextBox1.SelectionColor      = Color.White;
            richTextBox1.SelectionBackColor  =  Color.Black;
        }
        /// <summary>
        /// Black on White is the unselected look; DisSelect and the paths that shrink a selection
        /// use it.
        /// </summary>
        private void SetSelectionDefaultColor()
        {
            richTextBox1.SelectionColor         = Color.Black;
            richTextBox1.SelectionBackColor     = Color.White;
        }
        #endregion

        #region Selection Setter and Clear of RichTextBox

        /// <summary>
        /// Deletes the painted selection. Before deleting, it records for SetUndoTimesForValidInput
        /// whether the range ended at the last real character, began inside a typed word, covered
        /// all text, or was followed by a spot where a comma may be added. With nothing painted, it
        /// clears those flags and deletes nothing.
        /// </summary>
        private void DelSelection()
        {
            if (SelRange.Empty())
            {
                b_IfPopulateCommasWhenDel = false;
                b_IsSelBeforeAddaTag = false;
                b_IsSelAll = false;
                b_IsCutLeftEditFontBeforeAddaTag = false; 
                return;
            }

            int Length  = this.GetBoxTextRealLength();
            // The range ends right before the placeholder.
            if (SelRange.iRight == (Length - 1))
            {
                b_IsSelBeforeAddaTag = true;
                if (SelRange.iLeft > 0 && 
                    IsIndexCharEditFont(SelRange.iLeft) && IsIndexCharEditFont(SelRange.iLeft - 1))
                    b_IsCutLeftEditFontBeforeAddaTag = true;
                else
                    b_IsCutLeftEditFontBeforeAddaTag = false;
            }
            else
            {
                b_IsSelBeforeAddaTag = false;
                b_IsCutLeftEditFontBeforeAddaTag = false;
            }
         
            // All real text is selected; this sets both the select-all flag and the comma flag.
            if (SelRange.iLeft == 0 && SelRange.iRight == (Length - 1))
            { 
                b_IsSelAll = true;
                b_IfPopulateCommasWhenDel = true;
                IfNeedAddaTag();
            }
            else
            {
                b_IsSelAll = false;
                // A range followed by the real end, a line break or an accepted tag leaves a spot
                // where TextChanged may add a comma.
                if (this.IsSelRangePopulateCommasWhenPaste())
                    b_IfPopulateCommasWhenDel = true;
                else
                    b_IfPopulateCommasWhenDel = false;
            }

            richTextBox1.Select(SelRange.iLeft, SelRange.Length());
            // The painted range is selected natively only for this deletion; SelRange is then
            // cleared.
            richTextBox1.SelectedText = "";          
            SelRange.SetEmpty();

            this.SetInputPosEditFont();
        }
        /// <summary>
        /// Removes the painted selection by repainting it black on white. Only colours change, so
        /// accepted tags keep the tag font and stay accepted. The caret goes back to where it was.
        /// </summary>
        private void DisSelect()
        {
            if (SelRange.Empty())
                return;

            b_DisableSelectChange = true;
            int pos = richTextBox1.SelectionStart;

            richTextBox1.Select(SelRange.iLeft, SelRange.Length());

            SetSelectionDefaultColor();

            SelRange.SetEmpty();
            richTextBox1.SelectionLength = 0;
            richTextBox1.SelectionStart = pos;
            
            this.SetInputPosEditFont();

            b_DisableSelectChange = false;
        }
        /// <summary>
        /// Deletes Length characters at iStart and moves the caret so it still points at the same
        /// text. A caret at or before iStart stays, one inside the removed span goes to iStart, and
        /// one after it shifts left by Length. Removing 3 characters at 4 moves a caret at 10 to 7,
        /// and one at 5 to 4.
        /// </summary>
        private void RemoveText(int iStart, int Length)
        {
            b_DisableSelectChange = true;
            int Pos = richTextBox1.SelectionStart;
            
            richTextBox1.Select(iStart, Length);
            richTextBox1.SelectedText = "";
            
            richTextBox1.SelectionLength = 0;
            if (Pos <= iStart)
                richTextBox1.SelectionStart = Pos;
            else if (Pos > iStart && Pos <= (iStart + Length))
                richTextBox1.SelectionStart = iStart;
            else
                richTextBox1.SelectionStart = Pos - Length;    
        
            this.SetInputPosEditFont();
            b_DisableSelectChange = false;
        }
        #endregion
        
        #region Char Judge in RichTextBox
        /// <summary>
        /// True when the character left of the caret is a carriage return; a caret at 0 has no left
        /// character.
        /// </summary>
        private bool IsLeftCharENTER()
        {
            int Pos = richTextBox1.SelectionStart;
            if (Pos == 0)
                return false;
            if (richTextBox1.Text[Pos - 1] == '\r')
                return true;
            return false;
        }
        /// <summary>
        /// True when the character at the caret is a carriage return. At the end of the full text,
        /// placeholder included, the result is false.
        /// </summary>
        private bool IsRightCharENTER()
        {
            int Pos = richTextBox1.SelectionStart;
            if (Pos == richTextBox1.TextLength)
                return false;
            if (richTextBox1.Text[Pos] == '\r')
                return true;
            return false;
        }      
        /// <summary>
        /// Compares only the point size of the font at the current selection; callers select a
        /// single character before calling.
        /// </summary>
        private bool EqualEditFont()
        {
            if (richTextBox1.SelectionFont.Size == this.EditFont.Size)
                return true;
            return false;
        }
        private bool EqualIntegerFont()
        {
            if (richTextBox1.SelectionFont.Size == this.IntegerFont.Size)
                return true;
            return false;
        }


        /// <summary>
        /// The character left of the caret counts as typed text when it is not a carriage return
        /// and not in the tag font. There is nothing left of caret 0.
        /// </summary>
        private bool IsLeftCharEditFont()
        {
            if (richTextBox1.SelectionStart == 0)
                return false;

            bool Return = !this.IsLeftCharENTER() && !this.IsLeftCharIntegerFont();
            return Return;
        }

        /// <summary>
        /// Probes the character left of the caret by selecting it and reading its font size, then
        /// restores the caret and native selection.
        /// </summary>
        private bool IsLeftCharIntegerFont()
        {
            if (this.IsLeftCharENTER())
                return false;

            b_DisableSelectChange = true;

            int Pos = richTextBox1.SelectionStart;
            int Length = richTextBox1.SelectionLength;
            
            if (Pos == 0)
            {
                b_DisableSelectChange = false;
                return false;
            }

            int iStart = Pos - 1;
            richTextBox1.Select(iStart, 1);
            bool Return = this.EqualIntegerFont();

            richTextBox1.SelectionStart     = Pos;
            richTextBox1.SelectionLength    = Length;

            b_DisableSelectChange = false;
            return Return;
        }
        /// <summary>
        /// Probes the character at the caret. Select(Pos, 1) leaves the start at Pos, so restoring
        /// only the length brings back the original selection.
        /// </summary>
        private bool IsRightCharIntegerFont()
        {
            if (this.IsRightCharENTER())
                return false;

            b_DisableSelectChange = true;

            int Pos     = richTextBox1.SelectionStart;
            int Length  = richTextBox1.SelectionLength;
            
            if (Pos == richTextBox1.TextLength)
            {
                b_DisableSelectChange = false; 
                return false;
            }
             
            richTextBox1.Select(Pos, 1);
            bool Return = this.EqualIntegerFont();
            
            richTextBox1.SelectionLength = Length;
            b_DisableSelectChange = false;

            return Return;
        }
        /// <summary>
        /// Whether the character at index i is in the tag font. Indices outside the real text, and
        /// carriage returns, give false, so the placeholder is never reported. The probe selects
        /// the character, restores the selection and resets the typing format.
        /// </summary>
        private bool IsIndexCharIntegerFont(int i)
        {
            string str = this.GetRichText();
            if (i < 0 || i >= this.GetBoxTextRealLength() || str[i] == '\r')
                return false;

            b_DisableSelectChange = true;

            int Pos = richTextBox1.SelectionStart;
            int Length = richTextBox1.SelectionLength;

            richTextBox1.Select(i, 1);
            bool Return = this.EqualIntegerFont();  
            
            richTextBox1.SelectionStart = Pos;
            richTextBox1.SelectionLength = Length;   
            
            b_DisableSelectChange = false;
      
            this.SetInputPosEditFont();

            return Return;
        }
        /// <summary>
        /// The same probe as IsIndexCharIntegerFont, testing for the edit font instead.
        /// </summary>
        private bool IsIndexCharEditFont(int i)
        {
            string str = this.GetRichText();
            if (i < 0 || i >= this.GetBoxTextRealLength() || str[i] == '\r')
                return false;

            b_DisableSelectChange = true;

            int Pos = richTextBox1.SelectionStart;
            int Length = richTextBox1.SelectionLength;

            richTextBox1.Select(i, 1);
            bool Return = this.EqualEditFont();

            richTextBox1.SelectionStart = Pos;
            richTextBox1.SelectionLength = Length;

            this.SetInputPosEditFont();

            b_DisableSelectChange = false;
            return Return;
        }
        /// <summary>
        /// True at the very end of the text, where there is no character to test.
        /// </summary>
        private bool IsRightCharEditFont()
        {
            bool Return = !this.IsRightCharENTER() && !this.IsRightCharIntegerFont();
            return Return;
        }


        /// <summary>
        /// Get StrRange before the IBeam.

        /// </summary>
        /// <returns>A StrRange that contain 

        /// the string before the IBeam.</returns>
        private StrRange GetStrBeforeIBeam()
        {
            // Segment containing the character left of the caret. With the caret right after a
            // comma, this is the tag that comma ends.
            int iPos    = richTextBox1.SelectionStart;

            return GetStrAtIndex(iPos - 1);
        }

        /// <summary>
        /// Get StrRange after the IBeam.

        /// </summary>
        /// <returns>A StrRange that contain 

        /// the string after the IBeam.</returns>
        private StrRange GetStrAfterIBeam()
        {
            // Segment containing the character at the caret.
            int Pos = richTextBox1.SelectionStart;
            return GetStrAtIndex(Pos);
        }
        /// <summary>
        /// Finds the comma-delimited segment containing MidIndex. The left end is just after the
        /// previous comma or line feed, or 0; the right end is the next comma or else the last real
        /// character. The segment includes its closing comma, and strTag is the trimmed text. In
        /// "ab,cd,", index 3 gives 3..5 "cd" and index 2 gives 0..2 "ab".
        /// </summary>
        private StrRange GetStrAtIndex(int MidIndex)
        {
            int Length = this.GetBoxTextRealLength();
            
            // If MidIndex is past the text or on a line break, return an empty range.
            if (MidIndex >= Length ||this.richTextBox1.Text[MidIndex] == '\n')
                return new StrRange("", -1, -1);

            string str = this.richTextBox1.Text;
            string strLeft = "";

            // look for the first word before the IBeam, keep finding 

            // until the first seperator ',' appears. 

            int LeftCommaIndex = MidIndex - 1;
            // At index 0 there is nothing to the left, so the first character starts the left
            // part.
            if (MidIndex == 0)
            {
                strLeft = string.Format("{0}",str[0]);
                LeftCommaIndex = 0;
            }
            else
            {    
                // Walks left until a comma or line feed, or past the start of the text.
                while (LeftCommaIndex >= 0 && 
                    (str[LeftCommaIndex] != ',' && str[LeftCommaIndex] != '\n')) 
                    LeftCommaIndex--;

                if (LeftCommaIndex < 0)
                {    
                    LeftCommaIndex = 0;                               
                    // When the text starts with a comma and has no separator before MidIndex, an
                    // empty one-character segment at 0 is returned.
                    if (str[0] == ',')
                        return new StrRange("",0,0);
                    else                       
                        strLeft = str.Substring(LeftCommaIndex, MidIndex - LeftCommaIndex + 1);
                }
                else
                {
                    // Moves off the separator, so the segment begins at the next character.
                    LeftCommaIndex++;
                    strLeft = str.Substring(LeftCommaIndex, MidIndex - LeftCommaIndex + 1);
                }
            }

            // When MidIndex is on a comma, that comma closes the segment and no right scan is
            // needed.
            if (str[MidIndex] == ',')
            {
                string fansfans = "";
                if (strLeft != null)
                    fansfans = strLeft.Trim(TrimChar);
                return new StrRange(fansfans, LeftCommaIndex, MidIndex);
            } 

            // Otherwise when index is from the first letter to the second last
            
            // letter of the tag words, keep searching until find the 

            // the first seperator ',' after the IBeam or find an enter sign.

            int RightCommaIndex = MidIndex + 1; 
            string strRight = "";
            // The right scan stops only at a comma, not at a line break.
            while (RightCommaIndex < Length && str[RightCommaIndex] != ',')
                RightCommaIndex++;
            // With no comma before the real end, the segment ends at the last real character, so
            // the placeholder is not included.
            if (RightCommaIndex == Length) 
                RightCommaIndex = Length - 1;
            // The right part runs from the character after MidIndex up to and including
            // RightCommaIndex.
            strRight = str.Substring(MidIndex + 1, RightCommaIndex - MidIndex);

            string fans = strLeft + strRight;
            if (fans != null)
                fans = fans.Trim(TrimChar); 
            return new StrRange(fans, LeftCommaIndex, RightCommaIndex);
        }
    
        /// <summary>
        /// Scans accepted tags from the start of the box for one whose trimmed text equals
        /// strInsert exactly, case included, and returns its segment. When none matches, it returns
        /// an empty range carrying strInsert. The caller's selection is restored on both paths.
        /// </summary>
        private StrRange FindAnIntegerTagInBox(string strInsert)
        {
            b_DisableSelectChange = true;

            int Pos = richTextBox1.SelectionStart;
            int Length = richTextBox1.SelectionLength;
            int TextLength = this.GetBoxTextRealLength();
            
            StrRange Target = new StrRange();  
            for (int i = 0;i < TextLength;i++)
            {   
                if (this.IsIndexCharIntegerFont(i))           
                {
                    b_DisableSelectChange = true;
                    StrRange range = GetStrAtIndex(i);   
              
                    if (range.strTag == strInsert)
                    {
                        b_DisableSelectChange = true;
                        richTextBox1.SelectionStart  = Pos;
                        richTextBox1.SelectionLength = Length;
                        Target = range;

                       b_DisableSelectChange = false;
                        return Target;
                    }
                    // Jumps past the rest of this tag, so each tag is compared once.
                    i = range.iRight;
                }
            }
            Target.SetEmpty();
            Target.strTag = strInsert;

            richTextBox1.SelectionStart  = Pos;
            richTextBox1.SelectionLength = Length;
            b_DisableSelectChange = false;
            
            return Target;
        }

        /// <summary>
        /// Collects the segment of each accepted tag in text order; TextChanged uses it to mark
        /// suggestions that are already present. The local list hides the DefinedTags field inside
        /// this method.
        /// </summary>
        private ArrayList FindAllIntegerTagsInBox()
        {
            b_DisableSelectChange = true;

            int iSelStart = this.richTextBox1.SelectionStart;
            int iSelLength = this.richTextBox1.SelectionLength;
            int Length = this.GetBoxTextRealLength(); 
  
            ArrayList DefinedTags = new ArrayList();  
            for (int i = 0; i < Length;i++)
            {
                if (this.IsIndexCharIntegerFont(i))
                {
                    b_DisableSelectChange = true; 
                    StrRange range = GetStrAtIndex(i);     
                    DefinedTags.Add(range);         
                    i = range.iRight;                    
                }
            }

            richTextBox1.SelectionStart = iSelStart;
            richTextBox1.SelectionLength = iSelLength;
            b_DisableSelectChange = false;
            return DefinedTags;
        }
        /// <summary>
        /// True only when SelRange is exactly one accepted tag with its comma. Every character from
        /// iLeft to iRight-1 must be in the tag font and must not be a comma or line feed, and the
        /// character at iRight must be a comma in the tag font. For "cd," painted at 3..5 this is
        /// true; a range over "ab,cd," meets a comma early and is false.
        /// </summary>
        private bool IsSelRangeIntegrFont()
        {
            if (this.SelRange.Empty())
                return false;
            b_DisableSelectChange = true;

            int iSelStart       = richTextBox1.SelectionStart;
            int iSelLength      = richTextBox1.SelectionLength;
 
            int L   = SelRange.iLeft;
            for (; L < SelRange.iRight; L++)
            {
                if (this.richTextBox1.Text[L] == ',' || this.richTextBox1.Text[L] == '\n')
                {
                    richTextBox1.SelectionLength = iSelLength;
                    richTextBox1.SelectionStart = iSelStart;
                    b_DisableSelectChange = false;
                    return false; 
                }
                
                richTextBox1.Select(L, 1);
                if (!this.EqualIntegerFont())
                {
                    richTextBox1.SelectionLength = iSelLength;
                    richTextBox1.SelectionStart = iSelStart;
                    b_DisableSelectChange = false;
                    return false;
                }
            }   
 
            richTextBox1.Select(L, 1);
            if (!(this.richTextBox1.Text[L] == ',' && this.EqualIntegerFont()))
            {
                richTextBox1.SelectionLength = iSelLength;
                richTextBox1.SelectionStart = iSelStart;
                b_DisableSelectChange = false;
                return false;
            }

            richTextBox1.SelectionLength = iSelLength;
            richTextBox1.SelectionStart = iSelStart;
            b_DisableSelectChange = false;
            return true;
        }    
        /// <summary>
        /// With a painted selection, returns true when the character after it is the real end, a
        /// line break or part of an accepted tag. With SelRange empty, the result is false. The
        /// native selection is restored afterwards.
        /// </summary>
        private bool IsSelRangePopulateCommasWhenPaste()
        {
            int SelectionStart  = this.richTextBox1.SelectionStart;
            int SelectionLength = this.richTextBox1.SelectionLength;
            int Length          = this.GetBoxTextRealLength();
            string strRichText  = this.GetRichText();
            bool Return         = false;

            if (this.SelRange.Empty())
            {
                if (SelectionStart == 0 || strRichText[SelectionStart - 1] == '\r' || 
                    strRichText[SelectionStart - 1] == '\n' || 
                    this.IsIndexCharIntegerFont(SelectionStart - 1) )
                {
                    if (SelectionStart == Length || strRichText[SelectionStart] == '\r' ||
                        strRichText[SelectionStart] == '\n' || 
                        this.IsIndexCharIntegerFont(SelectionStart))
                        Return = true;
                }
                Return = false;
            }
            else
            {
                if (this.SelRange.iRight == Length - 1 ||
                    strRichText[this.SelRange.iRight + 1] == '\r' ||
                    strRichText[this.SelRange.iRight + 1] == '\n' ||
                    IsIndexCharIntegerFont(this.SelRange.iRight + 1))
                    Return = true;
                else
                    Return = false;
            }

            this.richTextBox1.SelectionStart = SelectionStart;
            this.richTextBox1.SelectionLength = SelectionLength;
            return Return;
        }
        #endregion

        #region Some vital flags and the flags' Judge method
        /// <summary>
        /// Keeps the placeholder in step with a collapsed caret. If the placeholder is present, it
        /// is removed when the caret is inside the real text and no painted selection reaches the
        /// last real character; a caret inside the placeholder is pulled back to the real end. If
        /// it is absent and the caret is at the real end, a comma is added unless the text ends
        /// with a comma or carriage return, then the placeholder, with the caret before it. For
        /// example, "ab" with the caret at 2 becomes "ab," plus the placeholder, caret 3.
        /// </summary>
        private void IfNeedAddaTag()
        {
            this.b_DisableSelectChange = true;

            int Pos         = richTextBox1.SelectionStart;
            int BoxLength   = this.GetBoxTextRealLength();
            
            bool IsHasAddaTag = this.IsBoxTextHasAddaTag();
            if (richTextBox1.SelectionLength == 0)
            { 
                if (IsHasAddaTag)
                {       
                    if (Pos < BoxLength && this.SelRange.iRight < (BoxLength - 1))
                    {
                        RemoveText(BoxLength, strAddaTag.Length);
                    }   
                    else if (Pos > BoxLength)
                        richTextBox1.SelectionStart = BoxLength;
                }
                else
                {
                    if (Pos == BoxLength)
                    {

                        this.SetInputPosEditFont();

                        if (BoxLength > 0 && 
                        this.GetRichText()[BoxLength - 1] != ',' && this.GetRichText()[BoxLength - 1] != '\r')
                        {
                            // The native selection is empty here, so this appends the comma at the
                            // caret.
                            richTextBox1.SelectedText       +=  ",";
                            BoxLength++;
                            richTextBox1.SelectionStart     = BoxLength;
                        }



                        InsertIntegerFontStr(strAddaTag); 
                        // InsertIntegerFontStr leaves the caret after the placeholder, so it is
                        // moved back to the real end.
                        b_DisableSelectChange           = true;
                        richTextBox1.SelectionLength    = 0;
                        richTextBox1.SelectionStart     = BoxLength;

                        this.SetInputPosEditFont();
                    }
                }    
            }

            this.b_DisableSelectChange = false;
        }

        private int GetCursorValidRight()
        {
            // Overload that uses the caret position.
            return GetCursorValidRight(richTextBox1.SelectionStart);
        }
        /// <summary>
        /// Snaps a position rightwards out of an accepted tag. When the character before mid is in
        /// the tag font and is not a comma, mid advances until the character before it is a comma
        /// or the real end is reached. 0 stays 0, and positions at or past the real end become the
        /// real length. In "ab,cd," with "cd," accepted, 4 becomes 6.
        /// </summary>
        private int GetCursorValidRight(int mid)
        {
            int iStart = this.GetBoxTextRealLength();
            if (mid == 0)
                return 0;
            if (mid >= iStart)
                return iStart;

            if (mid < iStart && this.IsIndexCharIntegerFont(mid - 1) && 
                    this.richTextBox1.Text[mid - 1] != ',')
                for (; mid < iStart && this.richTextBox1.Text[mid - 1] != ',';mid++);
            return mid;
        }
        private int GetCursorValidLeft()
        {
            // Overload that uses the caret position.
            return GetCursorValidLeft(richTextBox1.SelectionStart);
        }
        /// <summary>
        /// Snaps a position leftwards out of an accepted tag: mid moves back until the character
        /// before it is a comma or line feed, or mid reaches 0. In "ab,cd," with "cd," accepted, 4
        /// becomes 3; a position after a comma or after typed text is unchanged.
        /// </summary>
        private int GetCursorValidLeft(int mid)
        {
            if ( mid > 0 && this.IsIndexCharIntegerFont(mid - 1) && 
                this.richTextBox1.Text[mid - 1] != ',' && this.richTextBox1.Text[mid - 1] != '\n')
                for (; mid > 0 && (this.richTextBox1.Text[mid - 1] != ',' && this.richTextBox1.Text[mid - 1] != '\n'); mid--) ;
            return mid;
        }

        #endregion

        #region CheckedListBox Funcions

        /// <summary>
        /// Builds the final tag list from the whole text, placeholder included. Segments between
        /// commas are trimmed, empty ones dropped and long ones cut to MAXTagLength. A segment is
        /// kept, in first-seen order, when it is not the placeholder and not already in the list.
        /// For "a, b,b," this gives a and b, while "Line,line," keeps both because the duplicate
        /// check is case-sensitive.
        /// </summary>
        private StringCollection GetResult()
        {
            char[] delimiters = new char[] {','};
            string[] tags = richTextBox1.Text.Split(delimiters, StringSplitOptions.RemoveEmptyEntries);
            
            StringCollection strcol   = new StringCollection();
            for (int i = 0, Length = tags.Length; i < Length;i++)
            {
                string strTag = tags[i].Trim(TrimChar);

                if (strTag != "")
                {                       
                    string str;
                    if (strTag.Length > MAXTagLength)
                        str = strTag.Substring(0, MAXTagLength);
                    else
                        str = strTag;
                    // The placeholder check compares lower-cased strings, so it ignores case.
                    if(str.ToLower() != strAddaTag.ToLower() && !strcol.Contains(str))
                        strcol.Add(str);
                }
            }  
            return strcol;
        }
        /// <summary>
        /// Fills and opens the suggestion list. Items with a real range name tags already accepted
        /// in the box and start checked; items with an empty range are new suggestions and start
        /// unchecked. The form is placed at pos, and the text box keeps focus so typing continues.
        /// </summary>
        private void ShowCheckedListBox(ArrayList strRangeList, Point pos)
        {
            b_DisableSelectChange = true;
            if (this.checkedListBox1.Items.Count > 0)
            {
                this.checkedListBox1.Items.Clear();
            }

            int Length = strRangeList.Count;
            b_CheckList_ItemCheck_Load = true;

            for (int i = 0; i < Length; i++)
            {
                StrRange str = (StrRange)strRangeList[i];
                checkedListBox1.Items.Add(str);

                if (!str.Empty())
                    checkedListBox1.SetItemChecked(i, true);
                else
                    checkedListBox1.SetItemChecked(i, false);
            }

            b_CheckList_ItemCheck_Load = false;
            // A new list starts with no user-checked items.
            i_AddedDefinednums = 0;
            int Width = 0;
            int eachItemHeight = checkedListBox1.ItemHeight;
            Length = this.checkedListBox1.Items.Count;
            
            for (int i = 0;i < Length;i++)
            {
                // Estimates the width as character count times item height. For a 12-character tag
                // with 16-pixel items this gives 192, which the steps below clamp to 180 while
                // adding one extra row of height.
                int itemWidth = this.checkedListBox1.Items[i].ToString().Length * eachItemHeight;
                if (Width < itemWidth)
                    Width = itemWidth;                
            }
            
            int Height = (eachItemHeight) * Length;
            // Widths up to 150 become 150 and widths up to 180 become 180; wider lists are held at
            // 180 with one extra row.
            if (Width <= 150)
                Width = 150;
            else if(Width > 150 && Width <= 180)
                Width = 180;
            else if (Width > 180)
            {
                Width = 180;
                Height += eachItemHeight;
            }
            
            // At most ten rows of height are used, however many items there are.
            if (Height > eachItemHeight * 10)
                Height = eachItemHeight * 10;
            this.checkedListBox1.ClientSize = new Size(Width, Height);

            FlyOut.Size = new Size(checkedListBox1.Size.Width,checkedListBox1.Size.Height);
            FlyOut.DesktopLocation = pos;

            // Records the offset from the dialog, so TagsEditorForm_Move keeps the list beside the
            // caret when the dialog moves.
            Pt_Distance.X = pos.X - this.Location.X;
            Pt_Distance.Y = pos.Y - this.Location.Y;

            FlyOut.Show();          
            // Focus returns to the text box; the Up and Down keys in richTextBox1_KeyDown move
            // focus into the list.
            richTextBox1.Focus();
            
            b_IsShowCheckedListBox = true;
            b_DisableSelectChange = false;
              
       }  
        /// <summary>
        /// Clears and hides the list and refocuses the text box; does nothing when the list is not
        /// shown.
        /// </summary>
        private void HideCheckedListBox()
        {
            if (b_IsShowCheckedListBox)
            {
                this.checkedListBox1.Items.Clear();     
                this.FlyOut.Hide();
                b_IsShowCheckedListBox = false;
                richTextBox1.Focus();
            }
        }

        #endregion

        private void checkedListBox1_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
        }

        /// <summary>
        /// Keyboard handling inside the suggestion list. Space with no highlighted item is
        /// swallowed, Return toggles the highlighted item and closes the list, and Escape closes
        /// it. Up and Down pass through index -1 (no highlight) at the ends: with 3 items, Down
        /// from 2 gives -1 and Down again gives 0.
        /// </summary>
        private void checkedListBox1_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {   
                case Keys.Space:                      
                    if (this.checkedListBox1.SelectedIndex == -1)
                    {
                        e.Handled = true;
                        break;
                    }
                    else 
                        break;
                case Keys.Return:
                    int index = checkedListBox1.SelectedIndex;
                    if (index != -1)
                    {
                        bool bCheck = checkedListBox1.GetItemChecked(index);
                        checkedListBox1.SetItemChecked(index, !bCheck);
                    }
                    HideCheckedListBox();
                    break;     
                case Keys.Escape:
                    this.HideCheckedListBox();
                    SetInputPosEditFont();
                    e.Handled = true;
                    break;
                case Keys.Down:
                    if (this.checkedListBox1.SelectedIndex == -1)
                    {
                        this.checkedListBox1.SelectedIndex = 0;
                        e.Handled = true;
                        break;
                    }
                    else if (this.checkedListBox1.SelectedIndex == this.checkedListBox1.Items.Count - 1)
                    {
                        this.checkedListBox1.SelectedIndex = -1;
                        e.Handled = true;
                        break;
                    }
                    else
                        break;
                case Keys.Up:
                    if (this.checkedListBox1.SelectedIndex == -1)
                    {
                        this.checkedListBox1.SelectedIndex = this.checkedListBox1.Items.Count - 1;
                        e.Handled = true;
                        break;
                    }
                    else if (this.checkedListBox1.SelectedIndex == 0)
                    {
                        this.checkedListBox1.SelectedIndex = -1;
                        e.Handled = true;
                        break;
                    }
                    else
                        break;
            }
        }    
        /// <summary>
        /// Runs before the check state changes, so GetItemChecked returns the old state. Checking
        /// an item writes its tag and a comma in the tag font at the caret, first removing the
        /// typed segment at the caret when there is one. Unchecking removes that tag from the box.
        /// Typed text at the caret is then replaced by the remembered word; if this was the last
        /// user-checked item and the tag was not in the box when the list opened, the word is
        /// written back. The list then moves to the new caret.
        /// </summary>
        private void checkedListBox1_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
        {
            if(this.b_CheckList_ItemCheck_Load)
                return;

            b_DisableSelectChange = true;
            if (!checkedListBox1.GetItemChecked(e.Index))
            {
                i_AddedDefinednums++;

                if (IsRightCharEditFont())
                {
                    b_DisableSelectChange = true;
                    StrRange strRangeTemp = this.GetStrAfterIBeam();
                    richTextBox1.Select(strRangeTemp.iLeft, strRangeTemp.Length());
                    richTextBox1.SelectedText = ""; 

                    StrRange range = (StrRange)this.checkedListBox1.Items[e.Index];
                    InsertIntegerFontStr(range.strTag + ",");
                }
                else 
                {
                    b_DisableSelectChange = true;
                    StrRange range = (StrRange)this.checkedListBox1.Items[e.Index];
                    InsertIntegerFontStr(range.strTag + ",");
                }
                this.SetInputPosEditFont();                
            }
            else
            {                   
                StrRange range = (StrRange)checkedListBox1.Items[e.Index];
                bool b_HadEmptyBefore = !range.Empty();
                
                if (b_HadEmptyBefore)
                {
                    // Clearing the range makes this item behave like a new suggestion from now on.
                    range.SetEmpty();
                }
                else
                    i_AddedDefinednums--;
                
                StrRange tagRange = this.FindAnIntegerTagInBox(range.strTag);
                RemoveText(tagRange.iLeft, tagRange.Length());
                
                if (IsRightCharEditFont())                
                {
                    b_DisableSelectChange = true;
                    StrRange strRangeTemp = this.GetStrAfterIBeam();
                    richTextBox1.Select(strRangeTemp.iLeft, strRangeTemp.Length());
                    richTextBox1.SelectedText = ""; 
                    
                    // Puts back the word the user was typing, in the edit font, with the caret
                    // moved before its comma.
                    InsertEditFontStr(this.strR_OnEdit.strTag + ",");

                    richTextBox1.SelectionStart--;
                }
                else if (!b_HadEmptyBefore && i_AddedDefinednums == 0)
                {
                    InsertEditFontStr(this.strR_OnEdit.strTag + ",");
                    richTextBox1.SelectionStart--;
                }
            } 

            IfNeedAddaTag();    

            // The list follows the caret, and its offset from the dialog is stored again.
            FlyOut.DesktopLocation = this.GetPosForCheckListBox();
            Pt_Distance.X = FlyOut.DesktopLocation.X - this.Location.X;
            Pt_Distance.Y = FlyOut.DesktopLocation.Y - this.Location.Y;

            b_DisableSelectChange = false;        
        }     
        /// <summary>
        /// Previews the highlighted suggestion while the character at the caret is typed text. The
        /// segment left of the caret is replaced by the suggestion and a comma in the edit font,
        /// with the caret before the comma; with no highlight, the remembered word is written back.
        /// Nothing becomes an accepted tag here; that happens only when an item is checked.
        /// </summary>
        private void checkedListBox1_SelectedIndexChanged(object sender, System.EventArgs e)
        {    
            b_DisableSelectChange = true;
            if (IsRightCharEditFont())
            {   
                b_DisableSelectChange = true;

                int Index = this.checkedListBox1.SelectedIndex;
                if (Index != -1)
                {
                    StrRange range = (StrRange)this.checkedListBox1.Items[Index];
                    
                    StrRange strRangeTemp = this.GetStrBeforeIBeam();
                    richTextBox1.Select(strRangeTemp.iLeft, strRangeTemp.Length());
                    richTextBox1.SelectedText = ""; 
                    
                    this.InsertEditFontStr(range.strTag + ",");

                    b_DisableSelectChange = true;
                    richTextBox1.SelectionLength = 0;
                    richTextBox1.SelectionStart--;                   
                }
                else
                {       
                    StrRange strRangeTemp = this.GetStrBeforeIBeam();
                    richTextBox1.Select(strRangeTemp.iLeft, strRangeTemp.Length());
                    richTextBox1.SelectedText = ""; 

                    this.InsertEditFontStr(this.strR_OnEdit.strTag + ",");

                    b_DisableSelectChange = true;
                    richTextBox1.SelectionLength    = 0;
                    richTextBox1.SelectionStart--;
                }
            }
            b_DisableSelectChange = false;
        }
        
        private void checkedListBox1_GotFocus(object sender, System.EventArgs e)
        {
            // TextChanged reads this flag and does not rebuild the list while the list has focus.
            this.b_IsCheckListFocus = true;
        }

        private void checkedListBox1_LostFocus(object sender, System.EventArgs e)
        {
            this.b_IsCheckListFocus = false;
        }

        /// <summary>
        /// Order matters here. The fonts exist before InitialTags uses them, and SelRange is
        /// created only after InitialTags; the selection and text handlers that read it return
        /// early while b_IsInitialTags is set.
        /// </summary>
        public TagsEditorForm(StringCollection currentTags) : base()
        {
            this.b_IsInitialTags = true;

            _CurrentTags = currentTags;

            InitializeComponent();

            this.MacroNameLabel.Text = MacroName;

            // Both fonts share the text box's font family; only the 10 and 11 point sizes tell
            // typed text from accepted tags.
            EditFont = new Font(this.richTextBox1.Font.FontFamily, 10f, FontStyle.Regular); 
            IntegerFont = new Font(this.richTextBox1.Font.FontFamily, 11f, FontStyle.Regular);

            this.DefinedTags = new StringCollection();
            int i = 0;
            for (; i < currentTags.Count; i++)
                this.DefinedTags.Add(currentTags[i]);

            this.AllDefinedTags = new StringCollection();
            // ExistingTags must hold strings; if it is null, reading its Count here throws.
            for (i = 0; i < TagsEditorForm.ExistingTags.Count; i++)
                this.AllDefinedTags.Add((string)TagsEditorForm.ExistingTags[i]);

            this.InitialTags();

            // Baseline for IsRealTextChanged, so the first edit is measured against the laid-out
            // tags.
            LastLength = this.GetBoxTextRealLength();

            SelRange = new SelectionRange(-1,-1);
            SelRange.SetEmpty();

            // Word auto-selection is off, so mouse selection moves by character and the handlers
            // here do their own snapping to tag boundaries.
            this.richTextBox1.AutoWordSelection = false;
            Pt_Distance = new Point(0, 0);

            FlyOut.Hide();

            this.b_IsInitialTags = false;     
        }

        #region one axe editing

        /// <summary>
        /// Lays out DefinedTags in the tag font, each followed by a comma, and inserts a CR LF pair
        /// before a tag that would overflow BoxWidth. A tag wider than the box gets a line of its
        /// own followed by a break. The placeholder goes last, and the caret sits just before it
        /// with the typing format reset.
        /// </summary>
        private void InitialTags()
        {
            b_IsInitialTags = true;
            b_DisableSelectChange = true;

            richTextBox1.Clear();
            BoxWidth = richTextBox1.Width;
            richTextBox1.Font = this.IntegerFont;

            int i;
            int CurrentLength = 0;
            // The comma's pixel width is added to each tag's width, because each tag is written
            // with its comma.
            int CommaLength   = StringPixelWidth(",", IntegerFont);             
            for (i = 0; i< DefinedTags.Count; i++)
            {
                int Temp = StringPixelWidth(DefinedTags[i], IntegerFont) + CommaLength;
                // Example: with BoxWidth 200 and measured widths of 120 and 100 including commas,
                // the first tag fits; the second would make 220, so a break is written and the
                // loop retries the same tag on the new line.
                if (CurrentLength + Temp <= BoxWidth)
                {
                    InsertIntegerFontStr(DefinedTags[i] + ",");
                    CurrentLength += Temp;

                    // An exactly full line also ends with a break.
                    if (CurrentLength == BoxWidth)
                    {
                        int Pos = richTextBox1.SelectionStart;
                        richTextBox1.SelectedText = "\r\n";
                        richTextBox1.SelectionStart = Pos + 2;
                        CurrentLength = 0;
                    }
                }
                else
                {   
                    // Breaks the current line before the retry, unless the line is already empty.
                    if (CurrentLength != 0)
                    {
                         int Pos = richTextBox1.SelectionStart;
                         richTextBox1.SelectedText = "\r\n";
                         richTextBox1.SelectionStart = Pos + 2;
                         CurrentLength = 0;
                    }
                    
                    // A tag that alone exceeds the box is written anyway and followed by a break;
                    // otherwise i is stepped back so the tag is retried on the fresh line.
                    if (Temp > BoxWidth)
                    {
                        InsertIntegerFontStr(DefinedTags[i] + ",");
                        int Pos = richTextBox1.SelectionStart;                       
                        richTextBox1.SelectedText = "\r\n";
                        richTextBox1.SelectionStart = Pos + 2;
                        CurrentLength = 0;
                    }
                    else
                        i--;
                }
            }

            // Text length before the placeholder is appended; the caret is left here.
            int TagEndnext = richTextBox1.Text.Length;
            InsertIntegerFontStr(strAddaTag);   
            
            richTextBox1.SelectionStart     = TagEndnext;
            richTextBox1.SelectionLength    = 0;
            SetInputPosEditFont();
      
            this.b_IsInitialTags            = false;         

            b_DisableSelectChange           = false;
            b_IsTextEdited                  = false;
        }

        #endregion

        /// <summary>
        /// After the base scaling, the host's extension method receives the same scale factor.
        /// </summary>
        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            base.ScaleControl(factor, specified);
            Autodesk.Windows.Forms.ContainerExtensions.OnScaleControl(this, factor);       
        }
        /// <summary>
        /// Any open list closes. A plain left press drops the painted selection and sets the
        /// anchor. A press at or past the real end restores the placeholder if needed and parks the
        /// caret at the real end. A press just right of a character of an accepted tag, but not
        /// right after a comma, selects that whole tag. A shift-press with a native selection
        /// replays it, so SelectionChanged extends it from the shift anchor.
        /// </summary>
        private void richTextBox1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {  
            if (b_IsShowCheckedListBox)                        
                HideCheckedListBox();
         
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {   
                
                if (!b_IsShiftKeyDown)
                {

b_IsMouseDown = true;

                    int Pos = richTextBox1.SelectionStart;                  
                                     
                    if (!SelRange.Empty())
                        this.DisSelect();                   
                    int Length = this.GetBoxTextRealLength();
                    // A click past the typed text lands at the real end, never inside the
                    // placeholder.
                    if (Pos >= Length)
                    { 
                       
                        if (!this.IsBoxTextHasAddaTag())                      
                            InsertIntegerFontStr(strAddaTag);
                        richTextBox1.SelectionLength    = 0;
                        richTextBox1.SelectionStart     = Length;
                        
                        this.SetInputPosEditFont();
                       
                        i_MouseDownPos                  = Length;

                        
                        this.b_DisableSelectChange      = false;
                        return;
                    }
                    else if (Pos > 0 && Pos < Length && 
                      this.GetRichText()[Pos - 1] != ',' && this.IsLeftCharIntegerFont())
                    {
                        // The caret is just right of an accepted tag character, so the whole tag
                        // is painted black and becomes SelRange; tags are selected as units.
                        b_DisableSelectChange = true;
                        StrRange RangeLeft = this.GetStrBeforeIBeam();
                        
                        richTextBox1.Select(RangeLeft.iLeft, RangeLeft.Length());
                        SetSelectionIntegerColor();
                        richTextBox1.SelectionLength = 0;
                        richTextBox1.SelectionStart = RangeLeft.iRight + 1;
                       
                        b_DisableSelectChange = false;

                        SelRange.iLeft = RangeLeft.iLeft;
                        SelRange.iRight =RangeLeft.iRight;
                        
                        this.IfNeedAddaTag();
                    }
                    // This position becomes the anchor for a following drag.
                    i_MouseDownPos = richTextBox1.SelectionStart;
                }
                else
                {
                    int SelectLength = richTextBox1.SelectionLength;
                    
                    if(SelectLength > 0)
                    {
                        // The native selection is collapsed with SelectionChanged disabled and
                        // then set back with the shift-click flag raised, so the handler runs once
                        // and extends from i_LastSelStartAtShift when nothing was painted.
                        this.b_IsMouseShift_Select = true;
                        this.b_DisableSelectChange = true;
                        richTextBox1.SelectionLength = 0;
                        
                        this.b_DisableSelectChange = false;
                        if (SelRange.Empty()) 
                            i_MouseDownPos = this.i_LastSelStartAtShift;
                        richTextBox1.SelectionLength = SelectLength;

                        b_IsMouseShift_Select = false;
                        richTextBox1.SelectionLength = 0;
                    }
                }
                // A press soon after a double-click puts the caret at the clicked character. The
                // gap uses only the millisecond field of the clock, so a negative difference, as
                // when the second changes between the two events, skips this step.
                if (LastDClickTime != -1 && LastDClickTime >= 0)
                {
                    DateTime now = DateTime.Now;

                    int gapTime = now.Millisecond - LastDClickTime;
                    
                    if (gapTime >= 0 && gapTime <= SystemInformation.DoubleClickTime)
                    {
                        int Pos = richTextBox1.GetCharIndexFromPosition(e.Location);

                        richTextBox1.SelectionLength = 0;
                        richTextBox1.SelectionStart = Pos;
                    }
                    this.LastDClickTime = -1;
                }
            }
        }
       
       /// <summary>
       /// Past the real end, a double-click moves the caret to the real end. On an accepted tag,
       /// the whole tag gets the edit font and default colours, making it typed text again with the
       /// caret at the clicked character. Elsewhere, the native selection the double-click produced
       /// is painted blue and stored as SelRange, and the caret goes after it.
       /// </summary>
       private void richTextBox1_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        { 
            DateTime now = DateTime.Now;
            this.LastDClickTime = now.Millisecond; 

            int Pos     = richTextBox1.GetCharIndexFromPosition(e.Location);
            int Length  = this.GetBoxTextRealLength();

            if (Pos >= Length)                                
            {       
                richTextBox1.SelectionStart = Length;    
                return;
            }

            if (Pos >= 0 && Pos < Length && this.IsIndexCharIntegerFont(Pos))  // Tag Expand 
            {
                this.b_DisableSelectChange = true;
                richTextBox1.SelectionStart = Pos;
                
                StrRange strRange = this.GetStrAfterIBeam(); 
                richTextBox1.Select(strRange.iLeft, strRange.Length());
                SetSelectionEditFont();
                SetSelectionDefaultColor();
                
                richTextBox1.SelectionLength = 0; 
                richTextBox1.SelectionStart = Pos; 
           
                this.b_DisableSelectChange = false;
                return;
            } 
       
            // Paints the current native selection. iRight is start + length - 1, so a 4-character
            // selection at 7 gives 7..10 and the caret goes to 11.
            SetSelectionEditColor();
            SelRange.iLeft   = richTextBox1.SelectionStart;
            SelRange.iRight  = richTextBox1.SelectionStart + richTextBox1.SelectionLength - 1;
            richTextBox1.SelectionLength = 0;
            richTextBox1.SelectionStart  = SelRange.iRight + 1;
        }
        private void richTextBox1_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        { 
            // A finished click leaves no native selection; the selection is kept in SelRange.
            richTextBox1.SelectionLength = 0;
        }
        private void richTextBox1_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        { 
            // With the button down, movement starts a drag and moves the drag state from 0 to 1.
            if (this.b_IsMouseDown)
            {
                b_IsMouseSelecting = true;
                if (this.i_IsMouseSelecting_Begin == 0)
                    this.i_IsMouseSelecting_Begin = 1;
            }
        }

        private void richTextBox1_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {    
            // Ends any drag.
            this.b_IsMouseDown = false;
            b_IsMouseSelecting = false;
            i_IsMouseSelecting_Begin = 0;
        }

        private void richTextBox1_MouseLeave(object sender, System.EventArgs e)
        {
            // Leaving the box ends the drag just as releasing the button does.
            this.b_IsMouseDown = false;
            b_IsMouseSelecting = false;
            i_IsMouseSelecting_Begin = 0;
        }

        /// <summary>
        /// Chooses how many control undo steps typing over a painted selection produced, from the
        /// flags DelSelection recorded. A select-all gives FOUR. A range ending before the
        /// placeholder gives FIVE when it began inside a typed word and FOUR otherwise. A range
        /// followed by the real end, a line break or a tag gives TRIPLE, and any other replacement
        /// gives TWO.
        /// </summary>
        private void SetUndoTimesForValidInput()
        {
            if (this.b_IsSelAll)
            {
                this.LastNeedUndos = NeedUndoTimes.FOUR;
                return;
            }

            if (this.b_IsSelBeforeAddaTag)
            {
                if (this.b_IsCutLeftEditFontBeforeAddaTag)
                {
                    this.LastNeedUndos = NeedUndoTimes.FIVE;
                    return;
                }
                else
                {
                    this.LastNeedUndos = NeedUndoTimes.FOUR;
                    return;
                }
            }
            
            if (this.b_IfPopulateCommasWhenDel)
            {
                this.LastNeedUndos = NeedUndoTimes.TRIPLE;
                return;
            }

            this.LastNeedUndos = NeedUndoTimes.TWO;
            return;
        }
        /// <summary>
        /// Filters typed characters. Characters are discarded while Ctrl is held. A painted
        /// selection is deleted before the character goes in, with suggestions suppressed during
        /// the deletion. The character is refused once the typed segment at the caret has reached
        /// MAXTagLength; that segment's Length includes its closing comma, hence the -1.
        /// </summary>
        private void richTextBox1_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            bool bSelIsEmpty = true;
            if (b_IsCtrlKeyDown)
            {
                e.Handled = true;
                return;
            }
            if (!SelRange.Empty())
            {
                bSelIsEmpty = false;
                this.b_DisableShowCheckListBox = true;
            }
            this.DelSelection();
            this.b_DisableShowCheckListBox = false;

            string strRichText = this.GetRichText();
            int Pos = richTextBox1.SelectionStart;
            int Length = this.GetBoxTextRealLength();

            // Example: a segment of 257 characters including its comma has Length - 1 = 256, so
            // any further character other than a comma is refused.
            if (Pos < Length && !this.IsIndexCharIntegerFont(Pos) &&
                strRichText[Pos] != '\r' && e.KeyChar != ',' && 
                this.GetStrAtIndex(Pos).Length() - 1 >= MAXTagLength)      
            {
                this.SetInputPosEditFont();
                e.Handled = true;
                this.LastNeedUndos = NeedUndoTimes.DEFAULT;
                return;
            }

            this.SetInputPosEditFont();
            switch (e.KeyChar)
            {
                // A space is refused in an empty box, before an accepted tag, or before a carriage
                // return.
                case ' ':
                    if ( strRichText == string.Empty ||
                        this.IsRightCharIntegerFont() || this.IsRightCharENTER() )
                    {
                        this.LastNeedUndos = NeedUndoTimes.DEFAULT;
                        e.Handled = true;
                        return;
                    }
                    else
                    {
                        // Only typing over a painted selection needs a multi-step undo count.
                        if (!bSelIsEmpty)
                            this.SetUndoTimesForValidInput();
                        else
                            this.LastNeedUndos = NeedUndoTimes.DEFAULT;
                        this.b_DisableTestTextEdited = true;
                        this.b_IsTextEdited = true;
                        return;
                    }

                // A comma typed over an existing comma steps over it. A comma at the start, after
                // a comma, or next to an accepted tag is refused. A comma after a blank segment
                // removes that segment. Otherwise the comma is accepted.
                case ',':
                    if (strRichText[Pos] == ',')
                    {
                        richTextBox1.SelectionStart++;
                        e.Handled = true;
                    }
                    else if (Pos == 0 || strRichText[Pos - 1] == ',' ||
                        this.IsLeftCharIntegerFont() || this.IsRightCharIntegerFont())
                    {
                        e.Handled = true;  
                    }
                    else
                    {
                        StrRange range = this.GetStrAfterIBeam();
                        string str = range.strTag.Trim(TrimChar);
                        if (str == "")
                        {
                            // A blank segment is deleted instead of being closed by the comma.
                            this.RemoveText(range.iLeft, range.Length());   
                            e.Handled = true;
                        }
                        else
                        {
                            // A comma typed over a painted selection is recorded as two undo
                            // steps.
                            if (!bSelIsEmpty)
                                this.LastNeedUndos = NeedUndoTimes.TWO;
                            else
                                this.LastNeedUndos = NeedUndoTimes.DEFAULT;
                            return;
                        }
                    }
                    this.LastNeedUndos = NeedUndoTimes.DEFAULT;
                    break;
                default:
                    if (!bSelIsEmpty)
                        this.SetUndoTimesForValidInput();
                    else
                        this.LastNeedUndos = NeedUndoTimes.DEFAULT;
                    this.b_DisableTestTextEdited = true;
                    this.b_IsTextEdited = true;
                    break;
            }
        }
        

        /// <summary>
        /// Handles keys before the control acts on them. Backspace and Delete remove accepted tags
        /// whole and step over or keep commas. Ctrl shortcuts run the form's own clipboard, undo
        /// and select-all operations on SelRange. The arrows move over tags as units and extend
        /// SelRange with Shift, Up and Down also drive the suggestion list, and Enter moves focus
        /// to OK.
        /// </summary>
        private void richTextBox1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            int Pos = richTextBox1.SelectionStart; 
            int Length  = this.GetBoxTextRealLength();
            string strRichText = this.GetRichText();
        
            switch (e.KeyCode)
            {           
            
                // Backspace deletes a painted selection whole; at position 0 nothing changes.
                case Keys.Back:
                    if (!SelRange.Empty())
                    {
                        this.DelSelection();
                        this.LastNeedUndos = NeedUndoTimes.DEFAULT;
                        e.Handled = true;
                        return;
                    }
                    this.LastNeedUndos = NeedUndoTimes.DEFAULT;
                    if (Pos == 0)
                    {
                        this.SetInputPosEditFont();
                        return;
                    }
                    // Backspace after a comma. A comma at the start, or after another comma or a
                    // line break, is a stray one and is deleted normally. A comma closing typed
                    // text is stepped over rather than deleted, which moves the caret into the
                    // word.
                    if (Pos > 0 && strRichText[Pos - 1] == ',')
                    {
                        if (Pos == 1 || strRichText[Pos - 2] == ',' || 
                            strRichText[Pos - 2] == '\r' || strRichText[Pos - 2] == '\n')
                            break;

                        else if (!this.IsLeftCharIntegerFont())
                        {
                            richTextBox1.SelectionStart--;
                            e.Handled = true;
                            break;
                        }
                    } 
                    // A comma closing an accepted tag: the whole tag and its comma are removed.
                    // With the caret at 6 in "ab,cd," and "cd," accepted, this leaves "ab," with
                    // the caret at 3.
                    if (strRichText[Pos - 1] == ',' && this.IsLeftCharIntegerFont())
                    {
                        StrRange range = this.GetStrBeforeIBeam();
                        this.RemoveText(range.iLeft, range.Length());
                        e.Handled = true;
                        break;
                    }
                    else
                    {
                        // Otherwise the control deletes one character, and typing continues in the
                        // edit font.
                        this.SetInputPosEditFont();
                        break;
                    }
                // Delete removes a painted selection whole and resets the deletion flags.
                case Keys.Delete:          
                    if (!SelRange.Empty())
                    {
                        DelSelection();
                        b_IfPopulateCommasWhenDel   = false;
                        LastNeedUndos               = NeedUndoTimes.DEFAULT;
                        e.Handled                   = true;
                        return;
                    }

                    LastNeedUndos = NeedUndoTimes.DEFAULT;
                    // The last real character, usually the final comma, cannot be deleted, and
                    // neither can anything after it.
                    if (Pos >= Length - 1)     
                    {
                        e.Handled = true;
                        break;
                    }
                    else if (strRichText[Pos] == ',')
                    {
                        // A stray comma at the start, or after a comma or line break, is deleted
                        // normally; a comma closing a word is kept.
                        if (Pos == 0 || strRichText[Pos - 1] == ',' ||
                            strRichText[Pos - 1] == '\r' || strRichText[Pos - 1] == '\n') 
                        {
                            b_DisableTestTextEdited = true;
                            b_IsTextEdited          = true;
                            break;
                        }
                        else   
                        {
                            e.Handled               = true;
                            break;
                        }
                    }                              
                    else if (this.IsRightCharIntegerFont())
                    {
                        // An accepted tag at the caret is removed whole, with its comma.
                        StrRange range = GetStrAfterIBeam();
                        this.RemoveText(range.iLeft, range.Length());
                        b_IsTextEdited      = true;
                        e.Handled           = true;
                        break;
                    }
                    else
                    {
                        b_DisableTestTextEdited = true;
                        this.b_IsTextEdited = true;
                        break;
                    }
                // The Ctrl shortcuts go to the form's own operations, because clipboard work and
                // undo act on SelRange and on the recorded undo counts, not on the native
                // selection.
                case Keys.A:

                    if (e.Control)
                    {
                        this.SelectAllOperation();        
                        e.Handled = true;
                        break;
                    }
                    else
                        break;
                case Keys.C:

                    if (e.Control)
                    {
                        this.CopyOperation();              
                        e.Handled = true;
                        break;
                    }
                    else
                        break;
                case Keys.X:

                    if (e.Control)
                    {
                        this.CutOperation();
                        e.Handled = true;
                        break;
                    }
                    else
                        break;
                case Keys.V:

                    if (e.Control)
                    {
                        this.PasteOperation();                       
                        e.Handled = true;
                        break;
                    }
                    else
                        break;
                case Keys.Z:

                    if (e.Control)
                    {
                        this.UndoOperation();                       
                        e.Handled = true;
                        break;
                    }
                    else
                        break;

                case Keys.Left:
                    // Left closes the suggestion list first.
                    if (this.b_IsShowCheckedListBox) 
                        this.HideCheckedListBox(); 

                    // Shift+Left moves one edge of SelRange by one character, or by a whole tag
                    // when it meets one; at position 0 the caret simply stays at 0.
                    if (e.Shift)
                    {
                        if (Pos > 0)
                        {
                            b_DisableSelectChange = true; 

                            // First Step: There is nothing selected.
                            if (SelRange.Empty() || Pos <= SelRange.iLeft)
                            {            
                                // Starting a selection: iRight = Pos - 1 makes an empty range at
                                // the caret, which the decrement below widens to one character,
                                // and the caret becomes the anchor.
                                if (SelRange.Empty())
                                {    
                                    SelRange.iLeft  = Pos;
                                    SelRange.iRight = Pos - 1;   
                                    i_MouseDownPos  = Pos;
                                }
                                SelRange.iLeft--; 
                                richTextBox1.SelectionLength = 0;
                                richTextBox1.SelectionStart = SelRange.iLeft; 
                                
                                // If the new left character belongs to an accepted tag, the whole
                                // tag is painted and the left edge jumps to its start.
                                if (this.IsRightCharIntegerFont())                               
                                {
                                    b_DisableSelectChange = true;
                                    StrRange range = this.GetStrAfterIBeam();
                                    richTextBox1.Select(range.iLeft, range.Length());
                                    SetSelectionIntegerColor();

                                    richTextBox1.SelectionLength = 0;
                                    richTextBox1.SelectionStart = range.iLeft;
                                    SelRange.iLeft = range.iLeft;                                      
                                }
                                else
                                {              
                                    b_DisableSelectChange = true;
                                    richTextBox1.Select(SelRange.iLeft, 1);
                                    this.SetSelectionEditColor();

                                    richTextBox1.SelectionLength = 0; 
                                }  
                            }

                            else if (Pos > SelRange.iRight)
                            {
                                // The caret is right of the selection, so Shift+Left shrinks it
                                // from the right by a whole tag or one character. When the caret
                                // returns to the anchor, the selection is cleared.
                                if (this.IsIndexCharIntegerFont(SelRange.iRight))
                                {
                                    b_DisableSelectChange = true;                    
                                    
                                    StrRange range = this.GetStrAtIndex(SelRange.iRight);
                                    richTextBox1.Select(range.iLeft, range.Length());
                                    SetSelectionDefaultColor();
                                    
                                    richTextBox1.SelectionLength = 0;
                                    richTextBox1.SelectionStart = range.iLeft;
                                    SelRange.iRight = range.iLeft - 1;

                                    if (richTextBox1.SelectionStart == i_MouseDownPos)
                                        SelRange.SetEmpty();
                                }

                                else
                                {
                                    b_DisableSelectChange = true;
                                    richTextBox1.Select(SelRange.iRight, 1);
                                    this.SetSelectionDefaultColor();

                                    richTextBox1.SelectionLength = 0; 
                                    richTextBox1.SelectionStart = SelRange.iRight;
                                    SelRange.iRight--;

                                    if (richTextBox1.SelectionStart == i_MouseDownPos)
                                        SelRange.SetEmpty();

                                }
                                IfNeedAddaTag();
                            }   
                            b_DisableSelectChange = false;
                            e.Handled = true;
                            break;
                        }
                        else
                        {
                            richTextBox1.SelectionLength = 0;
                            richTextBox1.SelectionStart = 0;
                            e.Handled = true;
                            break;
                        }
                    }
                    else if (!SelRange.Empty())
                    {
                        // Plain Left with a painted selection puts the caret at its left end and
                        // drops the selection.
                        richTextBox1.SelectionStart = SelRange.iLeft;
                        DisSelect();   
                        e.Handled = true;
                        this.IfNeedAddaTag();
                        break;
                    }
                    else
                    {
                        // Plain Left just after the comma of an accepted tag jumps to the tag's
                        // start: in "ab,cd," with "cd," accepted, caret 6 goes to 3.
                        if (richTextBox1.SelectionLength == 0 &&
                            this.IsLeftCharIntegerFont() &&
                            strRichText[Pos - 1] == ',')
                        {
                            Pos--;
                            for (; Pos > 0 && 
                                (strRichText[Pos - 1] != ',' && strRichText[Pos - 1] != '\r'); Pos--) ;
                            richTextBox1.SelectionStart = Pos;
                            e.Handled = true;
                            break;
                        }
                        else
                            break;
                    }
                case Keys.Right:
                    // Right closes the suggestion list first.
                    if (this.b_IsShowCheckedListBox)
                        this.HideCheckedListBox(); 

                    // Shift+Right mirrors Shift+Left. At or past the real end, the caret is held
                    // at the real end.
                    if (e.Shift)
                    {
                        if (Pos < Length)
                        {
                            b_DisableSelectChange = true;

                            // First Step: There is nothing selected.                        
                            if (SelRange.Empty() || Pos > SelRange.iRight)
                            {                             
                                // Starting a selection at the caret, which becomes the anchor.
                                if (SelRange.Empty())
                                {    
                                    SelRange.iLeft                  = Pos;
                                    SelRange.iRight                 = Pos - 1;   
                                    i_MouseDownPos                  = Pos;                              
                                }
                                SelRange.iRight++;
                                
                                richTextBox1.SelectionLength        = 0;
                                richTextBox1.SelectionStart         = SelRange.iRight + 1;
                                
                                // A tag character at the new right edge pulls in the whole tag,
                                // and the caret goes after the tag's comma.
                                if (this.IsIndexCharIntegerFont(SelRange.iRight))
                                {
                                    b_DisableSelectChange = true;

                                    StrRange range = this.GetStrAtIndex(SelRange.iRight);
                                    richTextBox1.Select(range.iLeft, range.Length());
                                    SetSelectionIntegerColor();

                                    richTextBox1.SelectionLength = 0;
                                    richTextBox1.SelectionStart = range.iRight + 1;
                                }
                                else
                                {    
                                    b_DisableSelectChange = true;
                                    richTextBox1.Select(SelRange.iRight, 1);
                                    this.SetSelectionEditColor();

                                    richTextBox1.SelectionLength = 0;
                                    richTextBox1.SelectionStart = SelRange.iRight + 1;
                                }
                                // On both branches, the right edge is set from the new caret
                                // position.
                                SelRange.iRight = richTextBox1.SelectionStart - 1;
                            } 
                            else if (Pos == SelRange.iLeft)
                            {      
                                // With the caret at the left edge, Shift+Right shrinks the
                                // selection from the left by a whole tag or one character,
                                // clearing it when the caret returns to the anchor.
                                if (this.IsIndexCharIntegerFont(SelRange.iLeft))
                                {
                                    b_DisableSelectChange = true;

                                    StrRange range = this.GetStrAtIndex(SelRange.iLeft);
                                    richTextBox1.Select(range.iLeft, range.Length());
                                    SetSelectionDefaultColor();
                                    
                                    richTextBox1.SelectionLength = 0;
                                    richTextBox1.SelectionStart = range.iRight + 1;
                                  
                                    this.SelRange.iLeft  = range.iRight + 1;
              
                                    if (richTextBox1.SelectionStart == i_MouseDownPos)
                                        this.SelRange.SetEmpty();
                                  
                                }
                                else
                                {
                                    b_DisableSelectChange = true;
                                    richTextBox1.Select(SelRange.iLeft, 1);
                                    this.SetSelectionDefaultColor();
                                    
                                    richTextBox1.SelectionLength = 0; 
                                    richTextBox1.SelectionStart = SelRange.iLeft + 1;
                                    SelRange.iLeft++;

                                    if (richTextBox1.SelectionStart == i_MouseDownPos)
                                        this.SelRange.SetEmpty();
                                }   
                            }
                            
                            b_DisableSelectChange = false;
                            this.IfNeedAddaTag();
                        }
                        else
                        {
                            richTextBox1.SelectionLength = 0;
                            richTextBox1.SelectionStart = Length;
                        }

                        e.Handled = true;
                        break;
                    }
                    else if (!SelRange.Empty())
                    {
                        // Plain Right with a painted selection puts the caret after its right end
                        // and drops the selection.
                        richTextBox1.SelectionStart = SelRange.iRight + 1;
                        this.DisSelect();
                        this.IfNeedAddaTag();
                        e.Handled = true;
                        break;
                    }
                    else
                    {
                        if (richTextBox1.SelectionLength == 0)
                        {
                            // At the real end, Right does nothing, so the caret does not enter the
                            // placeholder.
                            if (Pos == Length)
                            { 
                                e.Handled = true;
                                break;
                            }
                            else if (this.IsRightCharIntegerFont())
                           
                            { 
                                // Plain Right before an accepted tag jumps past its comma: caret 3
                                // in "ab,cd," goes to 6.
                                Pos++;
                     
                                while (Pos <= Length && strRichText[Pos - 1] != ',')
                                    Pos++;
               
                                richTextBox1.SelectionStart = Pos;
                                e.Handled = true;
                                break;
                            }
                            else
                                break;
                        }
                        else
                            break;
                    }                    
                //  Move the Iibeam selected one row up.
                case Keys.Up:
                    // Shift+Up leaves the movement to the control and raises the flag so
                    // SelectionChanged converts the native selection, anchoring at the caret if
                    // nothing is painted.
                    if (e.Shift)
                    {
                        this.b_IsUpDownArrow_Shift = true;
                        if (this.SelRange.Empty())
                            i_MouseDownPos = Pos;
                        if (this.b_IsShowCheckedListBox)
                        {
                            this.HideCheckedListBox();
                            break;
                        }
                        else
                            break;
                    }
                    else
                    {
                        // With the list open, Up moves focus into the list and moves the highlight
                        // up, going from no highlight to the last item.
                        if (b_IsShowCheckedListBox)
                        {
                            this.checkedListBox1.Focus();
                            if (this.checkedListBox1.SelectedIndex == -1)
                                this.checkedListBox1.SelectedIndex = this.checkedListBox1.Items.Count - 1;
                            else
                                this.checkedListBox1.SelectedIndex--;
                            e.Handled = true;
                            break;
                        }
                        else if (!SelRange.Empty())
                        {
                            // A painted selection is dropped, with the caret at its left end,
                            // before the move.
                            richTextBox1.SelectionLength = 0;
                            richTextBox1.SelectionStart = SelRange.iLeft;
                            this.DisSelect();
                            this.IfNeedAddaTag();
                        }
                        // On the first line Up is swallowed; otherwise the control moves the
                        // caret, and the flag lets SelectionChanged snap it out of any tag.
                        if (IsIBeamAtFirstLine())
                        {
                            e.Handled = true;
                            break;
                        }
                        this.b_IsUpArrowPress = true;
                    }
                    break;
                case Keys.Down:                   
                    if (e.Shift)
                    {
                        // Shift+Down works like Shift+Up.
                        this.b_IsUpDownArrow_Shift = true;
                        if (this.SelRange.Empty())
                            i_MouseDownPos = Pos;
                        if (this.b_IsShowCheckedListBox)
                        {
                            this.HideCheckedListBox();
                            break;
                        }
                        else
                            break;
                    }
                    else
                    {
                        // With the list open, Down moves focus into the list and moves the
                        // highlight down, going from the last item to no highlight.
                        if (b_IsShowCheckedListBox)
                        {
                            this.checkedListBox1.Focus();

                            if (this.checkedListBox1.SelectedIndex == this.checkedListBox1.Items.Count - 1)
                                this.checkedListBox1.SelectedIndex = -1;
                            else
                                this.checkedListBox1.SelectedIndex++;
                            e.Handled = true;
                            break;
                        }
                        else if (!SelRange.Empty())
                        {
                            // A painted selection is dropped, with the caret after its right end,
                            // before the move.
                            richTextBox1.SelectionLength = 0;
                            richTextBox1.SelectionStart = SelRange.iRight + 1;
                            this.DisSelect();
                            this.IfNeedAddaTag();
                        }
                        
                        // On the last line Down is swallowed; otherwise the flag lets
                        // SelectionChanged snap the caret past any tag it lands in.
                        if (IsIBeamAtLastLine())
                        {
                            e.Handled = true;
                            break;
                        }
                       
                        this.b_IsDownArrowPress = true;
                    }
                    break;

                case Keys.Enter:
                    // Enter closes the list, moves focus to the OK button and is marked handled.
                    if (this.b_IsShowCheckedListBox)
                        this.HideCheckedListBox();

                    this.BTN_OK.Focus();
                    e.Handled = true;
                    break;

                case Keys.ShiftKey:
                    // Records the selection anchor at the moment Shift goes down, for a following
                    // shift-click.
                    this.b_IsShiftKeyDown = true;
                    if (this.SelRange.Empty())
                    {
                        this.i_LastSelStartAtShift  = Pos;
                    }
                    else
                    {
                        this.i_LastSelStartAtShift  = i_MouseDownPos;
                    }
                    break;
                case Keys.ControlKey:
                    this.b_IsCtrlKeyDown = true;
                    break;
                case Keys.F1:
                    // F1 closes the list and opens the help topic for this dialog.
                    if (this.b_IsShowCheckedListBox)
                        this.HideCheckedListBox();
                    ShowHelper();
                    e.Handled = true;
                    break;
                case Keys.Escape:
                    // Escape drops the painted selection, restores the placeholder when the caret
                    // is at the real end, and closes the list.
                    this.DisSelect();
                    e.Handled = true;
                    this.IfNeedAddaTag();
                    this.HideCheckedListBox();
                    this.SetInputPosEditFont();
                    break;
                default:
                    break;
            }       
        }
        private void richTextBox1_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Releasing Shift, Up or Down ends shift-arrow selection; releasing Shift or Ctrl
            // clears the matching modifier flag.
            switch (e.KeyCode)
            { 
      
                case Keys.ShiftKey:                        
                    b_IsUpDownArrow_Shift = false;        
                    b_IsShiftKeyDown = false;     
                    break;
                case Keys.ControlKey:
                    b_IsCtrlKeyDown = false;               
                    break;
                case Keys.Up:
                    b_IsUpDownArrow_Shift = false;      
                    break;
                case Keys.Down:
                    b_IsUpDownArrow_Shift = false;       
                    break;
                default:
                    break;
            }
        }
        #region English text box query

        /// <summary>
        /// Returns the text from the last space or comma before the caret up to the caret, which
        /// TextChanged uses as the prefix for suggestions. In "ab,new li" with the caret at the
        /// end, it gives "li". With the caret at 0, or right after a space or comma, the range is
        /// empty.
        /// </summary>
        private StrRange GetWordBeforeIBeam()
        {
            StrRange strRange = new StrRange();

            int Pos     = richTextBox1.SelectionStart;		   
            if (Pos > 0)
            {
                strRange.iRight = Pos - 1;
                int Left = Pos - 1;
                for (; Left >= 0; Left--)
                    if (richTextBox1.Text[Left] == ' ' || 
                        richTextBox1.Text[Left] == ',')
                        break;
                if (Left < 0)
                {
                    strRange.iLeft = 0;
                    if (!strRange.Empty())
                        strRange.strTag = richTextBox1.Text.Substring(strRange.iLeft, strRange.Length());                       
                }
                else
                {
                    strRange.iLeft = Left + 1;
                    if (!strRange.Empty())
                        strRange.strTag = richTextBox1.Text.Substring(strRange.iLeft, strRange.Length());                   
                } 
            }
            if (strRange.Empty())
                strRange.SetEmpty();
            return strRange;
        }

        #endregion
        /// <summary>
        /// Normalises the user's caret and selection moves; it returns at once during the initial
        /// layout, while b_DisableSelectChange is raised, or on re-entry. With a collapsed caret,
        /// it maintains the placeholder. After Up or Down, it snaps the caret out of accepted tags.
        /// While dragging or shift-selecting, it turns the native selection into SelRange relative
        /// to the anchor, snapping edges to tag boundaries, painting and unpainting, and collapsing
        /// the native selection again.
        /// </summary>
        private void richTextBox1_SelectionChanged(object sender, System.EventArgs e)
        {
            if (this.b_IsInitialTags || this.b_DisableSelectChange || b_IsInSelectChange)
                return;
            b_IsInSelectChange = true;

            int Selectstart     = richTextBox1.SelectionStart;
            int Selectlength    = richTextBox1.SelectionLength;
            
            int iRealTextLength = this.GetBoxTextRealLength();          
            string strRichText = this.GetRichText();
            bool  IsHasAddaTag = this.IsBoxTextHasAddaTag();
            
            if (richTextBox1.SelectionLength == 0)
            {
                this.SetInputPosEditFont();
                this.SetSelectionDefaultColor();
                // The same placeholder rules as IfNeedAddaTag, applied to the new caret.
                if (IsHasAddaTag)
                {
                    if (richTextBox1.SelectionStart < iRealTextLength && 
                        this.SelRange.iRight < (iRealTextLength - 1))
                    {
                        this.RemoveText(iRealTextLength, strAddaTag.Length);
                    }
                    else if (richTextBox1.SelectionStart > iRealTextLength)
                    {
                        richTextBox1.SelectionStart = iRealTextLength;
                        Selectstart = richTextBox1.SelectionStart;  
                    }                  
                }           
                else
                {
                    if (richTextBox1.SelectionStart == iRealTextLength)
                    {
                        this.SetInputPosEditFont();
                        if (iRealTextLength > 0 && 
                            (strRichText[iRealTextLength - 1] != ',' &&  
                            strRichText[iRealTextLength - 1] != '\r'))
                        {
                            richTextBox1.SelectedText       +=  ",";
                            iRealTextLength++;
                            richTextBox1.SelectionStart     = iRealTextLength;
                        }
                        InsertIntegerFontStr(strAddaTag); 
                        
                        richTextBox1.SelectionLength    = 0;
                        richTextBox1.SelectionStart     = iRealTextLength;
                        
                        this.SetInputPosEditFont();
                    }
                }
            }
            
            // The caret and text are read again, because the placeholder step may have changed
            // both.
            Selectstart = richTextBox1.SelectionStart;
            this.SetInputPosEditFont();
            strRichText = this.GetRichText();
            
            // After Up, a caret that landed inside an accepted tag moves back to the character
            // after the previous comma.
            if (this.b_IsUpArrowPress)
            {
                if (Selectstart > 0 && 
                    (strRichText[Selectstart - 1] != ',' && strRichText[Selectstart - 1] != '\r') &&  
                    this.IsLeftCharIntegerFont())
                {
                    for (;Selectstart > 0 && (strRichText[Selectstart - 1] != ',');Selectstart--);
                    richTextBox1.SelectionStart = Selectstart;
                    
                }
                this.SetInputPosEditFont();
                this.IfNeedAddaTag();
                this.b_IsUpArrowPress = false;
            }
            else if (this.b_IsDownArrowPress)
            {
                // After Down, such a caret moves forward past the tag's comma.
                if (Selectstart > 0 && 
                    (strRichText[Selectstart - 1] != ',' && strRichText[Selectstart - 1] != '\r') &&
                    this.IsLeftCharIntegerFont())
                {
                    for (;strRichText[Selectstart - 1] != ',';Selectstart++) ;
                    richTextBox1.SelectionStart = Selectstart;
                }
                this.SetInputPosEditFont();
                this.IfNeedAddaTag();

                this.b_IsDownArrowPress = false;
            }

            // From here on, only a native selection made by dragging, shift-arrows or a
            // shift-click is handled.
            if (richTextBox1.SelectionLength != 0)
            {
                if (b_IsMouseSelecting || this.b_IsUpDownArrow_Shift || this.b_IsMouseShift_Select)
                {
                    // The selection is clipped to the real text; a selection starting at or past
                    // the real end collapses to the real end.
                    if (richTextBox1.SelectionStart >= iRealTextLength)
                    {
                        richTextBox1.SelectionLength = 0;
                        richTextBox1.SelectionStart = iRealTextLength;
                        Selectstart = richTextBox1.SelectionStart;  
                        
                        this.SetInputPosEditFont();
                        b_IsInSelectChange = false;         
                        return;
                    }
                    else if (richTextBox1.SelectionStart + richTextBox1.SelectionLength > iRealTextLength)
                    {
                        richTextBox1.SelectionLength = iRealTextLength - richTextBox1.SelectionStart;
                        Selectlength = richTextBox1.SelectionLength;
                    }

                    // At the first step of a drag, a single tag selected by the mouse press is
                    // unpainted so the drag starts fresh, and the drag state moves to 2.
                    if (this.i_IsMouseSelecting_Begin == 1 && this.IsSelRangeIntegrFont())
                    {
                        richTextBox1.Select(this.SelRange.iLeft, this.SelRange.Length());
                        
                        this.SetSelectionDefaultColor();
                        this.SelRange.SetEmpty();
                        
                        richTextBox1.SelectionLength = Selectlength;
                        richTextBox1.SelectionStart = Selectstart;
                        this.i_IsMouseSelecting_Begin = 2;
                    }
                    else
                        this.i_IsMouseSelecting_Begin = 2;

                    // The native selection starts left of the anchor, so the user is selecting to
                    // the left.
                    if (Selectstart < i_MouseDownPos)
                    { 
                        // A selection that had extended right of the anchor, and now ends where
                        // SelRange ended, has crossed back over the anchor, so its right part is
                        // unpainted.
                        if (SelRange.iLeft == i_MouseDownPos && SelRange.iRight >= i_MouseDownPos &&
                            (Selectstart + Selectlength) == (SelRange.iRight + 1 ))
                        {
                            Selectlength -= SelRange.Length();
                            this.DisSelect();                          
                        }
                        // Pins the right edge just before the anchor.
                        SelRange.iRight = i_MouseDownPos - 1;             
                        if (Selectstart < SelRange.iLeft || SelRange.iLeft == -1)
                        {   
                            if (SelRange.iLeft == -1)                    
                                SelRange.iLeft = i_MouseDownPos;

                            // The left edge moves further left. It is snapped to a tag boundary
                            // with GetCursorValidLeft for shift-arrows and GetCursorValidRight
                            // otherwise, and the new span is painted. A left edge that snapped
                            // back onto the anchor leaves nothing selected.
                            int iTemp;
                            if (b_IsUpDownArrow_Shift)
                                iTemp = this.GetCursorValidLeft();
                            else
                                iTemp = this.GetCursorValidRight();
                            this.SetSelRangeColor(iTemp, SelRange.iLeft - iTemp);
                            
                            if (iTemp == i_MouseDownPos)
                                SelRange.iLeft = -1;
                            else
                                SelRange.iLeft = iTemp;
                            
                            richTextBox1.SelectionLength = 0;
                            richTextBox1.SelectionStart = iTemp;
                        }
                        else if(Selectstart == SelRange.iLeft)
                        {      
                            // The left edge moves right. Reaching the anchor clears the selection,
                            // stopping before it unpaints up to the snapped new edge, and passing
                            // it replaces the selection with one running rightwards from the
                            // anchor.
                            if (Selectstart + Selectlength == i_MouseDownPos)
                            {
                                this.DisSelect();
                                richTextBox1.SelectionLength = 0;
                                richTextBox1.SelectionStart = i_MouseDownPos;
                            } 
                            if ((Selectstart + Selectlength) < i_MouseDownPos)
                            {   
                                int iTemp;
                                if (this.b_IsUpDownArrow_Shift)
                                    iTemp = this.GetCursorValidRight(Selectstart + Selectlength);
                                else
                                    iTemp = this.GetCursorValidLeft(Selectstart + Selectlength);
                                if (iTemp > SelRange.iLeft)
                                {
                                    richTextBox1.Select(SelRange.iLeft, iTemp - SelRange.iLeft);
                                    this.SetSelectionDefaultColor();
                                } 
                                richTextBox1.SelectionLength = 0;
                                richTextBox1.SelectionStart = iTemp;
                                SelRange.iLeft = iTemp;
                            }
              
                            if ((Selectstart + Selectlength) > i_MouseDownPos)
                            {     
                                this.DisSelect();
                                this.SelRange.SetEmpty();
                                SelRange.iLeft = i_MouseDownPos;
                                
                                int iTemp = GetCursorValidLeft(Selectstart + Selectlength);
                                this.SetSelRangeColor(i_MouseDownPos, iTemp - i_MouseDownPos);

                                richTextBox1.SelectionLength = 0;
                                richTextBox1.SelectionStart = iTemp;
                                SelRange.iRight = iTemp - 1;
                            }    
                        }
                    }   
                    else if (Selectstart == i_MouseDownPos && Selectlength > 0)
                    {    
                        // The native selection starts at the anchor and runs right. With nothing
                        // painted, the span from the anchor to the snapped end is painted when
                        // that end lies beyond the anchor; a painted left-side selection is
                        // cleared instead.
                        if (SelRange.Empty())
                        {                            
                            int iTemp;
                            if (b_IsUpDownArrow_Shift)
                                iTemp = this.GetCursorValidRight(Selectstart + Selectlength); 
                            else
                                iTemp = this.GetCursorValidLeft(Selectstart + Selectlength);
                            if (iTemp > i_MouseDownPos)
                            {
                                SetSelRangeColor(i_MouseDownPos, iTemp - i_MouseDownPos);                                
                                
                                richTextBox1.SelectionLength = 0;
                                richTextBox1.SelectionStart = iTemp;
                                
                                SelRange.iLeft = i_MouseDownPos;
                                SelRange.iRight = iTemp - 1;
                            }
                            else
                            {
                                richTextBox1.SelectionLength = 0;
                                richTextBox1.SelectionStart = i_MouseDownPos;
                            }
                        }
                        else
                        {             
                            this.DisSelect();
                            richTextBox1.SelectionLength = 0;
                            richTextBox1.SelectionStart = i_MouseDownPos;
                        }
                    }
                    else if (Selectstart > i_MouseDownPos)
                    {
                        // The native selection starts right of the anchor, so the left edge is the
                        // anchor. Starting at SelRange's end extends the selection to the snapped
                        // new end; starting inside it shrinks the selection back to the snapped
                        // caret, unpainting the rest.
                        SelRange.iLeft = i_MouseDownPos;
                        if (Selectstart == (SelRange.iRight + 1))
                        {   
                            int iTemp;                           
                            if (this.b_IsUpDownArrow_Shift)
                                iTemp = this.GetCursorValidRight(Selectstart + Selectlength);
                            else
                                iTemp = this.GetCursorValidLeft(Selectstart + Selectlength);

                            if (iTemp > Selectstart)
                            {
                                SetSelRangeColor(i_MouseDownPos, iTemp - i_MouseDownPos);
                                richTextBox1.SelectionLength = 0;
                                richTextBox1.SelectionStart = iTemp; 

                                SelRange.iLeft = i_MouseDownPos;
                                SelRange.iRight = iTemp - 1;
                            }
                            else
                            {
                                richTextBox1.SelectionLength = 0;
                                richTextBox1.SelectionStart = Selectstart;
                            }
                        }
                        else if (Selectstart < (SelRange.iRight + 1))
                        { 
                            int iTemp;
                            if (b_IsUpDownArrow_Shift)
                                iTemp = this.GetCursorValidLeft();
                            else
                                iTemp = this.GetCursorValidRight(Selectstart);
                            if (iTemp < SelRange.iRight + 1)
                            {
                                richTextBox1.Select(iTemp, SelRange.iRight + 1 - iTemp);
                                this.SetSelectionDefaultColor();
                                richTextBox1.SelectionLength = 0;
                                richTextBox1.SelectionStart = iTemp;
                                SelRange.iRight = iTemp - 1;
                            }
                            else
                            {
                                richTextBox1.SelectionLength = 0;
                                richTextBox1.SelectionStart = SelRange.iRight + 1;
                            }
                        }
                    }        
                    // The caret is collapsed again, so the placeholder is checked once more, and
                    // the one-shot drag and shift-click flags are cleared.
                    IfNeedAddaTag();

                    this.b_IsMouseSelecting            = false;
                    this.b_IsMouseShift_Select         = false;
                }
            }
            b_IsInSelectChange   = false;
        }

        /// <summary>
        /// Runs after each text change outside the initial layout. It first updates b_IsTextEdited.
        /// Unless an undo is replaying, it adds a comma after typed text followed by a line break,
        /// an accepted tag or the real end, keeping the caret before it, so typing x at the real
        /// end of "ab," gives "ab,x,". It then rebuilds the suggestion list from the word before
        /// the caret.
        /// </summary>
        private void richTextBox1_TextChanged(object sender, System.EventArgs e)
        {
            if (b_IsInitialTags || b_IsInTextChange)
                 return;

            b_IsInTextChange = true;
            if (!b_DisableTestTextEdited)
                IsRealTextChanged();
            else
                b_DisableTestTextEdited = false;
            
            if (this.b_DisableTextChange)
            { 
                this.b_IsInTextChange = false;
                return;
            }
            int Pos     = richTextBox1.SelectionStart;
            int Length  = richTextBox1.SelectionLength;
            string str = richTextBox1.Text;
            int iTempIndex = this.GetBoxTextRealLength();
         
            if (Length == 0)
            {
                if (Pos > 0 && (str[Pos - 1] != ',' && str[Pos - 1] != '\r') && this.IsLeftCharEditFont())
                {
                    if (IsRightCharENTER() || this.IsRightCharIntegerFont() || Pos == iTempIndex)
                    {
                        // The comma goes right after the caret and the caret is set back, so
                        // typing continues inside the word.
                        richTextBox1.SelectedText = ",";
                        richTextBox1.SelectionStart = Pos;
                        iTempIndex ++;
                    }
                }
                this.SetInputPosEditFont();
            }
            
            str = richTextBox1.Text;
            // Suggestions are looked up only when they are not suppressed, the list does not have
            // focus, and the caret is collapsed inside the real text, before neither a carriage
            // return nor an accepted tag.
            if (!this.b_DisableShowCheckListBox && !this.b_IsCheckListFocus &&Pos < iTempIndex && Length == 0 && 
                str[Pos] != '\r' && !this.IsRightCharIntegerFont())
            {
                
                StrRange RangeTempleft = this.GetWordBeforeIBeam(); 
                this.SetInputPosEditFont();
                
                // An empty prefix closes the list.
                if (RangeTempleft.Empty() || RangeTempleft.strTag == null || RangeTempleft.strTag == "")
                { 
                    this.HideCheckedListBox(); 
                    b_IsInTextChange = false;
                    return; 
                }
      
                StringCollection matchings = GetSimilarStrFromCUIFile(RangeTempleft.strTag);

          
                // With no matches in the pool, the list closes.
                if (matchings.Count == 0)
                { 
                    this.HideCheckedListBox();
                    b_IsInTextChange = false;
                    return; 
                }
                   
                StrRange RangeTempright = GetStrAfterIBeam();
                // The segment at the caret is remembered, so the list handlers can restore the
                // word being typed.
                strR_OnEdit = RangeTempright;
              
                ArrayList list = new ArrayList();
         
                ArrayList exitList = this.FindAllIntegerTagsInBox();

                int Length1 = matchings.Count;
                int Length2 = exitList.Count;

                // Each match becomes a list item: the segment of the accepted tag with the same
                // text when one is in the box, or otherwise an empty range carrying the tag text.
                // ShowCheckedListBox checks the first kind.
                for (int i = 0; i < Length1; i++)
                {   
                    bool IsFound = false;
                    for (int j = 0; j < Length2; j++)
                    {                 
                        StrRange range = (StrRange)exitList[j];

                        if (matchings[i] == range.strTag)
                        {
                            list.Add(range);
                            IsFound = true;
                            break;
                        }
                    }
                    if (!IsFound)
                    {
                        StrRange range = new StrRange();
                        range.SetEmpty();
                        range.strTag = matchings[i]; 
                        list.Add(range);
                    }                                
                }
                Point pos = this.GetPosForCheckListBox();

                this.ShowCheckedListBox(list, pos);
            }    
            b_IsInTextChange = false;
        }

        /// <summary>
        /// Marks the text as edited when the real length differs from the last recorded length, and
        /// stores the new length; a change that keeps the length the same counts as no edit.
        /// </summary>
        private void IsRealTextChanged()
        { 
            int Length = this.GetBoxTextRealLength();
            if (Length != LastLength)
            {
                b_IsTextEdited = true;
                LastLength      = Length;
            }
            else
                b_IsTextEdited = false;
        }

        /// <summary>
        /// Screen point 20 pixels below the caret's position in the text box; the suggestion form
        /// opens there.
        /// </summary>
        private Point GetPosForCheckListBox()
        {
            Point pos = richTextBox1.GetPositionFromCharIndex(richTextBox1.SelectionStart);
            Point temppos = new Point();
            
            temppos.X = pos.X + richTextBox1.Location.X;
            temppos.Y = pos.Y + richTextBox1.Location.Y + 20;

            return this.PointToScreen(temppos);
        }
        /// <summary>
        /// True when TextChanged's rule would add a comma at the caret: a collapsed caret after
        /// typed text and before a carriage return, an accepted tag or the real end. UndoOperation
        /// uses it to decide on extra undos.
        /// </summary>
        private bool IsNeedCommas()
        {
            int Pos     = richTextBox1.SelectionStart;
            int Selectlength = richTextBox1.SelectionLength;
            int Length  = this.GetBoxTextRealLength();
            string str = this.GetRichText();

            if (Selectlength == 0 && Pos > 0 && (str[Pos - 1] != ',' && str[Pos - 1] != '\r') && this.IsLeftCharEditFont())
            {
                if (IsRightCharENTER() || this.IsRightCharIntegerFont() || Pos == Length)
                    return true;
            }
            return false;
        }
        /// <summary>
        /// True when any space-separated word of str1 starts with str2, compared ordinally. For
        /// "draw line", the prefix "li" matches but "ine" does not.
        /// </summary>
        private bool IsStrContain(string str1, string str2)
        {      
            char[] Chr = new char[] {' '};
            string[] str = str1.Split(Chr, StringSplitOptions.RemoveEmptyEntries);
            
            int Length = str.Length;
            for (int j = 0; j < Length;j++)                
                if (str[j].StartsWith(str2, StringComparison.Ordinal))  
                    return true;
            return false; 
        }
        /// <summary>
        /// Collects the pool tags with a lower-cased word starting with the lower-cased prefix,
        /// skips exact duplicates, and returns them sorted with ArrayList.Sort's default
        /// comparison. Typing "li" matches "Line" and "Draw Line" but not "Polyline".
        /// </summary>
        private StringCollection GetSimilarStrFromCUIFile(string str)
        {
            StringCollection Found = new StringCollection();   
            str = str.ToLower();

            int TotalTags = this.AllDefinedTags.Count;
            for (int i = 0; i < TotalTags;i++)
            {    
                string InDict = this.AllDefinedTags[i].ToLower();
                if (this.IsStrContain(InDict, str) && !Found.Contains(this.AllDefinedTags[i]))
                    Found.Add(this.AllDefinedTags[i]);
            }

            ArrayList temp = new ArrayList();           
            int Length = Found.Count;
            for (int i = 0;i < Length;i++)
                temp.Add(Found[i]);
            temp.Sort();
            Found.Clear();
            for (int i = 0;i < Length;i++)
                Found.Add((string)temp[i]);
            return Found;
        }

        private void TagsEditorForm_Shown(object sender, System.EventArgs e)
        {                        
            // Puts the caret in the text box when the dialog appears.
            richTextBox1.Focus();
        }
        private string GetRichText()
        {
            // Reads through RichTextBoxEx.Text, so index arithmetic uses the message-based text.
            return richTextBox1.Text;
        }
        private void TagsEditorForm_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
             // Clicking elsewhere on the dialog closes the list.
             if (this.b_IsShowCheckedListBox)                        
                HideCheckedListBox();

             return;
        }
        /// <summary>
        /// Moves the suggestion form with the dialog, using the stored offset.
        /// </summary>
        private void TagsEditorForm_Move(object sender, System.EventArgs e)
        {
            if (b_IsShowCheckedListBox)
            {
                Point p = new Point(Pt_Distance.X,Pt_Distance.Y);
                p.Offset(Location);
                FlyOut.Location = p;
            }
        }

        private void TagsEditorForm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // F1 with the dialog itself focused closes the list and opens help.
            if (e.KeyCode == Keys.F1)
            {
                if (b_IsShowCheckedListBox)                        
                    HideCheckedListBox();
                ShowHelper();
                e.Handled = true;
                return;
            }
            return;
        }
        private void ShowHelper()
        {
            // Opens the host's help topic for this dialog, only when a host application services
            // object exists.
            if (HostApplicationServices.Current != null)
            {

                Autodesk.AutoCAD.ApplicationServices.Application.InvokeHelp(null, "TagEditorDialog");
            }
            return;
        }
        /// <summary>
        /// Compares the result with the initial tags by order and case: [a, b] against [b, a]
        /// counts as changed, and so does a different count.
        /// </summary>
        private bool ResultChanged(StringCollection result)
        {    
            int originalItemCount   = this.DefinedTags.Count;
            int curItemCount        = result.Count;
            if (curItemCount == originalItemCount)
            {
                for (int i = 0; i < curItemCount; i++)
                {
                    if (!DefinedTags[i].Equals(result[i]))
                        return true;
                }
                return false;
            }
            else
                return true;
        }
             
        /// <summary>
        /// OK with unchanged tags closes the dialog as Cancel and leaves Result as it was.
        /// Otherwise Result becomes a new collection holding the tags, the dialog result is OK, and
        /// PropertyControl.MarkDirtyAndUpdate is called before closing.
        /// </summary>
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            StringCollection result = GetResult();
            if (!ResultChanged(result))
            {
                this.DialogResult = DialogResult.Cancel;
                this.Close();
                return;
            }
            _CurrentTags = new StringCollection();
            int Length = result.Count;
            for (int i = 0; i < Length; i++)
                _CurrentTags.Add(result[i]);
            

            this.DialogResult = DialogResult.OK;
            PropertyControl.MarkDirtyAndUpdate(); 
            this.Close();
        }
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            // Cancel leaves Result as the constructor's collection.
            this.DialogResult = DialogResult.Cancel;

            this.Close();
        }

        private void TagsEditorForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // The owned suggestion form is hidden when the dialog closes.
            if (b_IsShowCheckedListBox)                       
                HideCheckedListBox();
        }
    }
}
