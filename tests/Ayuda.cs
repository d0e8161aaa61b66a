/*
 * Test helpers: reflection access to private fields and methods of forms, alert tables with the
 * columns the program reads, and a timer-driven way to inspect and close modal windows. Tests in
 * the assembly run one at a time.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ServicioVB6.Tests
{
	static class Ayuda
	{
		/// <summary>
		/// Lets lookups reach private members such as timer1_Tick as well as public ones.
		/// </summary>
		const BindingFlags Todo = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		public static object Campo(object o, string nombre)
		{
			// An unknown field name gives a null FieldInfo, so this throws NullReferenceException
			// rather than returning null.
			return o.GetType().GetField(nombre, Todo).GetValue(o);
		}

		public static void Llamar(object o, string metodo, params object[] args)
		{
			o.GetType().GetMethod(metodo, Todo).Invoke(o, args);
		}

		public static void Clic(Control c)
		{
			// Calls the protected OnClick so that labels, which have no PerformClick, raise Click
			// without mouse input.
			Llamar(c, "OnClick", EventArgs.Empty);
		}

		public static Control Etiqueta(Control padre, string texto)
		{
			// Only direct children are searched, the text must match exactly, and the first match
			// wins.
			foreach (Control c in padre.Controls)
				if (c.Text == texto)
					return c;
			return null;
		}

		// The text of each named control, read while the window is open: it is disposed once closed
		public static Dictionary<string, string> Textos(Control padre)
		{
			Dictionary<string, string> textos = new Dictionary<string, string>();
			foreach (Control c in padre.Controls)
				textos[c.Name] = c.Text;
			return textos;
		}

		public static DataTable Alertas(params object[][] filas)
		{
			DataTable t = new DataTable("Alertas");
			t.Columns.Add("IdNoticia", typeof(int));
			t.Columns.Add("Encabezado");
			t.Columns.Add("fechaPublicacion", typeof(DateTime));
			t.Columns.Add("categoria", typeof(int));
			t.Columns.Add("Cuerpo");
			t.Columns.Add("URL");
			t.Columns.Add("TextoUrl");
			foreach (object[] f in filas)
				t.Rows.Add(f);
			return t;
		}

		public static object[] Fila(int id, string url)
		{
			// Values follow Alertas' column order. The id also sets the day of the date, so it
			// must be between 1 and 31. A null url also leaves TextoUrl null.
			return new object[] {id, "Titular " + id, new DateTime(2026, 12, id), 1, "Cuerpo " + id, url, url == null ? null : "Enlace " + id};
		}

		public static Noticia Noticia(int id, string url)
		{
			return new Noticia(Alertas(Fila(id, url)).Rows[0]);
		}

		// Runs abrir; a modal window that opens meanwhile is handed to durante and closed, and returned
		public static Form Dialogo(Action abrir, Action<Form> durante)
		{
			Form abierta = null;
			Timer t = new Timer();
			t.Interval = 100;
			// abrir blocks while a modal window is shown, but that window's message loop still
			// fires this tick. The tick takes the first visible modal form, stops itself so
			// durante runs only once, then closes the form so abrir returns.
			t.Tick += delegate
			{
				foreach (Form f in Application.OpenForms)
					if (f.Modal && f.Visible && abierta == null)
						abierta = f;
				if (abierta != null)
				{
					t.Stop();
					if (durante != null)
						durante(abierta);
					abierta.Close();
				}
			};
			t.Start();
			abrir();
			// If no modal window opened, the timer is simply dropped and null is returned.
			t.Dispose();
			return abierta;
		}
	}
}
