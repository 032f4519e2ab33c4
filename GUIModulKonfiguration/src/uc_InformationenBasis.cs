using System;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;

namespace GUIModulKonfiguration
{
    /// <summary>
    /// Gemeinsame Basis der Informations-Controls der Kontextmenüs (Computer, Kanal): schreibt die
    /// Texte auf dem UI-Thread und frischt sie auf, sobald das Control sichtbar wird.
    /// </summary>
    public class uc_InformationenBasis : UserControl
    {
        #region Properties

        /// <summary>
        /// Die Sprache kommt aus Lokalisierung.Sprache; das Setzen frischt nur die Texte auf.
        /// </summary>
        public CultureInfo Sprache
        {
            get { return Lokalisierung.Lokalisierung.Sprache; }
            set { UpdateUI(); }
        }

        #endregion

        #region protected Funktionen

        /// <summary>
        /// Schreibt Beschriftungen und Angaben in die Labels; läuft auf dem UI-Thread.
        /// </summary>
        protected virtual void TexteSetzen()
        {
        }

        /// <summary>
        /// Setzt die Texte, von einem anderen Thread aus über BeginInvoke.
        /// </summary>
        protected void UpdateUI()
        {
            try
            {
                if (InvokeRequired)
                    BeginInvoke(new MethodInvoker(TexteSetzen));
                else
                    TexteSetzen();
            }
            catch (Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, GetType(), MethodBase.GetCurrentMethod(), ex, false);
            }
        }

        /// <summary>
        /// Frischt die Texte auf, sobald das Control sichtbar wird.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible)
            {
                UpdateUI();
            }
        }

        #endregion
    }
}
