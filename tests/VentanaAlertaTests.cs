/*
 * Tests of the popup notice, the news window frmMostrarNoticia and its link. Private Form1 fields
 * are reached by reflection, and modal windows are opened through Dialogo. Control texts are
 * copied while a window is open, because closing it disposes them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using static ServicioVB6.Tests.Ayuda;

namespace ServicioVB6.Tests
{
	public class VentanaAlertaTests
	{
		[Fact]
		public void ClicEnElAvisoAbreLaAlertaConElTimerParado()
		{
			Form1 principal = new Form1();
			TaskbarNotifier aviso = (TaskbarNotifier)Campo(principal, "taskbarNotifier");
			Timer timer1 = (Timer)Campo(principal, "timer1");
			// Sets the news item directly, so the click has something to open without calling the
			// service.
			typeof(Form1).GetField("noticia", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(principal, Noticia(7, "http://localhost/7"));
			// Short fades and a 5000 ms hold keep the notice visible for the rest of the test.
			aviso.Show("", "Titular 7\nPulse", 10, 5000, 10);
			Assert.True(aviso.Visible);
			Assert.Equal(Screen.PrimaryScreen.WorkingArea.Right, aviso.Bounds.Right);
			Assert.Equal(Screen.PrimaryScreen.WorkingArea.Bottom, aviso.Bounds.Bottom);

			bool timerAbierta = true;
			Dictionary<string, string> textos = null;
			// timer1 is read inside durante, while the window is still open. The asserts then
			// require it stopped during the window and running again after it closes.
			Form ventana = Dialogo(() => Clic(Etiqueta(aviso, "Titular 7\nPulse")), f => { timerAbierta = timer1.Enabled; textos = Textos(f); });
			Assert.IsType<frmMostrarNoticia>(ventana);
			Assert.False(timerAbierta);
			Assert.True(timer1.Enabled);
			Assert.Equal("Titular 7", textos["lblEncabezado"]);
			// ToShortDateString depends on the current culture, so the expected text is built with
			// the same call.
			Assert.Equal("Publicado el: " + new DateTime(2026, 12, 7).ToShortDateString(), textos["lblFechaPublicacion"]);
			Assert.Equal("Cuerpo 7", textos["txtCuerpoNoticia2"]);
			Assert.Equal("Enlace 7", textos["lnkInfo"]);

			Clic(Etiqueta(aviso, "X"));
			Assert.False(aviso.Visible);
		}

		[Fact]
		public void MostrarNoticiaAbreLaVentanaConElCuerpo()
		{
			Dictionary<string, string> textos = null;
			Dialogo(() => Noticia(8, null).MostrarNoticia(), f => textos = Textos(f));
			Assert.Equal("Cuerpo 8", textos["txtCuerpoNoticia2"]);
		}

		[Fact]
		public void NoticiaSinEnlaceLoDejaVacio()
		{
			Noticia noticia = Noticia(9, null);
			// A missing link becomes empty strings, not null.
			Assert.Equal("", noticia.url);
			Assert.Equal("", noticia.textoUrl);
		}

		[Fact]
		public void ImprimirPoneLaCabeceraUnaSolaVez()
		{
			string impreso = Path.Combine(Path.GetTempPath(), "Documento.txt");
			File.Delete(impreso);
			// Show creates the controls, so Controls["btnImprimir"] can be found. Print writes the
			// text to Documento.txt in the temp folder.
			frmMostrarNoticia ventana = new frmMostrarNoticia(Noticia(10, null), true);
			ventana.Show();
			Button imprimir = (Button)ventana.Controls["btnImprimir"];
			imprimir.PerformClick();
			imprimir.PerformClick();
			string nl = Environment.NewLine;
			// Two clicks must still give one header: a leading newline, the headline, a blank
			// line, the date, a blank line, then the body.
			Assert.Equal(nl + "Titular 10" + nl + nl + "Publicado el: " + new DateTime(2026, 12, 10).ToShortDateString() + nl + nl + "Cuerpo 10", File.ReadAllText(impreso));
			ventana.Close();
		}

		// True when the address reached Process.Start: the stand-in xdg-open got it, or Mono could not hand it on
		static bool Abre(string url)
		{
			string abierto = Path.Combine(Path.GetTempPath(), "abierto");
			File.Delete(abierto);
			try
			{
				// Calls the link handler with null sender and arguments.
				Llamar(new frmMostrarNoticia(Noticia(11, url), true), "lnkInfo_LinkClicked", null, null);
			}
			catch (TargetInvocationException e)
			{
				// Win32Exception means Process.Start was reached but could not start the address,
				// which still counts as opened.
				return e.InnerException is Win32Exception;
			}
			// Polls for up to 20 × 100 ms = 2 s for the marker file, since the script runs as a
			// separate process.
			for (int i = 0; i < 20 && !File.Exists(abierto); i++)
				System.Threading.Thread.Sleep(100);
			return File.Exists(abierto) && File.ReadAllText(abierto).Trim() == url;
		}

		[Fact]
		public void ElEnlaceSoloAbreDireccionesWeb()
		{
			string bin = Path.Combine(Path.GetTempPath(), "xdg");
			Directory.CreateDirectory(bin);
			// Writes an xdg-open shell script that echoes its first argument into the marker file.
			// Putting its folder first in PATH makes it win over any system copy.
			File.WriteAllText(Path.Combine(bin, "xdg-open"), "#!/bin/sh\necho \"$1\" > " + Path.Combine(Path.GetTempPath(), "abierto") + "\n");
			Process.Start("chmod", "+x " + Path.Combine(bin, "xdg-open")).WaitForExit();
			Environment.SetEnvironmentVariable("PATH", bin + ":" + Environment.GetEnvironmentVariable("PATH"));

			Assert.True(Abre("http://localhost/aviso"));
			Assert.True(Abre("https://localhost/aviso"));
			// ftp addresses and plain text must not reach Process.Start, so the marker file stays
			// absent.
			Assert.False(Abre("ftp://localhost/aviso"));
			Assert.False(Abre("no es una dirección"));
		}
	}
}
