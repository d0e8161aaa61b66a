using System;
using System.Windows.Forms;
using System.Net;


namespace ServicioVB6
{
	/// <summary>
	/// Summary description for Conexion.
	/// </summary>
	public class Conexion
	{
		//Atributos
		private bool mostrarMensaje;
		private bool conectado;
		private bool conexionComprobada;
		//Constructor
		public Conexion()
		{
		}
		//Procedimientos
		public void ComprobarConexionInternet()
		{
			Application.DoEvents();
			try
			{
				//si no hay internet saltará una excepción
				Uri myUri = new Uri("http://www.google.com");
				//la dirección que se pide puede venir de la clave "ServicioVB6.Conexion" de appSettings
				string url = System.Configuration.ConfigurationManager.AppSettings["ServicioVB6.Conexion"];
				if (url != null)
					myUri = new Uri(url);
				WebRequest myWebRequest = WebRequest.Create(myUri);
				myWebRequest.Timeout = 20000;
				// Any failure, such as name resolution, a refused connection, an HTTP error status
				// or the 20 second timeout, throws and counts as not connected. The response is
				// only used as proof that the request got through.
				WebResponse myWebResponse = myWebRequest.GetResponse();
				//se cierra para que la conexión quede libre para la siguiente comprobación
				myWebResponse.Close();
				this.SetConectado(true);
			}
			catch
			{
				this.SetConectado(false);
			}
			// Set after either outcome, so it means the check finished, not that it succeeded.
			this.conexionComprobada = true;
		}

		public bool GetConectado()
		{
			return conectado;
		}

		public void SetConectado(bool valor)
		{
			conectado = valor;
		}

		public bool ConexionComprobada()
		{
			return conexionComprobada;
		}

		public void MostrarMensaje(bool Mensaje)
		{
			mostrarMensaje = Mensaje;
		}
	}
}
