// Stand-in for the alerts web service (servicios, SOAP 1.1), which can't be had here: a small
// HttpListener server. GetAlertsEmergencia(web) answers with the DataSet read, on every call, from
// <web>.xml in the data folder (DataSet XML with inline schema), or with a SOAP fault where that
// file is missing. Any GET answers 200, for the program's connection check.
// Arguments: [prefix, default http://localhost:8080/] [data folder, default data beside the exe]
using System;
using System.Data;
using System.IO;
using System.Net;
using System.Xml;
using System.Xml.Serialization;

namespace ServicioWeb
{
	public class Program
	{
		const string Soap = "http://schemas.xmlsoap.org/soap/envelope/";
		const string Ns = "http://tempuri.org/";

		public static void Main(string[] args)
		{
			string prefix = args.Length > 0 ? args[0] : "http://localhost:8080/";
			string datos = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");
			HttpListener listener = new HttpListener();
			listener.Prefixes.Add(prefix);
			listener.Start();
			while (true)
			{
				HttpListenerContext c = listener.GetContext();
				try
				{
					if (c.Request.HttpMethod == "POST")
						Responder(c, datos);
				}
				catch (Exception e)
				{
					Console.Error.WriteLine(e.Message);
				}
				c.Response.Close();
			}
		}

		static void Responder(HttpListenerContext c, string datos)
		{
			XmlDocument peticion = new XmlDocument();
			peticion.Load(c.Request.InputStream);
			XmlNode web = peticion.SelectSingleNode("//*[local-name()='GetAlertsEmergencia']/*[local-name()='web']");
			string fichero = Path.Combine(datos, Path.GetFileName(web.InnerText) + ".xml");
			c.Response.ContentType = "text/xml; charset=utf-8";
			XmlWriter w = XmlWriter.Create(c.Response.OutputStream);
			w.WriteStartElement("soap", "Envelope", Soap);
			w.WriteStartElement("soap", "Body", Soap);
			if (File.Exists(fichero))
			{
				DataSet ds = new DataSet();
				ds.ReadXml(fichero);
				w.WriteStartElement("GetAlertsEmergenciaResponse", Ns);
				w.WriteStartElement("GetAlertsEmergenciaResult", Ns);
				((IXmlSerializable)ds).WriteXml(w);
				w.WriteEndElement();
				w.WriteEndElement();
			}
			else
			{
				c.Response.StatusCode = 500;
				w.WriteStartElement("soap", "Fault", Soap);
				w.WriteElementString("faultcode", "soap:Client");
				w.WriteElementString("faultstring", "No hay datos para la web " + web.InnerText);
				w.WriteEndElement();
			}
			w.WriteEndDocument();
			w.Flush();
		}
	}
}
