using System.Collections.Generic;
using System.IO;

using ICSharpCode.SharpZipLib.Zip;
using Elvora.ApplicationPlatform;
using Elvora.ApplicationPlatform.Core.FileManager;
using Elvora.ApplicationPlatform.Templates;

namespace App.Templates {
	// Utility methods
	static class TemplateUtilities {

		/// <summary>
		/// The value keeps its leading dot, so it compares directly with what Path.GetExtension
		/// returns.
		/// </summary>
		public const string TemplateExtension = ".rbtemplate";

		// Packs the specified project as a template
		public static void ExportTemplate(Elvora.ApplicationPlatform.Project a) {}

		// Gets template for the specified path, would be null if the specified path does not refer to a valid template
		public static Template FindTemplate(string a)  {
			return null;
		}

        /// <summary>
        /// Wraps a Stream for SharpZipLib, whose zip entry API takes data through
        /// IStaticDataSource.
        /// </summary>
        private class StreamDataSource : IStaticDataSource {

			private System.IO.Stream stream;
			

			public StreamDataSource(System.IO.Stream a) {}

			public System.IO.Stream GetSource() { 
				return null; 
			}
		}
		  
		// Analyses the specified template and updates template parameters according to file data
		public static void ApplyParameters(System.Collections.Generic.IDictionary<string, string> parameters) {}

		public static string ReadTemplateText(string a)  {
			return null;
		}


		public static string RenderTemplate(string a, System.Collections.Generic.IDictionary<string, string> parameters)  {
			return null;
		}

        /// <summary>
        /// Holds a destination path in a public field and opens it with an AccessIntent.
        /// </summary>
        private sealed class FileDestination {

			public string dest;

			public void OpenFile(AccessIntent intent) {}
		}
	}
}
