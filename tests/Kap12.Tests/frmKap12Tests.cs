/*
 * Drives the chapter 12 form through its buttons and checks the message texts it shows. Meldungen
 * collects those texts by closing every other open form on each timer tick, Starten shows the form
 * and expects no message, and WordApp reads the private wdApp field by reflection. Listing12_11
 * reports a result only after Listing12_9 has run on the same form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using Word=Microsoft.Office.Interop.Word;

namespace Kap12
{
	public class frmKap12Tests
	{
		// Fuehrt die Aktion aus, schliesst jedes Meldungsfenster und sammelt seinen Text
		static List<string> Meldungen(Action aktion)
		{
			List<string> texte = new List<string>();
			// A WinForms Timer tick is dispatched by a running message loop, so a message shown
			// during the action is closed and read only while its own loop is running.
			using (Timer timer = new Timer { Interval = 50 })
			{
				timer.Tick += (s, e) =>
				{
					// ToList copies the forms first, because closing one changes
					// Application.OpenForms during the loop.
					foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => !(f is frmKap12)).ToList())
					{
						// Each such form needs a private instance string field msgbox_text; if it
						// is missing, GetField returns null and the call throws.
						texte.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
						f.Close();
					}
				};
				timer.Start();
				aktion();
			}
			return texte;
		}

		static frmKap12 Starten()
		{
			frmKap12 form = new frmKap12();
			Assert.Empty(Meldungen(form.Show));
			return form;
		}

		static List<string> Druecke(frmKap12 form, string knopf)
		{
			return Meldungen(((Button)form.Controls[knopf]).PerformClick);
		}

		static Word.Application WordApp(frmKap12 form)
		{
			return (Word.Application)typeof(frmKap12).GetField("wdApp", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}

		[Fact]
		public void Start_ZeigtFensterUndWord()
		{
			using (frmKap12 form = Starten())
			{
				Assert.Equal("Kapitel 12 Code Beispiele", form.Text);
				Assert.Equal(4, form.Controls.OfType<Button>().Count());
				Assert.True(WordApp(form).Visible);
			}
		}

		[Fact]
		public void Listing12_9_ZeigtEigenschaftenUndFertig()
		{
			using (frmKap12 form = Starten())
			{
				Assert.Equal(new[] { "Name\tDateinameLogoSW\nWert\tLogo_SW.wmf", "Name\tAnzahlKopien\nWert\t1", "Fertig!" },
					Druecke(form, "Listing12_9"));
			}
		}

		[Fact]
		public void Listing12_11_PrueftAktivesDokument()
		{
			using (frmKap12 form = Starten())
			{
				// ohne Dokument passiert nichts
				Assert.Empty(Druecke(form, "Listing12_11"));
				Druecke(form, "Listing12_9");
				Assert.Equal(new[] {
					"Die Dokumenteigenschaft AnzahlKopien ist im Dokument vorhanden: False",
					"Die Dokumenteigenschaft DateinameLogoSW ist im Dokument vorhanden: True" },
					Druecke(form, "Listing12_11"));
			}
		}

		[Fact]
		public void Listing12_13_ZeigtVariablenUndLoeschtEine()
		{
			using (frmKap12 form = Starten())
			{
				Assert.Equal(new[] { "Name\tDateinameLogoSW\nWert\tLogo_SW.wmf", "Name\tAnzahlKopien\nWert\t1", "Fertig!" },
					Druecke(form, "Listing12_13"));
				Word.Variables variablen = WordApp(form).ActiveDocument.Variables;
				object erste = 1;
				Assert.Equal(1, variablen.Count);
				// Index 1 is 1-based and names the one variable left after Listing12_13.
				Assert.Equal("DateinameLogoSW", variablen.Item(ref erste).Name);
			}
		}

		[Fact]
		public void Schliessen_BeendetFenster()
		{
			frmKap12 form = Starten();
			Druecke(form, "Schliessen");
			// die Beenden-Nachricht abholen, wie es Application.Run taete
			Application.DoEvents();
			Assert.True(form.IsDisposed);
		}
	}
}
