using System.Collections.Generic;
using System.IO;

using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using ICSharpCode.SharpZipLib.Zip;
using Elvora.ApplicationPlatform;
using Elvora.ApplicationPlatform.Core;
using Elvora.ApplicationPlatform.Core.FileManager;
using Elvora.ApplicationPlatform.Templates;
using Elvora.FoundationClasses;
using Elvora.Robur;

namespace App.Templates {
	// Utility methods
	static class TemplateUtilities {

		/// <summary>
		/// The value keeps its leading dot, so it compares directly with what Path.GetExtension
		/// returns.
		/// </summary>
		public const string TemplateExtension = ".rbtemplate";

		/// <summary>
		/// Packs the specified project as a template: its folder, master signatures aside, zipped
		/// into a folder of its own under the templates folder, the project's address as the
		/// archive's comment (the master of the projects made from it), and config.xml beside it
		/// with the project's comments as the template's description.
		/// </summary>
		public static void ExportTemplate(Elvora.ApplicationPlatform.Project project) {
			string root = Path.GetDirectoryName(project.URI.LocalPath);
			string folder = Path.Combine(KnownFolderAPI.FolderTemplates, project.Name);
			Directory.CreateDirectory(folder);
			using (ZipFile zip = ZipFile.Create(Path.Combine(folder, project.Name + TemplateExtension))) {
				zip.BeginUpdate();
				foreach (string file in Directory.GetFiles(root, "*", SearchOption.AllDirectories).Where(file => Path.GetFileName(file) != MasterSignatures.FileName))
					zip.Add(new StreamDataSource(File.OpenRead(file)), file.Substring(root.Length + 1));
				zip.SetComment(project.URI.ToString());
				zip.CommitUpdate();
			}
			new XElement("Application", new XElement("Description", RoburProjectModel.Load(project.URI).Comments)).Save(Path.Combine(folder, "config.xml"));
		}

		// Gets template for the specified path, would be null if the specified path does not refer to a valid template
		public static Template FindTemplate(string path)  {
			try {
				using (ZipFile zip = new ZipFile(path)) {
					if (!zip.Cast<ZipEntry>().Any(entry => entry.IsFile && entry.Name.IndexOf('/') < 0 && entry.Name.EndsWith("." + RoburProject.ProjectExtension)))
						return null;
					return new Template(Path.GetFileNameWithoutExtension(path), URI.Parse(path), zip.ZipFileComment.Length == 0 ? null : URI.Parse(zip.ZipFileComment).PathAndQueryAndFragment);
				}
			}
			catch (System.Exception e) when (e is ZipException || e is IOException) {
				return null;
			}
		}

        /// <summary>
        /// Wraps a Stream for SharpZipLib, whose zip entry API takes data through
        /// IStaticDataSource.
        /// </summary>
        private class StreamDataSource : IStaticDataSource {

			private System.IO.Stream stream;
			

			public StreamDataSource(System.IO.Stream source) {
				stream = source;
			}

			public System.IO.Stream GetSource() { 
				return stream; 
			}
		}
		  
		/// <summary>
		/// Fills the parameters into every text file under the folder that the "folder" parameter
		/// names: the unpacked template of a new project.
		/// </summary>
		public static void ApplyParameters(System.Collections.Generic.IDictionary<string, string> parameters) {
			foreach (string file in Directory.GetFiles(parameters["folder"], "*", SearchOption.AllDirectories)) {
				string text = ReadTemplateText(file);
				if (text != null)
					File.WriteAllText(file, RenderTemplate(text, parameters), new UTF8Encoding(false));
			}
		}

		/// <summary>The text of a file, or null for a file that is not text (it holds a NUL byte).</summary>
		public static string ReadTemplateText(string path)  {
			byte[] bytes = File.ReadAllBytes(path);
			return System.Array.IndexOf(bytes, (byte)0) >= 0 ? null : Encoding.UTF8.GetString(bytes);
		}


		/// <summary>The text with each {name} of a parameter replaced by its value; other braces stay.</summary>
		public static string RenderTemplate(string text, System.Collections.Generic.IDictionary<string, string> parameters)  {
			return Regex.Replace(text, @"\{(\w+)\}", match => parameters.TryGetValue(match.Groups[1].Value, out string value) ? value : match.Value);
		}

        /// <summary>
        /// Holds a destination path in a public field and opens it with an AccessIntent.
        /// </summary>
        private sealed class FileDestination {

			public string dest;

			public void OpenFile(FileManager.AccessIntent intent) {}
		}
	}
}
