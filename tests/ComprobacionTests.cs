/*
 * End-to-end tests of Form1's alert polling against a local SOAP server, ServicioWeb.Program.Main,
 * which runs on a background thread and serves the files in a temp folder. Each test starts
 * without config.ini and rewrites the application config. Publicar sets the data the server
 * returns. Tick runs one timer1_Tick and checks any error box it raises.
 */
using System;
using System.Configuration;
using System.Data;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using static ServicioVB6.Tests.Ayuda;

namespace ServicioVB6.Tests
{
	public class ComprobacionTests
	{
		static readonly string Datos = Path.Combine(Path.GetTempPath(), "ServicioWebPruebas");
		static readonly string Servicio;
		static readonly string ConfigIni = Application.StartupPath + "\\config.ini";

		static ComprobacionTests()
		{
			Directory.CreateDirectory(Datos);
			// Port 0 makes the OS pick a free loopback port, which is then released for the HTTP
			// server to bind.
			TcpListener libre = new TcpListener(IPAddress.Loopback, 0);
			libre.Start();
			Servicio = "http://localhost:" + ((IPEndPoint)libre.LocalEndpoint).Port + "/";
			libre.Stop();
			Thread servidor = new Thread(() => ServicioWeb.Program.Main(new string[] {Servicio, Datos}));
			servidor.IsBackground = true;
			servidor.Start();
			// Gives the server time to start listening before the first request.
			Thread.Sleep(1000);
		}

		public ComprobacionTests()
		{
			// Without config.ini there is no last alert on record, so each test starts clean.
			File.Delete(ConfigIni);
			Configurar(Servicio);
		}

		// Writes the settings that point the program at this test's stand-in. Mono's System.Web takes
		// the settings over at the first SOAP call and keeps them; a fresh client system reads them anew.
		static void Configurar(string conexion)
		{
			// The service URL uses the server prefix, which answers any path below it.
			// ServicioVB6.Conexion is the address used for the connection check, which lets a test
			// point it at a dead port.
			File.WriteAllText(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile,
				"<configuration><appSettings><add key=\"ServicioVB6.ServicioWeb1.servicios\" value=\"" + Servicio + "servicios.asmx\" />" +
				"<add key=\"ServicioVB6.Conexion\" value=\"" + conexion + "\" /></appSettings></configuration>");
			new ServicioWeb1.servicios();
			typeof(ConfigurationManager).GetField("configSystem", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null,
				Activator.CreateInstance(typeof(ConfigurationManager).Assembly.GetType("System.Configuration.ClientConfigurationSystem"), true));
		}

		static void Publicar(params object[][] filas)
		{
			DataSet ds = new DataSet();
			ds.Tables.Add(Alertas(filas));
			// The inline schema keeps the int and DateTime column types through the server's
			// ReadXml. The server returns <web>.xml, so this file name must match the web argument
			// the program sends.
			ds.WriteXml(Path.Combine(Datos, "saugutweb.xml"), XmlWriteMode.WriteSchema);
		}

		// Runs one timer tick of a Form1 made as Main makes it, and returns its popup
		static TaskbarNotifier Tick(Form1 principal, string errorEsperado)
		{
			// Any modal box opened during the tick is captured and closed; its title is compared
			// with errorEsperado, and null means none is expected.
			Form error = Dialogo(() => Llamar(principal, "timer1_Tick", null, EventArgs.Empty), null);
			Assert.Equal(errorEsperado, error == null ? null : error.Text);
			return (TaskbarNotifier)Campo(principal, "taskbarNotifier");
		}

		[Fact]
		public void UnTickMuestraLaAlertaMasNuevaYGuardaSuId()
		{
			// Rows are out of order. Id 6 has both the highest id and the latest date, so it must
			// be chosen, not the last row.
			Publicar(Fila(4, null), Fila(6, "http://localhost/6"), Fila(5, null));
			TaskbarNotifier aviso = Tick(new Form1(), null);
			Assert.True(aviso.Visible);
			Assert.NotNull(Etiqueta(aviso, "Titular 6\nPulse aquí para obtener más información"));
			Assert.Contains("Last alert = 6", File.ReadAllText(ConfigIni));
		}

		[Fact]
		public void UnaAlertaYaMostradaNoSeAvisa()
		{
			Publicar(Fila(4, null), Fila(5, null));
			// The recorded last alert already equals the newest id, so no notice appears.
			File.WriteAllText(ConfigIni, "[ALERTS]\nLast alert = 5\n");
			Assert.False(Tick(new Form1(), null).Visible);
		}

		[Fact]
		public void SinConexionNoSePideNada()
		{
			Publicar(Fila(4, null));
			// Nothing listens on port 1, so the connection check fails. No request is made, shown
			// by config.ini never being written.
			Configurar("http://localhost:1/");
			Assert.False(Tick(new Form1(), null).Visible);
			Assert.False(File.Exists(ConfigIni));
		}

		[Fact]
		public void UnFalloDelServicioDevuelveNull()
		{
			// With the file gone the server answers with a 500 SOAP fault, and GetAlertas returns
			// null instead of throwing.
			File.Delete(Path.Combine(Datos, "saugutweb.xml"));
			Assert.Null(new Form1().GetAlertas());
		}

		[Fact]
		public void UnaAlertaSinEncabezadoAcabaEnElError021()
		{
			object[] fila = Fila(4, null);
			// A null headline makes the tick show an error box with this title, and the notice
			// stays hidden.
			fila[1] = null;
			Publicar(fila);
			Assert.False(Tick(new Form1(), "ERROR - Gestor UrbiCAD").Visible);
		}
	}
}
