namespace Kurve
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Lokalisierung.Properties;

    public partial class uc_LinienEinstellungen
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(uc_LinienEinstellungen));
            this.gb_MessKurve = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.cb_LinienStil = new System.Windows.Forms.ComboBox();
            this.ls_SymbolFarbe = new System.Windows.Forms.Label();
            this.ls_LinienStil = new System.Windows.Forms.Label();
            this.ls_LinienFarbe = new System.Windows.Forms.Label();
            this.ls_SymbolStil = new System.Windows.Forms.Label();
            this.p_SymbolFarbe = new System.Windows.Forms.Panel();
            this.p_LinienFarbe = new System.Windows.Forms.Panel();
            this.cb_SymbolStil = new System.Windows.Forms.ComboBox();
            this.cd_LinienFarbe = new System.Windows.Forms.ColorDialog();
            this.cd_SymbolFarbe = new System.Windows.Forms.ColorDialog();
            this.gb_MessKurve.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gb_MessKurve
            // 
            resources.ApplyResources(this.gb_MessKurve, "gb_MessKurve");
            this.gb_MessKurve.Controls.Add(this.tableLayoutPanel1);
            this.gb_MessKurve.Name = "gb_MessKurve";
            this.gb_MessKurve.TabStop = false;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.cb_LinienStil, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.ls_SymbolFarbe, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.ls_LinienStil, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.ls_LinienFarbe, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.ls_SymbolStil, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.p_SymbolFarbe, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.p_LinienFarbe, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.cb_SymbolStil, 2, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // cb_LinienStil
            // 
            resources.ApplyResources(this.cb_LinienStil, "cb_LinienStil");
            this.cb_LinienStil.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cb_LinienStil.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cb_LinienStil.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_LinienStil.FormattingEnabled = true;
            this.cb_LinienStil.Name = "cb_LinienStil";
            // 
            // ls_SymbolFarbe
            // 
            resources.ApplyResources(this.ls_SymbolFarbe, "ls_SymbolFarbe");
            this.ls_SymbolFarbe.Name = "ls_SymbolFarbe";
            // 
            // ls_LinienStil
            // 
            resources.ApplyResources(this.ls_LinienStil, "ls_LinienStil");
            this.ls_LinienStil.Name = "ls_LinienStil";
            // 
            // ls_LinienFarbe
            // 
            resources.ApplyResources(this.ls_LinienFarbe, "ls_LinienFarbe");
            this.ls_LinienFarbe.Name = "ls_LinienFarbe";
            // 
            // ls_SymbolStil
            // 
            resources.ApplyResources(this.ls_SymbolStil, "ls_SymbolStil");
            this.ls_SymbolStil.Name = "ls_SymbolStil";
            // 
            // p_SymbolFarbe
            // 
            resources.ApplyResources(this.p_SymbolFarbe, "p_SymbolFarbe");
            this.p_SymbolFarbe.Name = "p_SymbolFarbe";
            this.p_SymbolFarbe.Click += new System.EventHandler(this.p_Farbe_Click);
            // 
            // p_LinienFarbe
            // 
            resources.ApplyResources(this.p_LinienFarbe, "p_LinienFarbe");
            this.p_LinienFarbe.Name = "p_LinienFarbe";
            this.p_LinienFarbe.Click += new System.EventHandler(this.p_Farbe_Click);
            // 
            // cb_SymbolStil
            // 
            resources.ApplyResources(this.cb_SymbolStil, "cb_SymbolStil");
            this.cb_SymbolStil.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cb_SymbolStil.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cb_SymbolStil.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_SymbolStil.FormattingEnabled = true;
            this.cb_SymbolStil.Name = "cb_SymbolStil";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gb_MessKurve);
            this.Name = "uc_LinienEinstellungen";
            this.gb_MessKurve.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private GroupBox gb_MessKurve;
        private TableLayoutPanel tableLayoutPanel1;
        private Label ls_SymbolFarbe;
        private Label ls_LinienStil;
        private Label ls_LinienFarbe;
        private Label ls_SymbolStil;
        private Panel p_SymbolFarbe;
        private Panel p_LinienFarbe;
        private ColorDialog cd_LinienFarbe;
        private ColorDialog cd_SymbolFarbe;
        private ComboBox cb_LinienStil;
        private ComboBox cb_SymbolStil;
        private Color priv_clr_LinienFarbe;
        private Color priv_clr_SymbolFarbe;
        private String priv_str_LinienBezeichnung;
        private Int16 priv_i16_LinienStilIndex;
        private Int16 priv_i16_SymbolStilIndex;

        public String LinienBezeichnung
        {
            set
            {
                if (gb_MessKurve.Text != value)
                {
                    gb_MessKurve.Text = value;
                }
            }
        }


        public e_LinienStil LinienStil
        {
            set
            {
                if (value == e_LinienStil.Strichliert)
                {
                    priv_i16_LinienStilIndex = 1;
                }
                else if (value == e_LinienStil.Punktiert)
                {
                    priv_i16_LinienStilIndex = 2;
                }
                else if (value == e_LinienStil.StrichPunkt)
                {
                    priv_i16_LinienStilIndex = 3;
                }
                else
                {
                    priv_i16_LinienStilIndex = 0;
                }

                if (cb_LinienStil != null && cb_LinienStil.Items.Count > priv_i16_LinienStilIndex)
                {
                    cb_LinienStil.SelectedIndex = priv_i16_LinienStilIndex;
                }
            }
            get
            {
                priv_i16_LinienStilIndex = Convert.ToInt16(cb_LinienStil.SelectedIndex);

                e_LinienStil retVal = e_LinienStil.Durchgezogen;
                switch (priv_i16_LinienStilIndex)
                {
                    case 1:
                        retVal = e_LinienStil.Strichliert;
                        break;
                    case 2:
                        retVal = e_LinienStil.Punktiert;
                        break;
                    case 3:
                        retVal = e_LinienStil.StrichPunkt;
                        break;
                    default:
                        retVal = e_LinienStil.Durchgezogen;
                        break;
                }
                return retVal;
            }
        }

        public e_SymbolStil SymbolStil
        {
            get
            {
                priv_i16_SymbolStilIndex = Convert.ToInt16(cb_SymbolStil.SelectedIndex);

                e_SymbolStil retVal = e_SymbolStil.Kreuz;
                switch (priv_i16_SymbolStilIndex)
                {
                    case 1:
                        retVal = e_SymbolStil.Punkt;
                        break;
                    case 2:
                        retVal = e_SymbolStil.Kreis;
                        break;
                    case 3:
                        retVal = e_SymbolStil.Keines;
                        break;
                    default:
                        retVal = e_SymbolStil.Kreuz;
                        break;
                }
                return retVal;
            }
            set
            {
                if (value == e_SymbolStil.Punkt)
                {
                    priv_i16_SymbolStilIndex = 1;
                }
                else if (value == e_SymbolStil.Kreis)
                {
                    priv_i16_SymbolStilIndex = 2;
                }
                else if (value == e_SymbolStil.Keines)
                {
                    priv_i16_SymbolStilIndex = 3;
                }
                else
                {
                    priv_i16_SymbolStilIndex = 0;
                }

                if (cb_SymbolStil != null && cb_SymbolStil.Items != null && cb_SymbolStil.Items.Count > priv_i16_SymbolStilIndex)
                {
                    cb_SymbolStil.SelectedIndex = priv_i16_SymbolStilIndex;
                }
            }
        }
    }
}
