using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using System.Data;
using AMS.Profile;
using System.Threading;

namespace ServicioVB6
{
	/// <summary>
	/// Summary description for Form1.
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private TaskbarNotifier taskbarNotifier;
		private System.Windows.Forms.Timer timer1;
		//Flag para controlar si hay alguna alerta mostrándose en pantalla
		private System.Boolean mostrandoAlerta = false;
		private Ini myIni;

		//Para poder mostrar la noticia completa cuando se haga clic en la alerta
		private Noticia noticia;

		public Form1()
		{
			InitializeComponent();
			InitConfigFile();
			taskbarNotifier = new TaskbarNotifier();
			taskbarNotifier.ContentClick += new System.EventHandler(this.ContentClick);
			taskbarNotifier.CloseClick += new System.EventHandler(this.CloseClick);
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.timer1.Enabled = true;
			//el tiempo entre cada comprobación es de 60 segundos
			this.timer1.Interval = 60000;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			//
			// Form1
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(292, 266);
			this.Name = "Form1";
			this.Text = "Form1";
			this.ShowInTaskbar = false;
			this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
		}

		[STAThread]
		static void Main() 
		{
			
			Application.Run(new Form1());
		}
		
		
		private void timer1_Tick(object sender, System.EventArgs e)
		{
			try
			{
				Application.DoEvents(); 
				IniciarAlerta();
			}
			catch
			{
			}
		}

		public void SetTimer(Boolean enable) 
		{
			this.timer1.Enabled = enable;
		}


		private void UpdateLastNoticiaMostrada(int idNoticia)
		{
			try
			{
				myIni.SetValue("ALERTS", "Last alert", idNoticia);
			}
			catch
			{
			}
		}

		/// <summary>
		/// The timer stays off for the whole check so ticks cannot start a second one. The finally
		/// turns it back on and clears mostrandoAlerta whatever happened.
		/// </summary>
		private void IniciarAlerta()
		{
			//Conexion para comprobar si tenemos acceso a internet
			Conexion conexion = new Conexion();
			try 
			{
				//Detenemos el timer de nuevo
				this.timer1.Enabled = false;
				//Puede ser que se llame a la función NotificarAlerta desde otra parte, así que no queremos que haya
				//2 alertas en pantalla a la vez
				if (!this.mostrandoAlerta) 
				{
					//Comprobamos la conexión en un hilo distinto
					Thread thr = new Thread(new ThreadStart(conexion.ComprobarConexionInternet));
					thr.IsBackground = true;
					thr.Start();
					// Join blocks the calling thread until the check returns, so GetConectado is
					// read only after the result is stored. With the 20 second request timeout,
					// the form can stop responding for that long.
					thr.Join();
					//Si estamos conectados, obtenemos las alertas
					if (conexion.GetConectado())
					{
						// Set before notifying so a nested call cannot put a second alert on
						// screen while this one is handled.
						this.mostrandoAlerta = true;
						NotificarAlerta();
					}
				}
			}
			catch
			{
			}
			finally
			{
				this.timer1.Enabled = true;
				this.mostrandoAlerta = false;
			}

		}

		private void CloseClick(object sender, System.EventArgs e) 
		{
		}

		private void ContentClick(object sender, System.EventArgs e)
		{
			try
			{
				MostrarAlerta();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message.ToString());
			}
		}

		private void MostrarAlerta()
		{
			noticia.MostrarComoAlerta(this);
		}

		//Comprueba si la alerta que vamos a mostrar se ha mostrado previamente
		private bool UltimaAlertaMostrada(DataTable tb)
		{
			// True only when the id stored in the ini equals the highest idNoticia in the table. A
			// missing key leaves -1, and a parse error is shown and also leaves -1. Equality, not
			// order, is tested: stored 41 with rows 39 and 41 gives true, but stored 41 with rows
			// 39 and 40 gives false, and that alert is shown.
			bool bRes = false;
			int iUltimaAMostrar = -1;
			int iUltimaAlerta = int.MinValue;

			//Obtenemos la alerta que se ha mostrado por último en la aplicación
			try 
			{
				Object o = myIni.GetValue("ALERTS", "Last alert");
				if (o != null)
				{
					iUltimaAMostrar = Int32.Parse(o.ToString());
				}
			}
			catch (Exception ex) 
			{
				MessageBox.Show(ex.Message.ToString());
			}
			//Obtenemos id de la última alerta que se ha publicado
			try 
			{
				foreach (DataRow drRow in tb.Rows) 
				{
					if ((int)drRow["idNoticia"] > iUltimaAlerta) 
					{
						iUltimaAlerta = (int)drRow["idNoticia"];
					}
				}
			}
			catch (Exception ex) 
			{
				MessageBox.Show(ex.Message.ToString());
			}
			if (iUltimaAMostrar == iUltimaAlerta) 
			{
				bRes = true;
			}
			else 
			{
				bRes = false;
			}
			return bRes;
		}

		private void NotificarAlerta() 
		{
			try 
			{
				DataTable tbAlertas = GetAlertas();
				if (tbAlertas != null) 
				{
					DataRow drRow = GetLatestAlert(tbAlertas);
					//Si la última alerta no es la que se ha mostrado por último, es que hay alertas nuevas y se mostrará dicha alerta.
					if ((drRow != null) && (!UltimaAlertaMostrada(tbAlertas))) 
					{
						noticia = new Noticia(drRow);
						String cuerpo = ((String)drRow["Encabezado"])+"\n"+"Pulse aquí para obtener más información";
						taskbarNotifier.Show("",cuerpo,500,20000,1000);
						// The id is saved only after Show returns, so if showing throws, the same
						// alert is offered again on the next check.
						UpdateLastNoticiaMostrada((int)drRow["idNoticia"]);
					}
				}
			}
				catch (Exception e)
			{
				CError.MostrarError("021",e);
			}
		}

		//Función que obtiene las alertas de emergencia disponibles en el Web Service
		public DataTable GetAlertas()
		{	
			// Returns null on any failure, including a SOAP fault or the 20 second timeout, and
			// callers must test for null.
			DataSet wsAlertas = null;
			DataTable tbAlertas = null;
			try
			{
				//Obtenemos las alertas del servicio web
				ServicioVB6.ServicioWeb1.servicios ws = new ServicioVB6.ServicioWeb1.servicios();
				ws.Timeout = 20000; 
				wsAlertas = ws.GetAlertsEmergencia("saugutweb");
				tbAlertas = wsAlertas.Tables[0];
			}
			catch (System.Web.Services.Protocols.SoapException) 
			{
				//El web service no funciona por alguna razón
			}
			catch 
			{
			}
			return tbAlertas;
		}

		//Función que devuelve la última alerta que se haya publicado, ordenando por IdNoticia
		private DataRow GetLatestAlert(DataTable tb)
		{
			// An empty or null table returns null. A cast failure on idNoticia is shown in a box
			// and also returns null.
			DataRow drRow = null;
			try 
			{
				int iMaxId = Int32.MinValue;
				if ((tb != null)&&(tb.Rows.Count>0)) 
				{
					foreach (DataRow row in tb.Rows) 
					{
						if ((int)row["idNoticia"] > iMaxId )
						{
							iMaxId = (int)row["idNoticia"];
						}
					}
					// The row is fetched again by the highest id; if that id appears twice, only
					// one of those rows is used.
					drRow = tb.Select("IdNoticia = " + iMaxId)[0];
				}
				return drRow;
			}
			catch (Exception e) 
			{
				MessageBox.Show(e.Message);
				return null;
			}
		}

		private void InitConfigFile()
		{
			try 
			{
				// If this throws, myIni stays null. UpdateLastNoticiaMostrada then swallows its
				// error, while UltimaAlertaMostrada shows it and treats every alert as new.
				myIni = new Ini(System.Windows.Forms.Application.StartupPath + "\\config.ini");
			}
			catch 
			{
			}
		}
	}
}
