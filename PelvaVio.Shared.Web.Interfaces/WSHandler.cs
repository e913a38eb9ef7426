using System;
using System.Collections.Generic;
using System.Reflection;
using System.Web.Services.Protocols;
using System.Xml;

namespace PelvaVio.Core.ErrorHandling
{
	/// <summary>
	/// Carries exceptions across the SOAP boundary. The server turns an exception into a fault
	/// whose detail holds the exception's HResult, type and message; the client rebuilds the same
	/// BelnoRen exception from that HResult, so callers catch InvalidUsernameOrPassword,
	/// MaintenanceException and the rest rather than SoapException.
	/// </summary>
	public static class WSHandler
	{
		private const string ErrorElement = "Error";

		/// <summary>
		/// The catalogue's facility factories (BelnoRen.General, BelnoRen.Server, ...): each one's
		/// TryCreateException knows the codes of its facility.
		/// </summary>
		private static readonly List<MethodInfo> Factories = FindFactories();

		private static List<MethodInfo> FindFactories()
		{
			var factories = new List<MethodInfo>();
			foreach (Type type in typeof(BelnoRen.BelnoRenException).Assembly.GetTypes())
			{
				MethodInfo method = type.GetMethod("TryCreateException", BindingFlags.Public | BindingFlags.Static, null,
					new[] { typeof(int), typeof(string), typeof(Exception).MakeByRefType() }, null);
				if (method != null)
					factories.Add(method);
			}
			return factories;
		}

		/// <summary>
		/// Server side: the fault to throw from a web method for ex. A SoapException passes through
		/// unchanged, so the converter accepts its own output.
		/// </summary>
		public static Exception GenerateOutboundException(Exception ex)
		{
			if (ex is SoapException)
				return ex;

			XmlDocument doc = new XmlDocument();
			XmlNode detail = doc.CreateNode(XmlNodeType.Element, SoapException.DetailElementName.Name, SoapException.DetailElementName.Namespace);
			XmlElement error = doc.CreateElement(ErrorElement);
			error.SetAttribute("HResult", ex.HResult.ToString());
			error.SetAttribute("Type", ex.GetType().FullName);
			error.InnerText = ex.Message;
			detail.AppendChild(error);
			return new SoapException(ex.Message, SoapException.ServerFaultCode, null, detail, ex);
		}

		/// <summary>
		/// Client side: the exception a fault stands for. A fault whose code no facility knows, or
		/// that carries no error detail, is returned as it came.
		/// </summary>
		public static Exception GenerateInboundException(SoapException ex)
		{
			XmlElement error = ex.Detail == null ? null : ex.Detail[ErrorElement];
			int hResult;
			if (error == null || !int.TryParse(error.GetAttribute("HResult"), out hResult))
				return ex;

			foreach (MethodInfo factory in Factories)
			{
				object[] args = { hResult, error.InnerText, null };
				if ((bool)factory.Invoke(null, args))
					return (Exception)args[2];
			}
			return ex;
		}
	}
}
