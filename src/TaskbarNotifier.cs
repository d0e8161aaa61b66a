/*
 * Shows a borderless, always-on-top notice in the bottom-right corner of the primary screen's
 * working area, fading it in, holding it and fading it out. Show fills the two labels, stores the
 * three phase durations and starts phase 1. A 50 ms timer then measures elapsed time against the
 * current phase's duration and steps through phases 1, 2 and 3 before hiding. Clicking the body
 * raises ContentClick; clicking "X" hides the notice and raises CloseClick.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ServicioVB6
{
	/// <summary>
	/// Aviso emergente en la esquina inferior derecha de la pantalla: aparece, permanece y
	/// desaparece en los tiempos que se le indican.
	/// </summary>
	public class TaskbarNotifier : System.Windows.Forms.Form
	{
		public event EventHandler ContentClick;
		public event EventHandler CloseClick;

		private Label lblTitulo = new Label();
		private Label lblContenido = new Label();
		private Label lblCerrar = new Label();
		private Timer timer = new Timer();
		//0 oculto, 1 apareciendo, 2 visible, 3 desapareciendo
		private int estado = 0;
		private DateTime inicio;
		private int[] tiempos;

		public TaskbarNotifier()
		{
			this.FormBorderStyle = FormBorderStyle.None;
			this.ShowInTaskbar = false;
			this.TopMost = true;
			this.StartPosition = FormStartPosition.Manual;
			this.BackColor = Color.LightYellow;
			this.Size = new Size(240, 110);
			lblTitulo.Font = new Font(this.Font, FontStyle.Bold);
			lblTitulo.SetBounds(8, 4, 204, 20);
			lblContenido.SetBounds(8, 28, 224, 74);
			lblContenido.Cursor = Cursors.Hand;
			lblContenido.Click += new EventHandler(this.lblContenido_Click);
			lblCerrar.Text = "X";
			lblCerrar.SetBounds(216, 4, 20, 20);
			lblCerrar.Click += new EventHandler(this.lblCerrar_Click);
			this.Controls.AddRange(new Control[] {lblTitulo, lblContenido, lblCerrar});
			timer.Interval = 50;
			timer.Tick += new EventHandler(this.timer_Tick);
		}

		public void Show(string title, string content, int timeToShow, int timeToStay, int timeToHide)
		{
			lblTitulo.Text = title;
			lblContenido.Text = content;
			// Slot 0 is a placeholder so that tiempos[estado] is the length of the current phase;
			// for Show(..., 10, 5000, 10) phase 2 lasts 5000 ms.
			tiempos = new int[] {0, timeToShow, timeToStay, timeToHide};
			Rectangle area = Screen.PrimaryScreen.WorkingArea;
			// Lines up the right and bottom edges with the working area, so the notice sits just
			// above the taskbar.
			this.Location = new Point(area.Right - this.Width, area.Bottom - this.Height);
			this.Opacity = 0;
			CambiarEstado(1);
			base.Show();
		}

		private void CambiarEstado(int nuevo)
		{
			estado = nuevo;
			inicio = DateTime.Now;
			// The timer runs in every phase except hidden (0), so a hidden notice does no work.
			timer.Enabled = estado != 0;
		}

		private void timer_Tick(object sender, EventArgs e)
		{
			// Fraction of the current phase already elapsed; 250 ms into a 500 ms fade-in gives
			// 0.5 opacity. Math.Max(1, ...) avoids dividing by a zero duration, so a phase of 0
			// ends on its first tick.
			double parte = (DateTime.Now - inicio).TotalMilliseconds / Math.Max(1, tiempos[estado]);
			if (estado == 1)
				this.Opacity = Math.Min(1, parte);
			else if (estado == 3)
				this.Opacity = Math.Max(0, 1 - parte);
			if (parte >= 1)
			{
				if (estado == 3)
				{
					Ocultar();
				}
				else
				{
					// Moves from 1 to 2 or from 2 to 3; CambiarEstado also resets inicio, so each
					// phase is timed from its own start.
					CambiarEstado(estado + 1);
				}
			}
		}

		private void Ocultar()
		{
			CambiarEstado(0);
			this.Hide();
		}

		private void lblContenido_Click(object sender, EventArgs e)
		{
			if (ContentClick != null)
				ContentClick(this, e);
		}

		private void lblCerrar_Click(object sender, EventArgs e)
		{
			// Hides and stops the timer before raising CloseClick, so handlers see the notice
			// already closed.
			Ocultar();
			if (CloseClick != null)
				CloseClick(this, e);
		}
	}
}
