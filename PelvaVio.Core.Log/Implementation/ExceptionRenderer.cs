/*
 * Renders exceptions for log4net through ExceptionLogFormat once Log4NetConfig registers this
 * class for Exception. Other objects, and exceptions whose formatting fails, go to the default
 * renderer.
 */
using System;
using System.Diagnostics;
using System.IO;

using log4net.ObjectRenderer;


namespace PelvaVio.Core.Log.Implementation {
	[DebuggerNonUserCode()]
	internal class ExceptionRenderer : IObjectRenderer {
		public void RenderObject(log4net.ObjectRenderer.RendererMap rendererMap, object obj, TextWriter writer) {
			if (!(obj is Exception)) {
				rendererMap.DefaultRenderer.RenderObject(rendererMap, obj, writer);
				return;
			}

			try {
				writer.Write(new ExceptionLogFormat((Exception)obj, 6));
			}
			catch {//anything
				rendererMap.DefaultRenderer.RenderObject(rendererMap, obj, writer);
			}
		}
	}
}
