/*
 * Debug-logs each SOAP envelope with the text inside Password and Token elements masked.
 * ChainStream swaps the transport stream for a memory buffer; after serialization ProcessMessage
 * logs the buffer and copies it to the real stream, and before deserialization it copies the real
 * stream in and then logs it.
 */
using System;
using System.IO;
using System.Security.Principal;
using System.Text.RegularExpressions;
 using System.Web.Services.Protocols;

using PelvaVio.Core.Log;


namespace PelvaVio.Shared.Web.Interfaces
{
	public class SoapTraceExtension : SoapExtension
	{
     private static readonly ILog Logger = LogManager.GetLogger();
		Stream oldStream;
		Stream newStream;
		// Save the Stream representing the SOAP request or SOAP response into
		// a local memory buffer.
		public override Stream ChainStream( Stream stream )
		{
			oldStream = stream;
			newStream = new MemoryStream();			
			return newStream;
		}


		public override void ProcessMessage( SoapMessage message )
		{
			switch (message.Stage)
			{
				case SoapMessageStage.BeforeSerialize:
					break;
          
				case SoapMessageStage.AfterSerialize:
					// Logging rewinds the buffer to 0 when it finishes, so the copy that follows
					// reads the whole envelope.
					LogSoapEnvelope(newStream);
					
					CopyStream(newStream, oldStream);
					break;

				case SoapMessageStage.BeforeDeserialize:
					CopyStream(oldStream, newStream);
					LogSoapEnvelope(newStream);
					break;

				case SoapMessageStage.AfterDeserialize:
					break;
			}
		}


		void LogSoapEnvelope(Stream stream)
		{
			stream.Position = 0;
			Logger.Debug(MaskSecrets(new StreamReader(stream).ReadToEnd()));
			stream.Position = 0;

		}

		static string MaskSecrets(string envelope)
		{
			// For example <h:Password>abc</h:Password> becomes <h:Password>***</h:Password>; \2
			// makes the closing tag match the opening name, and \b skips names such as
			// PasswordHint.
			return Regex.Replace(envelope, @"(<(?:\w+:)?(Password|Token)\b[^>]*>)[^<]*(</(?:\w+:)?\2>)", "$1***$3");
		}

		void CopyStream( Stream from, Stream to )
		{
			// 32767 bytes; copying runs from the source's current position until Read returns 0.
			const int bufferSize = 0x7fff;
			byte[] buffer = new byte[bufferSize];
			int bytesRead;

			while ( 0 != ( bytesRead = from.Read(buffer,0,buffer.Length)))
				to.Write(buffer,0,bytesRead);
		}
		// The next 3 methods aren't needed here,
		// but you must implement them since they're abstract:

		public override object GetInitializer( LogicalMethodInfo methodInfo,
			SoapExtensionAttribute attribute )
		{
			return null;
		}

		public override object GetInitializer( Type WebServiceType )
		{
			return null;
		}

		public override void Initialize(object initializer)
		{
		}
	}
}
