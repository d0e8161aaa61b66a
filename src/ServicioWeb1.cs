using System.Data;
using System.Web.Services;
using System.Web.Services.Protocols;

namespace ServicioVB6.ServicioWeb1
{
	/// <summary>
	/// Proxy de la referencia web dinámica: la dirección del servicio se lee de la clave
	/// "ServicioVB6.ServicioWeb1.servicios" de appSettings.
	/// </summary>
	[WebServiceBinding(Name="serviciosSoap", Namespace="http://tempuri.org/")]
	public class servicios : SoapHttpClientProtocol
	{
		public servicios()
		{
			string urlSetting = System.Configuration.ConfigurationManager.AppSettings["ServicioVB6.ServicioWeb1.servicios"];
			if (urlSetting != null)
			{
				this.Url = urlSetting;
			}
		}

		[SoapDocumentMethod("http://tempuri.org/GetAlertsEmergencia", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
		public DataSet GetAlertsEmergencia(string web)
		{
			object[] results = this.Invoke("GetAlertsEmergencia", new object[] {web});
			return ((DataSet)(results[0]));
		}
	}
}
