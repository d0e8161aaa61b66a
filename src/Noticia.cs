using System;
using System.Data;
using System.Windows.Forms;

namespace ServicioVB6
{
	public class Noticia
	{
		public int idnoticia;
		public string encabezado;
		public DateTime fechaPublicacion;
		public int categoria;
		public string cuerpo;
		public string url;
		public string textoUrl;

		
		public Noticia()
		{
		}

		/// <summary>
		/// Every column except URL and TextoUrl must be non-null and of the cast type, or the cast
		/// throws.
		/// </summary>
		public Noticia(DataRow r)
		{
			idnoticia = (int)r["IdNoticia"];
			encabezado = (string)r["Encabezado"];
			fechaPublicacion = (DateTime)r["fechaPublicacion"];
			categoria = (int)r["categoria"];
			cuerpo = (string)r["Cuerpo"];
			// A null link or label becomes an empty string, never null.
			if (r["URL"]== DBNull.Value)
				url = "";
			else
				url = (string)r["URL"];
			if (r["TextoUrl"]== DBNull.Value)
				textoUrl = "";
			else
				textoUrl = (string)r["TextoURL"];
		}



		public void MostrarNoticia()
		{
			frmMostrarNoticia nueva = new frmMostrarNoticia(this);
			nueva.ShowDialog();
			nueva.Dispose();
		}

		public void MostrarComoAlerta(Form1 frmPrincipal)
		{
			// Stops the main window's refresh timer for as long as the modal alert is open;
			// ShowDialog blocks until it closes; a modal form is not disposed when it closes, so it
			// is disposed here, and then the timer is switched back on.
			frmPrincipal.SetTimer(false);
			frmMostrarNoticia nueva = new frmMostrarNoticia(this, true);
			nueva.ShowDialog();
			nueva.Dispose();
			frmPrincipal.SetTimer(true);
		}
	}
}
