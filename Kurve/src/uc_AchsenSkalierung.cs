using System;
using System.Globalization;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

using FehlerBerichtErstattung;
using Lokalisierung;

namespace Kurve
{
	public partial class uc_AchsenSkalierung: UserControl
	{

		#region Konstruktor
		/// <summary>
		/// Fields get their defaults before InitializeComponent, but the text boxes can only be
		/// filled afterwards because they don't exist until then. The checkbox starts unchecked, so
		/// the limit boxes start disabled, matching cb_GrenzBereich_CheckedChanged.
		/// </summary>
		public uc_AchsenSkalierung()
		{
			priv_dbl_Minimum = 0;
			priv_dbl_GrenzBereichMinimum = 0;
			priv_dbl_Maximum = 100;
			priv_dbl_GrenzBereichMaximum = 100;
			priv_str_AchsenBezeichnung = "";

			InitializeComponent();

			this.tb_Maximum.Text = priv_dbl_Maximum.ToString();
			this.tb_Minimum.Text = priv_dbl_Minimum.ToString();
			this.tb_GrenzBereichMin.Text = priv_dbl_GrenzBereichMinimum.ToString();
			this.tb_GrenzBereichMax.Text = priv_dbl_GrenzBereichMaximum.ToString();

			if(cb_GrenzBereich.Checked == false)
			{
				tb_GrenzBereichMax.Enabled = false;
				tb_GrenzBereichMin.Enabled = false;
			}

			gb_YAchse.Text = priv_str_AchsenBezeichnung;
		}
		#endregion Konstruktor



		#region Sprache
		public CultureInfo Sprache
		{
			get
			{
				return Thread.CurrentThread.CurrentUICulture;
			}
			set
			{
				try
				{
					Thread.CurrentThread.CurrentUICulture = value;                //sorgt für die Einstellung der Sprache der unter ".NET" operierenden Programme
					Thread.CurrentThread.CurrentCulture = value;
					UpdateUI();
				}
				catch(Exception err)
				{
					FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), err);
				}
			}
		}
		#endregion Sprache

		#region UpdateUI
		private void UpdateUI()
		{
			try
			{
				MethodInvoker updateUI = delegate()
				{
					this.ls_von.Text = Lokalisierung.Properties.Resources.Labels_Von;
					this.l_Einheit.Text = Lokalisierung.Lokalisierung.Einheiten.GetString(priv_i32_EinheitenCode); 
					this.cb_GrenzBereich.Text = Lokalisierung.Properties.Resources.Labels_AlarmBereichSichtbar;

				}; ;

				// BeginInvoke queues the update and returns at once, so the labels change later,
				// on the UI thread.
				if(this.InvokeRequired)                // Wenn wir uns nicht im UI-Thread befinden, wird das Control invoked und die Eigenschaft von dort aus geändert
				{
					this.BeginInvoke(updateUI);
				}
				else
				{
					updateUI();
				}


			}
			catch(Exception err)
			{
				FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), err);
			}

		}
		#endregion UpdateUI



		#region AnzeigeBereichMinimum
		public double AnzeigeBereichMinimum 
		{
			get
			{
				// An empty box leaves the cached value untouched. Text that fails to parse is
				// reported, and the last good value is returned, so a get never throws.
				try
				{
					// Text aus dem TextBox-Element auswerten, da der User möglicherweise geändert hat
					if(tb_Minimum != null && tb_Minimum.Text != null && tb_Minimum.Text.Length >0)
						priv_dbl_Minimum = Convert.ToDouble(tb_Minimum.Text);

				}
				catch(Exception err)
				{
					FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), err);
				}
				
				return priv_dbl_Minimum;
			}
			set
			{
				priv_dbl_Minimum = value;
				// The value is formatted with the current culture, so a later get parses it back
				// under the same culture.
				tb_Minimum.Text = priv_dbl_Minimum.ToString();
			}
		}
		#endregion Minimum


		#region AnzeigeBereichMaximum
		public double AnzeigeBereichMaximum {
			get
			{
				try
				{
					// Text aus dem TextBox-Element auswerten, da der User möglicherweise geändert hat
					if(tb_Maximum != null && tb_Maximum.Text != null && tb_Maximum.Text.Length >0)
						priv_dbl_Maximum = Convert.ToDouble(tb_Maximum.Text);
				}
				catch(Exception err)
				{
					FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), err);
				}
				return priv_dbl_Maximum;
			}
			set
			{
				priv_dbl_Maximum = value;
				tb_Maximum.Text = priv_dbl_Maximum.ToString();
			}
		}
		#endregion AnzeigeBereichMaximum


		#region GrenzBereichMinimum
		/// <summary>
		/// Uses the same read, parse and cache scheme as AnzeigeBereichMinimum, here for the lower
		/// limit box.
		/// </summary>
		public double GrenzBereichMinimum {
			get
			{
				try
				{
					// Text aus dem TextBox-Element auswerten, da der User möglicherweise geändert hat
					if(tb_GrenzBereichMin != null && tb_GrenzBereichMin.Text != null && tb_GrenzBereichMin.Text.Length >0)
						priv_dbl_GrenzBereichMinimum = Convert.ToDouble(tb_GrenzBereichMin.Text);
				}
				catch(Exception err)
				{
					FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), err);
				}
				return priv_dbl_GrenzBereichMinimum;
			}
			set
			{
				priv_dbl_GrenzBereichMinimum = value;
				tb_GrenzBereichMin.Text = priv_dbl_GrenzBereichMinimum.ToString();
			}
		}
		#endregion GrenzBereichMinimum

		#region GrenzBereichMaximum
		public double GrenzBereichMaximum {
			get
			{
				try
				{
					// Text aus dem TextBox-Element auswerten, da der User möglicherweise geändert hat
					if(tb_GrenzBereichMax != null && tb_GrenzBereichMax.Text != null && tb_GrenzBereichMax.Text.Length >0)
						priv_dbl_GrenzBereichMaximum = Convert.ToDouble(tb_GrenzBereichMax.Text);
				}
				catch(Exception err)
				{
					FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), err);
				}
				return priv_dbl_GrenzBereichMaximum;
			}
			set
			{
				priv_dbl_GrenzBereichMaximum = value;
				tb_GrenzBereichMax.Text = priv_dbl_GrenzBereichMaximum.ToString();
			}
		}
		#endregion GrenzBereichMaximum

		#region AchsenBezeichnung
		public String AchsenBezeichnung 
		{ 
			get
			{
				return priv_str_AchsenBezeichnung;
			}
			set
			{
				// Assigning the same text again does nothing, so the group box is not redrawn
				// needlessly.
				if(priv_str_AchsenBezeichnung != value)
				{
					priv_str_AchsenBezeichnung = value;
					gb_YAchse.Text = value;
				}
			}
		}
		#endregion AchsenBezeichnung



		#region GrenzbereichAktiv
		public bool GrenzbereichAktiv
		{
			get
			{
				// Comes straight from the checkbox, so it reflects the user's latest click without
				// any cached copy.
				return cb_GrenzBereich.Checked;
			}
		}
		#endregion GrenzbereichAktiv


		#region EinheitenCode
		public int EinheitenCode 
		{
			get
			{
				return priv_i32_EinheitenCode;
			}
			set
			{
				// The field starts at 0, so setting 0 first leaves l_Einheit on the designer text
				// "[?]" until UpdateUI runs.
				if(priv_i32_EinheitenCode != value)
				{
					priv_i32_EinheitenCode = value;
					l_Einheit.Text = Lokalisierung.Lokalisierung.Einheiten.GetString(priv_i32_EinheitenCode);
				}
			}
		}
		#endregion EinheitenCode


		/// <summary>
		/// Only tries the parse and discards the result, so no value is stored here. Parsing
		/// happens again in the property getters.
		/// </summary>
		private void tb_Validated(object sender, EventArgs e)
		{
			if(sender.GetType() == typeof(TextBox))
			{
				TextBox t = sender as TextBox;
				if(t != null)
				{
					if(t.Text != null && t.Text.Length > 0)
					{
						try
						{
							// A FormatException is ignored on purpose. Any other exception from
							// the conversion is reported.
							Convert.ToDouble(t.Text);
						}
						catch(FormatException)		// Liegt nur eine Formatierungs-falsche Zahl vor, ist dies kein Grund zur Beanstandung, da aus der Textbox dann kein Text an die Kurve weitergeleitet wird
						{}
						catch(Exception err)
						{
							FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), err);
						}
					}
				}
			}
		}

		private void cb_GrenzBereich_CheckedChanged(object sender, EventArgs e)
		{
			// This runs on every toggle and mirrors the constructor's initial state. The boxes
			// keep their text while disabled.
			if(cb_GrenzBereich.Checked == false)
			{
				tb_GrenzBereichMax.Enabled = false;
				tb_GrenzBereichMin.Enabled = false;
			}else
			{
				tb_GrenzBereichMax.Enabled = true;
				tb_GrenzBereichMin.Enabled = true;
			}
		}

		#region Member


		private double priv_dbl_Minimum;
		private double priv_dbl_Maximum;
		private double priv_dbl_GrenzBereichMinimum;
		private double priv_dbl_GrenzBereichMaximum;
		private String priv_str_AchsenBezeichnung;
		/// <summary>
		/// Used as the lookup key for Lokalisierung.Einheiten in both the EinheitenCode setter and
		/// UpdateUI.
		/// </summary>
		private int priv_i32_EinheitenCode = 0;

		#endregion Member

	}
}
