/*
 * Shows a modal Windows Forms message box for a short error code string and the exception that
 * caused it. Each known code has a fixed Spanish description, followed by the code in parentheses
 * and then the exception's message. Unknown codes fall through to a generic text built only from
 * the exception message. The alert path in Form1.NotificarAlerta reports its failures here with
 * code "021". Nothing is stored between calls, and each call blocks until the user presses OK.
 */
using System;
using System.Windows.Forms;

namespace ServicioVB6
{
	/// <summary>
	/// Summary description for CError.
	/// </summary>
	public class CError
	{

		/// <summary>
		/// The constructor does nothing, because MostrarError is static and needs no instance.
		/// </summary>
		public CError()
		{
		}

		/// <summary>
		/// The exception is read in every case except "019", so passing a null e to any other code
		/// throws NullReferenceException from inside this method.
		/// </summary>
		public static void MostrarError(String idError, Exception e)
		{
			// A string switch compares exactly and is case-sensitive, so "1", "01" or "007B" do
			// not match and go to default, as does a null idError.
			switch (idError)
			{
				case "001":
					// Layout example: code "001" with exception message "x" shows "Faltan archivos
					// de aplicación. (001) Reinstale el programa." followed by a newline and "x".
					MessageBox.Show("Faltan archivos de aplicación. (" + idError + 
						") Reinstale el programa.\n" + 
						e.Message.ToString(), "ERROR - Gestor UrbiCAD", 
						MessageBoxButtons.OK,MessageBoxIcon.Error);
					break;
				case "002":
					MessageBox.Show("Error de acceso a la base de datos del gestor. (" + idError + 
						") Reinstale el programa.\n" + 
						e.Message.ToString(), "ERROR - Gestor UrbiCAD", 
						MessageBoxButtons.OK,MessageBoxIcon.Error);
					break;
				// Shows the same text as "001"; only the code in parentheses tells the two apart.
				case "003":
					MessageBox.Show("Faltan archivos de aplicación. (" + idError + 
						") Reinstale el programa.\n" + 
						e.Message.ToString(), "ERROR - Gestor UrbiCAD", 
						MessageBoxButtons.OK,MessageBoxIcon.Error);
					break;
				case "004":
					// Unlike "001" to "003", this case and the ones after it give no advice to
					// reinstall; the exception message follows directly on the next line.
					MessageBox.Show("Error generando información sobre AcercaDe. (" + idError + 
						")\n" + 
						e.Message.ToString(), "ERROR - Gestor UrbiCAD", 
						MessageBoxButtons.OK,MessageBoxIcon.Error);
					break;
				case "005":
					MessageBox.Show("Error generando secciones. (" + idError + ")\n" + 
						e.Message.ToString(), "ERROR - Gestor UrbiCAD", 
						MessageBoxButtons.OK,MessageBoxIcon.Error);
					break;
				case "006":
					MessageBox.Show("Error en Menú Principal. (" + idError + ")\n" + 
						e.Message.ToString(), "ERROR - Gestor UrbiCAD", 
						MessageBoxButtons.OK,MessageBoxIcon.Error);
					break;
				case "007":
					MessageBox.Show("Error cargando Webs. (" + idError + ")\n" + 
						e.Message.ToString(), "ERROR - Gestor UrbiCAD", 
						MessageBoxButtons.OK,MessageBoxIcon.Error);
					break;
				// Same description as "007"; the parentheses show "007b" so the two call sites can
				// still be told apart.
				case "007b":
					MessageBox.Show("Error cargando Webs. (" + idError + ")\n" + 
						e.Message.ToString(), "ERROR - Gestor UrbiCAD", 
						MessageBoxButtons.OK,MessageBoxIcon.Error);
					break;
				case "008":
					MessageBox.Show("Error generando botones aplicación. (" + idError + ")\n" + 
						e.Message.ToString(), "ERROR - Gestor UrbiCAD", 
						MessageBoxButtons.OK,MessageBoxIcon.Error);
					break;
				case "009":
					MessageBox.Show("Error añadiendo botones aplicación. (" + idError + ")\n" + 
						e.Message.ToString(), "ERROR - Gestor UrbiCAD", 
						MessageBoxButtons.OK,MessageBoxIcon.Error);
					break;
				case "010":
					MessageBox.Show("Error constructor programa. (" + idError + ")\n" + 
						e.Message.ToString(), "ERROR - Gestor UrbiCAD", 
						MessageBoxButtons.OK,MessageBoxIcon.Error);
					break;
				case "011":
					MessageBox.Show("Error evento click programa. (" + idError + ")\n" + 
						e.Message.ToString(), "ERROR - Gestor UrbiCAD", 
						MessageBoxButtons.OK,MessageBoxIcon.Error);
					break;
				case "012":
					MessageBox.Show("Error generando página Publicaciones Electronicas. (" + 
						idError + ")\n" + e.Message.ToString(), 
						"ERROR - Gestor UrbiCAD", MessageBoxButtons.OK,MessageBoxIcon.Error);
					break;
				// There is no "013" case, so that code gets the generic default text.
				case "014":
					MessageBox.Show("Error intentando ejecutar el programa. (" + idError + ")\n" + 
						e.Message.ToString(), "ERROR - Gestor UrbiCAD", 
						MessageBoxButtons.OK,MessageBoxIcon.Error);
					break;
				case "015":
					MessageBox.Show("Error configurando las alertas. (" + idError + ")\n" + 
						e.Message.ToString(), "ERROR - Gestor UrbiCAD", 
						MessageBoxButtons.OK,MessageBoxIcon.Error);
					break;
				case "016":
					MessageBox.Show("Error iniciando el timer alertas. (" + idError + ")\n" + 
						e.Message.ToString(), "ERROR - Gestor UrbiCAD", 
						MessageBoxButtons.OK,MessageBoxIcon.Error);
					break;
				case "017":
					MessageBox.Show("Error accediendo al fichero config.ini. (" + idError + ")\n" + 
						e.Message.ToString(), "ERROR - Gestor UrbiCAD", 
						MessageBoxButtons.OK,MessageBoxIcon.Error);
					break;
				case "018":
					MessageBox.Show("Error accediendo a la ayuda del Gestor. (" + idError + ")\n" + 
						e.Message.ToString(), "ERROR - Gestor UrbiCAD", 
						MessageBoxButtons.OK,MessageBoxIcon.Error);
					break;
				// This case never reads the exception, so e may be null here. It uses a warning
				// icon and leaves the code out of the text.
				case "019":
					MessageBox.Show("No se ha podido establecer la conexión con el servidor",
						"ERROR - Gestor UrbiCAD",
						MessageBoxButtons.OK,MessageBoxIcon.Warning);
					break;
				case "020":
					MessageBox.Show("Error activando Timer Alertas. (" + idError + ")\n" + 
						e.Message.ToString(), "ERROR - Gestor UrbiCAD", 
						MessageBoxButtons.OK,MessageBoxIcon.Error);
					break;
				case "021":
					MessageBox.Show("Error en la función Notificar Alertas. (" + idError + ")\n" + 
						e.Message.ToString(), "ERROR - Gestor UrbiCAD", 
						MessageBoxButtons.OK,MessageBoxIcon.Error);
					break;
				case "022":
					MessageBox.Show("Error en la función UpdateLastNoticiaMostrada. (" + 
						idError + ")\n" + e.Message.ToString(), "ERROR - Gestor UrbiCAD", 
						MessageBoxButtons.OK,MessageBoxIcon.Error);
					break;
				case "023":
					MessageBox.Show("Error en la función MostrarAlerta. (" + idError + ")\n" + 
						e.Message.ToString(), "ERROR - Gestor UrbiCAD", 
						MessageBoxButtons.OK,MessageBoxIcon.Error);
					break;
				case "024":
					MessageBox.Show("Error comprobando las alertas. (" + idError + ")\n" + 
						e.Message.ToString(), "ERROR - Gestor UrbiCAD", 
						MessageBoxButtons.OK,MessageBoxIcon.Error);
					break;
				case "025":
					MessageBox.Show("Error iniciando enlaces web. (" + idError + ")\n" + 
						e.Message.ToString(), "ERROR - Gestor UrbiCAD", 
						MessageBoxButtons.OK,MessageBoxIcon.Error);
					break;
				case "026":
					MessageBox.Show("Error iniciando componentes. (" + idError + ")\n" + 
						e.Message.ToString(), "ERROR - Gestor UrbiCAD", 
						MessageBoxButtons.OK,MessageBoxIcon.Error);
					break;
				case "027":
					MessageBox.Show("Error en la función de carga de alertas. (" + idError + ")\n" + 
						e.Message.ToString(), "ERROR - Gestor UrbiCAD", 
						MessageBoxButtons.OK,MessageBoxIcon.Error);
					break;
				// Example: code "099" with message "Timeout" shows "Error de Gestor UrbiCAD -
				// Timeout." with no code, because only the exception message is used.
				default:
					MessageBox.Show("Error de Gestor UrbiCAD - " + e.Message.ToString() + ".",
						"ERROR - Gestor UrbiCAD", MessageBoxButtons.OK,MessageBoxIcon.Error);
					break;
			}
		}
	}
}
