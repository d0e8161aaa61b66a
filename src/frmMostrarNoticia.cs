using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.Resources;
using TXTextControl;


namespace ServicioVB6
{
	/// <summary>
	/// Summary description for frmMostrarNoticia.
	/// </summary>
	public class frmMostrarNoticia : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblEncabezado;
		private System.Windows.Forms.Label lblFechaPublicacion;
		private System.Windows.Forms.LinkLabel lnkInfo;
		private TXTextControl.TextControl txtCuerpoNoticia2;
		private TXTextControl.TextControl txtAux2;
		//private document para el print
		private System.Drawing.Printing.PrintDocument documento = new System.Drawing.Printing.PrintDocument();
		private System.Windows.Forms.PrintDialog pDialogo;
		private Janus.Windows.EditControls.UIButton btnImprimir;



		//flag para imprimir
		private int impresion;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Headline, date and link are filled first. The body goes into both text controls, and
		/// txtAux2 is the copy that btnImprimir_Click prints. The link target is kept in Tag for
		/// lnkInfo_LinkClicked.
		/// </summary>
		public frmMostrarNoticia(Noticia noticia)
		{			
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			//Propiedades de la noticia
			lblEncabezado.Text = noticia.encabezado;
			lblFechaPublicacion.Text = "Publicado el: " + noticia.fechaPublicacion.ToShortDateString();
			lnkInfo.Text = noticia.textoUrl;
			lnkInfo.Tag = noticia.url;
			try 
			{
				String strContenido = noticia.cuerpo;
				//ponemos el contenido guardado en el campo del string recibido
				txtCuerpoNoticia2.Text = strContenido;
				//lo ponemos al textField txtAux2 para posible impresión
				txtAux2.Text = strContenido;
			}
			catch (Exception)
			{
			}
	
		}
		//Para darle diferente comportamiento cuando sea alerta, simplemente diferenciar el constructor, no hace falta acceder a la BBDD para obtener la noticia de la alerta
		//solamente se mostraría el campo cuerpo.
		public frmMostrarNoticia(Noticia noticia, bool esAlerta)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			//noticia mostrada en pantalla
			lblEncabezado.Text = noticia.encabezado;
			lblFechaPublicacion.Text = "Publicado el: " + noticia.fechaPublicacion.ToShortDateString();
			//con caja de texto
			lnkInfo.Text = noticia.textoUrl;
			lnkInfo.Tag = noticia.url;
			// The body is loaded only when esAlerta is true. With false, both text controls keep
			// their designer text.
			if (esAlerta) 
			{
				try 
				{
					String strContenido = noticia.cuerpo;
					//ponemos el contenido guardado en el campo del string recibido
					txtCuerpoNoticia2.Text = strContenido;
					//lo ponemos al textField txtAux2 para posible impresión
					txtAux2.Text = strContenido;
				}
				catch 
				{
					//Impresión de la alerta, de momento no se mostrarán todos los campos de la alerta
				}
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmMostrarNoticia));
			this.lblEncabezado = new System.Windows.Forms.Label();
			this.lblFechaPublicacion = new System.Windows.Forms.Label();
			this.lnkInfo = new System.Windows.Forms.LinkLabel();
			this.txtCuerpoNoticia2 = new TXTextControl.TextControl();
			this.txtAux2 = new TXTextControl.TextControl();
			this.pDialogo = new System.Windows.Forms.PrintDialog();
			this.btnImprimir = new Janus.Windows.EditControls.UIButton();
			this.SuspendLayout();
			// 
			// lblEncabezado
			// 
			this.lblEncabezado.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.lblEncabezado.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblEncabezado.Location = new System.Drawing.Point(16, 16);
			this.lblEncabezado.Name = "lblEncabezado";
			this.lblEncabezado.Size = new System.Drawing.Size(510, 32);
			this.lblEncabezado.TabIndex = 0;
			this.lblEncabezado.Text = "Encabezado de la noticia";
			// 
			// lblFechaPublicacion
			// 
			this.lblFechaPublicacion.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.lblFechaPublicacion.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblFechaPublicacion.Location = new System.Drawing.Point(16, 48);
			this.lblFechaPublicacion.Name = "lblFechaPublicacion";
			this.lblFechaPublicacion.Size = new System.Drawing.Size(502, 16);
			this.lblFechaPublicacion.TabIndex = 1;
			this.lblFechaPublicacion.Text = "Fecha de publicación";
			// 
			// lnkInfo
			// 
			this.lnkInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.lnkInfo.Location = new System.Drawing.Point(8, 416);
			this.lnkInfo.Name = "lnkInfo";
			this.lnkInfo.Size = new System.Drawing.Size(510, 16);
			this.lnkInfo.TabIndex = 3;
			this.lnkInfo.TabStop = true;
			this.lnkInfo.Text = "linkLabel1";
			this.lnkInfo.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkInfo_LinkClicked);
			// 
			// txtCuerpoNoticia2
			// 
			this.txtCuerpoNoticia2.Font = new System.Drawing.Font("Arial", 10F);
			this.txtCuerpoNoticia2.Location = new System.Drawing.Point(8, 80);
			this.txtCuerpoNoticia2.Name = "txtCuerpoNoticia2";
			this.txtCuerpoNoticia2.ParagraphFormat.Alignment = TXTextControl.HorizontalAlignment.Justify;
			this.txtCuerpoNoticia2.Size = new System.Drawing.Size(528, 320);
			this.txtCuerpoNoticia2.TabIndex = 8;
			// 
			// txtAux2
			// 
			this.txtAux2.Font = new System.Drawing.Font("Arial", 10F);
			this.txtAux2.Location = new System.Drawing.Point(600, 504);
			this.txtAux2.Name = "txtAux2";
			this.txtAux2.Size = new System.Drawing.Size(264, 136);
			this.txtAux2.TabIndex = 10;
			this.txtAux2.Text = "textControl1";
			// 
			// btnImprimir
			// 
			this.btnImprimir.AccessibleDescription = "";
			this.btnImprimir.Location = new System.Drawing.Point(227, 432);
			this.btnImprimir.Name = "btnImprimir";
			this.btnImprimir.Size = new System.Drawing.Size(88, 24);
			this.btnImprimir.TabIndex = 11;
			this.btnImprimir.Text = "Imprimir";
			this.btnImprimir.Click += new System.EventHandler(this.btnImprimir_Click);
			// 
			// frmMostrarNoticia
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(542, 468);
			this.Controls.Add(this.btnImprimir);
			this.Controls.Add(this.txtAux2);
			this.Controls.Add(this.txtCuerpoNoticia2);
			this.Controls.Add(this.lnkInfo);
			this.Controls.Add(this.lblFechaPublicacion);
			this.Controls.Add(this.lblEncabezado);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(552, 488);
			this.Name = "frmMostrarNoticia";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Ver alerta";
			this.Activated += new System.EventHandler(this.frmMostrarNoticia_Activated);
			this.ResumeLayout(false);

		}
		#endregion

		private void lnkInfo_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			Uri destino;
			try
			{
				destino = new Uri(lnkInfo.Tag.ToString());
			}
			catch (UriFormatException)
			{
				// A malformed url makes the click do nothing.
				return;
			}
			// Only http and https targets are opened. Any other scheme coming from the alert data
			// is ignored rather than handed to the shell.
			if (destino.Scheme == Uri.UriSchemeHttp || destino.Scheme == Uri.UriSchemeHttps)
			{
				Process.Start(destino.AbsoluteUri);
			}
		}

		private void frmMostrarNoticia_Activated(object sender, System.EventArgs e)
		{
			lnkInfo.Focus();
		}

		/// <summary>
		/// The header is inserted only on the first click, because impresion then stays 1. Later
		/// clicks print again without adding a second header.
		/// </summary>
		private void btnImprimir_Click(object sender, System.EventArgs e)
		{
			//inicializamos el flag para imprimir
			if (impresion == 0)
			{
				//actualizamos flag
				impresion = 1;
				//ponemos en el txtAux2 el encabezado y la fecha de pub, más el contenido
				txtCuerpoNoticia2 = txtAux2;
				string cadena;
				// The header is built as a blank line, the headline, a blank line, the date line
				// and a blank line, so the body starts below it.
				cadena = "" + Environment.NewLine + this.lblEncabezado.Text.ToString() + Environment.NewLine + Environment.NewLine + this.lblFechaPublicacion.Text.ToString() + Environment.NewLine + Environment.NewLine;
				TextField nombre = new TextField(cadena);
				nombre.Name = "10";

				//texto de la cabecera de la impresión en negrita
				txtAux2.Selection.Bold = true;
				txtAux2.TextFields.Add(nombre);
				txtAux2.Selection.FontSize = 200;
				txtAux2.Tables.GridLines = false;
				txtAux2.Selection.ParagraphFormat.Alignment = TXTextControl.HorizontalAlignment.Justify;
			}
			txtAux2.Print("Documento");
		}
	}
}
