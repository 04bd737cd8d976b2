using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using App.Project;
using Cad.Windows;
using Elvora.ApplicationPlatform;
using Elvora.ApplicationPlatform.Core;
using Elvora.ApplicationPlatform.Errors;
using Elvora.ApplicationPlatform.UserSettings.ProjectConfigurationSettings;
using Elvora.Cad.Layer;
using Elvora.Cad.View;
using Elvora.Dwg;
using Elvora.FoundationClasses;
using Elvora.Robur.Controls;
using Elvora.Robur.UltimateTools;
using Env = Elvora.Robur.Environment.Environment;

namespace Elvora.Robur
{
    /// <summary>The open projects, the activation of a configuration and the export of a project.</summary>
    public static partial class AppCommon
    {
        /// <summary>The open projects: the current one, when there is one.</summary>
        public static IEnumerable<RoburProject> Instances
        {
            get { return CurrentProject == null ? Enumerable.Empty<RoburProject>() : new[] { CurrentProject }; }
        }

        /// <summary>
        /// Makes the configuration the open project's active one and kept so: the models it hides
        /// close, the others open with their layers in its states, and its current model becomes
        /// the active document.
        /// </summary>
        public static void ActivateConfiguration(ProjectConfigurationInfo configuration)
        {
            foreach (ProjectConfigurationInfo other in CurrentProject.Configurations)
                other.Active = other == configuration;
            CurrentProject.SaveConfigurations();
            ProjectHost host = (ProjectHost)Env.App.Project;
            DocumentWindowControl current = null;
            foreach (IProjectModel model in CurrentProject.Models)
            {
                ProjectConfigurationInfo entry = configuration.Find(model.Name) ?? new ProjectConfigurationInfo(configuration);
                IDocumentWindow window;
                if (!entry.Visible)
                {
                    if (host.TryGetWindow(model.URI.ToString(), out window))
                        ((DocumentWindowControl)window).Close();
                    continue;
                }

                host.OpenDocument(model.URI, false, true);
                if (!host.TryGetWindow(model.URI.ToString(), out window))
                    continue;
                Drawing drawing = ((DocumentWindowControl)window).CadView.Document;
                foreach (ProjectConfigurationInfo.LayerState state in entry.LayerStatesType)
                {
                    DrawingLayer layer = drawing.GetLayer(state.Layer);
                    if (layer != null)
                        layer.Visibility = state.Visible ? VisibilityMode.Visible : VisibilityMode.Hidden;
                }

                if (entry.Active)
                    current = (DocumentWindowControl)window;
            }

            if (current != null)
                current.Activate();
            Env.App.OnActiveDocumentChanged();
        }

        /// <summary>
        /// Asks for the name, folder and format of the export and writes the open project there:
        /// as a project of that name, or as a Google Earth (KML) file of its drawings' points and
        /// lines. A name that exists already, or a folder that can't be written, is told.
        /// </summary>
        public static void ExportProject()
        {
            string name = CurrentProject.Name, path = Path.GetDirectoryName(CurrentProject.URI.LocalPath);
            int format = 0;
            if (!ExportProjectDlg.Execute(ref name, ref path, ref format))
                return;
            try
            {
                URI target = URI.Parse(path).Combine(format == 0 ? name : name + ".kml");
                if (target.Exists(FileManager.ReadOnly))
                    throw new ApplicationPlatformException(string.Format(Properties.Resources.sErrorProjectExists, name));
                if (format == 0)
                {
                    StartPage.CopyResourceFolder(CurrentProject.URI, target);
                    StartPage.CopySemantic(CurrentProject.Project.URI, target.Combine(name + "." + RoburProject.ProjectExtension));
                }
                else
                    WriteKml(target.LocalPath);
                UiExtension.ShowMsgBox(string.Format("The project is exported to {0}.", target.LocalPath), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException || e is ApplicationPlatformException || e is DwgException)
            {
                UiExtension.ShowMsgBox(e.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>A folder for each drawing of the open project, a placemark for each of its points (a text's named by it) and lines.</summary>
        private static void WriteKml(string file)
        {
            using (XmlWriter writer = XmlWriter.Create(file, new XmlWriterSettings { Indent = true }))
            {
                writer.WriteStartElement("kml", "http://www.opengis.net/kml/2.2");
                writer.WriteStartElement("Document");
                writer.WriteElementString("name", CurrentProject.Name);
                foreach (IProjectModel model in CurrentProject.Models)
                {
                    writer.WriteStartElement("Folder");
                    writer.WriteElementString("name", model.Name);
                    foreach (Entity entity in Drawing.Open(model.URI.LocalPath).Entities)
                    {
                        DwgLine line = entity as DwgLine;
                        DwgPoint point = entity as DwgPoint;
                        if (line == null && point == null)
                            continue;
                        writer.WriteStartElement("Placemark");
                        writer.WriteElementString("name", entity is DwgText ? ((DwgText)entity).Text : entity.Name);
                        writer.WriteStartElement(line != null ? "LineString" : "Point");
                        writer.WriteElementString("coordinates", line != null ? Coordinates(line.StartX, line.StartY) + " " + Coordinates(line.EndX, line.EndY) : Coordinates(point.X, point.Y));
                        writer.WriteEndElement();
                        writer.WriteEndElement();
                    }

                    writer.WriteEndElement();
                }
            }
        }

        private static string Coordinates(double x, double y)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0},{1},0", x, y);
        }
    }
}
