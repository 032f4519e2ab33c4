/*
 * A WinForms user control for writing a C# code fragment for a virtual channel. It colors keywords
 * in the editor while typing and has a compile button that passes the editor text to each
 * subscriber of evh_KompilierenAngeklickt on a thread-pool thread. It also has a read-only output
 * box where CompilationsErgebnis renders compiled source line by line. KanalTextHinzufügen appends
 * a channel reference expression to the editor. The live highlighter and the result renderer share
 * one keyword list and one word-splitting pattern.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using FehlerBerichtErstattung;
using KanalBeschreibung;
using Kanalbeschreibung = KanalBeschreibung.KanalBeschreibung;
using Fehler = FehlerBerichtErstattung.FehlerBerichtErstattung;

namespace GUIModulKonfiguration
{
    public class uc_VirtuelleKanalFunktionsEingabe : UserControl
    {
        private IContainer components = null;

        #region EventHandler/Events

        /// <summary>
        /// Carries a copy of the editor text taken when the button was clicked.
        /// </summary>
        public sealed class KompilierenAngeklicktEventArgs : EventArgs
        {
            private string priv_str_UserCodeFragment;
            public string UserCodeFragment { get { return priv_str_UserCodeFragment; } }
            public KompilierenAngeklicktEventArgs(string in_str_UserCodeFragment)
            {
                priv_str_UserCodeFragment = in_str_UserCodeFragment;
            }
        }
        public delegate void KompilierenAngeklicktEventHandler(object sender, KompilierenAngeklicktEventArgs e);

        /// <summary>
        /// Der Start des Kompilierens wurde angeklickt 
        /// </summary>
        public event KompilierenAngeklicktEventHandler evh_KompilierenAngeklickt;

        #endregion

        /// <summary>
        /// Matching is exact and case-sensitive against whole split pieces, so "Int32" is colored
        /// but "int32" is not.
        /// </summary>
        public string[] _str_Array_Schlüsselwörter = {
            "namespace","using","public","private","virtual","friend","static","class","enum","struct","void","new","null","this","double","float",
            "int","string","Int16","Int32","Int64","bool","boolean","true","false","delegate","event","foreach","if","else","try","catch","exception","in",
            "for","case","break","System","Math","Windows","Forms"
        };

        #region Konstruktor/Dekonstruktor

        public uc_VirtuelleKanalFunktionsEingabe()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region local controls // from designer

        private TableLayoutPanel tlp_VirtuelleKanalFunktionsEingabe;
        private RichTextBox rtb_FunktionsEingabe;
        private RichTextBox rtb_CompilerAusgabe;
        private Button btn_CompileCode;

        #endregion

        #region WindowsDesigner generated code

        /// <summary>
        /// Three rows (25%, 75%, 28 px): monospaced editor with tab input and no word wrap,
        /// read-only output box, and compile button docked right.
        /// </summary>
        private void InitializeComponent()
        {
            
            tlp_VirtuelleKanalFunktionsEingabe = new TableLayoutPanel();
            rtb_FunktionsEingabe       = new RichTextBox();
            rtb_CompilerAusgabe        = new RichTextBox();
            btn_CompileCode            = new Button();
            tlp_VirtuelleKanalFunktionsEingabe.SuspendLayout();
            SuspendLayout();
            // 
            // tlp_VirtuelleKanalFunktionsEingabe
            // 
            tlp_VirtuelleKanalFunktionsEingabe.ColumnCount = 1;
            tlp_VirtuelleKanalFunktionsEingabe.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlp_VirtuelleKanalFunktionsEingabe.Controls.Add(rtb_FunktionsEingabe, 0, 0);
            tlp_VirtuelleKanalFunktionsEingabe.Controls.Add(rtb_CompilerAusgabe, 0, 1);
            tlp_VirtuelleKanalFunktionsEingabe.Controls.Add(btn_CompileCode, 0, 2);
            tlp_VirtuelleKanalFunktionsEingabe.Dock = DockStyle.Fill;
            tlp_VirtuelleKanalFunktionsEingabe.Location = new Point(0, 0);
            tlp_VirtuelleKanalFunktionsEingabe.Name = "tlp_VirtuelleKanalFunktionsEingabe";
            tlp_VirtuelleKanalFunktionsEingabe.RowCount = 3;
            tlp_VirtuelleKanalFunktionsEingabe.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
            tlp_VirtuelleKanalFunktionsEingabe.RowStyles.Add(new RowStyle(SizeType.Percent, 75F));
            tlp_VirtuelleKanalFunktionsEingabe.RowStyles.Add(new RowStyle(SizeType.Absolute, 28F));
            tlp_VirtuelleKanalFunktionsEingabe.Size = new Size(332, 556);
            tlp_VirtuelleKanalFunktionsEingabe.TabIndex = 0;
            // 
            // rtb_FunktionsEingabe
            // 
            rtb_FunktionsEingabe.AcceptsTab = true;
            rtb_FunktionsEingabe.Dock = DockStyle.Fill;
            rtb_FunktionsEingabe.Font = new Font("Courier New", 10F, FontStyle.Regular);
            rtb_FunktionsEingabe.Location = new Point(3, 3);
            rtb_FunktionsEingabe.Name = "rtb_FunktionsEingabe";
            rtb_FunktionsEingabe.Size = new Size(326, 126);
            rtb_FunktionsEingabe.TabIndex = 0;
            rtb_FunktionsEingabe.Text = "";
            rtb_FunktionsEingabe.WordWrap = false;
            rtb_FunktionsEingabe.TextChanged += new EventHandler(RichTextBoxTextChaned);
            // 
            // rtb_CompilerAusgabe
            // 
            rtb_CompilerAusgabe.AcceptsTab = true;
            rtb_CompilerAusgabe.Dock = DockStyle.Fill;
            rtb_CompilerAusgabe.Location = new Point(3, 135);
            rtb_CompilerAusgabe.Name = "rtb_CompilerAusgabe";
            rtb_CompilerAusgabe.ReadOnly = true;
            rtb_CompilerAusgabe.Size = new Size(326, 390);
            rtb_CompilerAusgabe.TabIndex = 1;
            rtb_CompilerAusgabe.Text = "";
            // 
            // btn_CompileCode
            // 
            btn_CompileCode.Dock = DockStyle.Right;
            btn_CompileCode.Location = new Point(194, 531);
            btn_CompileCode.Name = "btn_CompileCode";
            btn_CompileCode.Size = new Size(135, 22);
            btn_CompileCode.TabIndex = 2;
            btn_CompileCode.Text = "Compile";
            btn_CompileCode.UseVisualStyleBackColor = true;
            btn_CompileCode.Click += new EventHandler(btn_CompileCode_Click);
            
            // 
            // uc_VirtuelleKanalFunktionsEingabe
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(tlp_VirtuelleKanalFunktionsEingabe);
            Name = "uc_VirtuelleKanalFunktionsEingabe";
            Size = new Size(332, 556);
            
            this.tlp_VirtuelleKanalFunktionsEingabe.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// The handler list is copied first so a subscriber removed in between cannot cause a null
        /// call.
        /// </summary>
        private void btn_CompileCode_Click(object sender, EventArgs e)
        {
            KompilierenAngeklicktEventHandler evh = evh_KompilierenAngeklickt;
            if (evh != null)
            {
                KompilierenAngeklicktEventArgs args = new KompilierenAngeklicktEventArgs(rtb_FunktionsEingabe.Text);
                // Each subscriber runs through its own delegate BeginInvoke, so the click returns
                // at once and handlers run off the UI thread; the handler is passed as async state
                // so the callback can end the same delegate.
                foreach (KompilierenAngeklicktEventHandler handler in evh.GetInvocationList())
                    handler.BeginInvoke(this, args, KompilierenAngeklicktBeendet, handler);
            }
        }

        /// <summary>
        /// EndInvoke rethrows any exception from the handler; it is reported here instead of being
        /// lost on the pool thread.
        /// </summary>
        private void KompilierenAngeklicktBeendet(IAsyncResult ar)
        {
            try
            {
                ((KompilierenAngeklicktEventHandler)ar.AsyncState).EndInvoke(ar);
            }
            catch (Exception ex)
            {
                Fehler.Erzeugen(null, GetType(), MethodBase.GetCurrentMethod(), ex);
            }
        }

        #endregion

        /// <summary>
        /// The getter reads the control directly, without marshalling to the UI thread.
        /// </summary>
        public string UserCodeFragment
        {
            get
            {
                return rtb_FunktionsEingabe.Text;
            }
            set
            {
                MethodInvoker mi = delegate
                {
                    rtb_FunktionsEingabe.Text = value;
                };
                if (this.InvokeRequired)
                    this.BeginInvoke(mi); 
                else 
                    mi();
            }
        }

        /// <summary>
        /// Appends at the end of the editor, not at the caret, and returns the text at once even if
        /// the append is still queued.
        /// </summary>
        public string KanalTextHinzufügen(Kanalbeschreibung.Kanal in_Kanal)
        {
            try
            {
                // Serial number 1234 and channel 5 give
                // "KanalSuchen(1234,5).AnzeigeMesswert.Value".
                string text = string.Format("KanalSuchen({0},{1}).AnzeigeMesswert.Value", in_Kanal.SerienNummer, in_Kanal.KanalNummer);

                MethodInvoker mi = delegate
                {
                    rtb_FunktionsEingabe.AppendText(text);
                };
                if (this.InvokeRequired)
                    this.BeginInvoke(mi);
                else
                    mi();

                return text;
            }
            catch (Exception ex)
            {
                Fehler.Erzeugen(null, GetType(), MethodBase.GetCurrentMethod(), ex);
            }
            // Reached only after an exception was reported.
            return null;
        }

        /// <summary>
        /// Inserts at the output box's current selection; earlier output is not cleared.
        /// </summary>
        public void CompilationsErgebnis(string in_str_KompilationsString, CompilerErrorCollection in_KompilationsFehler)
        {
            try
            {
                // Splits at "\r\n" and at the bare '\n' the code has under Mono; lines counted
                // from 1 are compared with CompilerError.Line.
                Regex r1 = new Regex(@"\r?\n");
                string[] lines = r1.Split(in_str_KompilationsString);
                // A one-based line counter, matching CompilerError.Line.
                int i = 0;
                foreach (string str_Line in lines)
                {
                    i++;
                    bool bFehlerInZeile = false;
                    string str_ZeilenFehler = "";
                    if (in_KompilationsFehler != null)
                    {
                        // Several errors on one line are joined, each ending in CRLF, e.g. "CS1002
                        // in 3,10: ; expected".
                        foreach (CompilerError err in in_KompilationsFehler)
                        {
                            if (err.Line == i)
                            {
                                str_ZeilenFehler += string.Format("{0} in {1},{2}: {3}\r\n", err.ErrorNumber, err.Line, err.Column, err.ErrorText);
                                bFehlerInZeile = true;
                            }
                        }
                    }
                    if (bFehlerInZeile == false)
                    {
                        // The capturing group keeps the separators in the result, so the pieces
                        // rebuild the line exactly; "if(x)" splits into "if", "(", "x", ")", "".
                        Regex r2 = new Regex("([ \\t{}(),.:;!?^])");
                        string[] woerter = r2.Split(str_Line);

                        foreach (string wort in woerter)
                        {
                            // Each piece is reset to regular black before the keyword check, so a
                            // keyword's style does not carry over.
                            rtb_CompilerAusgabe.SelectionFont = new Font("Courier New", 10, FontStyle.Regular);
                            rtb_CompilerAusgabe.SelectionColor = Color.Black;
                            foreach (string keyword in _str_Array_Schlüsselwörter)
                            {
                                if (keyword == wort)
                                {
                                    rtb_CompilerAusgabe.SelectionColor = Color.Blue;
                                    rtb_CompilerAusgabe.SelectionFont = new Font("Courier New", 10, FontStyle.Bold);
                                    break;
                                }
                            }
                            rtb_CompilerAusgabe.SelectedText = wort;
                        }
                    }
                    else
                    {
                        // Lines with errors get their messages in large bold italic red, followed
                        // by the source line in small struck-through red.
                        rtb_CompilerAusgabe.SelectionFont = new Font("Courier New", 12, FontStyle.Bold | FontStyle.Italic);
                        rtb_CompilerAusgabe.SelectionColor = Color.Red;
                        rtb_CompilerAusgabe.SelectedText = str_ZeilenFehler;
                        rtb_CompilerAusgabe.SelectionFont = new Font("Courier New", 8, FontStyle.Italic | FontStyle.Strikeout);
                        rtb_CompilerAusgabe.SelectionColor = Color.Red;
                        rtb_CompilerAusgabe.SelectedText = str_Line;
                    }
                    // Every line ends with CRLF, including the last.
                    rtb_CompilerAusgabe.SelectedText = "\r\n";
                }
            }
            catch (Exception ex)
            {
                Fehler.Erzeugen(null, GetType(), MethodBase.GetCurrentMethod(), ex);
            }
        }
        /// <summary>
        /// Re-colors only the line that holds the caret after each edit.
        /// </summary>
        private void RichTextBoxTextChaned(object sender, EventArgs e)
        {
            RichTextBox rtb = sender as RichTextBox;
            try
            {
                // Detached so that the selection and formatting changes below cannot re-enter this
                // handler; the finally block re-attaches it.
                rtb.TextChanged -= new EventHandler(RichTextBoxTextChaned);

                int line_start = 0;
                int line_end = 0;
                // Scans back from the character before the caret to the previous '\n'. In "ab\ncd"
                // with the caret at 5, it stops at index 2 and gives line_start 3.
                line_start = rtb.SelectionStart - 1;
                while(line_start > 0)
                {
                    if(rtb.Text[line_start] == '\n')
                    {
                        line_start++;
                        break;
                    }
                    line_start--;
                }
                // With the caret at 0 the start is -1 and is clamped here.
                if (line_start < 0)
                    line_start = 0;

                // Scans forward to the next '\n' or the end, so the line excludes its newline; in
                // the example above line_end is 5 and the line is "cd".
                line_end = rtb.SelectionStart;
                while (line_end < rtb.Text.Length)
                {
                    if (rtb.Text[line_end] == '\n')
                    {
                        break;
                    }
                    line_end++;
                }
                string str_line = rtb.Text.Substring(line_start, line_end - line_start);
                
                // Saves the caret and selection, since coloring moves the selection piece by
                // piece.
                int sel_start = 0;
                int sel_length = 0;
                sel_start = rtb.SelectionStart;
                sel_length = rtb.SelectionLength;
                
                Regex r1 = new Regex("([ \\t{}(),.:;!?^])");
                string[] woerter = r1.Split(str_line);

                // Holds each piece's absolute offset, which stays aligned because the pieces
                // concatenate back to the line.
                int start = line_start;
                foreach (string wort in woerter)
                {
                    rtb.SelectionStart = start;
                    rtb.SelectionLength = wort.Length;
                    
                    rtb.SelectionFont = new Font("Courier New", 10, FontStyle.Regular);
                    rtb.SelectionColor = Color.Black;
                    foreach (string keyword in _str_Array_Schlüsselwörter)
                    {
                        if (keyword == wort)
                        {
                            rtb.SelectionColor = Color.Blue;
                            rtb.SelectionFont = new Font("Courier New", 10, FontStyle.Bold);
                            break;
                        }
                    }
                    start += wort.Length;
                }

                // Puts the user's caret and selection back where they were before coloring.
                rtb.SelectionStart = sel_start;
                rtb.SelectionLength = sel_length;

            }
            catch (Exception ex)
            {
                Fehler.Erzeugen(null, GetType(), MethodBase.GetCurrentMethod(), ex);
            }
            finally
            {
                // Runs in finally so the handler is re-attached even when coloring throws.
                rtb.TextChanged += new EventHandler(RichTextBoxTextChaned);
            }
        }
    }
}
