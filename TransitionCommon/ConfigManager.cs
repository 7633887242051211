using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Resources;
using System.Xml.Linq;
using System.Xml.Serialization;
using Infusion.Silverlight.Controls;

namespace TransitionCommon
{
    /// <summary>
    /// The resource package (OutlookResources.zip): where it comes from, how far it has loaded,
    /// and the look-ups every view makes in it.
    /// </summary>
    public static class ConfigManager
    {
        /// <summary>The loaded package.</summary>
        public static StreamResourceInfo ResourceZIP { get; private set; }

        /// <summary>XML/MetaData.xml of the package.</summary>
        public static MetaData MetaData { get; private set; }

        /// <summary>How much of the package has arrived, 0 to 100.</summary>
        public static double ProgressPercentage { get; private set; }

        /// <summary>True once the package, its metadata and its strings are read.</summary>
        public static bool Loaded { get; private set; }

        /// <summary>
        /// Keeps the package, reads its metadata and strings and sets the font every view draws
        /// with.
        /// </summary>
        public static void ReadCompleted(Stream zip)
        {
            ResourceZIP = new StreamResourceInfo(zip, "application/x-zip-compressed");
            MetaData = (MetaData)new XmlSerializer(typeof(MetaData)).Deserialize(Open("XML/MetaData.xml"));
            LibraryStringManager.Load(Open("XML/Strings.xml"));
            FontManager.FontSource = new FontSource(zip);
            FontManager.FontFamily = new FontFamily(MetaData.FontFamily);
            ProgressPercentage = 100;
            Loaded = true;
        }

        /// <summary>
        /// Downloads the package; a relative address is taken from where the application was
        /// loaded. ProgressPercentage follows the download.
        /// </summary>
        public static void LoadZIPResource(string uri)
        {
            Uri address = new Uri(uri, UriKind.RelativeOrAbsolute);
            if (!address.IsAbsoluteUri) address = new Uri(Application.Current.Host.Source, address);
            WebClient client = new WebClient();
            client.DownloadProgressChanged += (sender, e) => ProgressPercentage = e.ProgressPercentage;
            client.DownloadDataCompleted += (sender, e) => ReadCompleted(new MemoryStream(e.Result));
            client.DownloadDataAsync(address);
        }

        /// <summary>The package path of a view's or toolbar's XML.</summary>
        public static string GetXMLURI(string name)
        {
            return "XML/" + name + ".xml";
        }

        /// <summary>An image of the package; null when the package has none at that path.</summary>
        public static BitmapImage GetIcon(string path)
        {
            StreamResourceInfo info = Application.GetResourceStream(ResourceZIP, new Uri(path, UriKind.Relative));
            if (info == null) return null;
            BitmapImage image = new BitmapImage();
            image.SetSource(info.Stream);
            return image;
        }

        private static Stream Open(string path)
        {
            return Application.GetResourceStream(ResourceZIP, new Uri(path, UriKind.Relative)).Stream;
        }
    }

    /// <summary>XML/MetaData.xml: what the package says about itself.</summary>
    public class MetaData
    {
        /// <summary>The font every localized text is drawn with.</summary>
        public string FontFamily { get; set; }
    }

    /// <summary>The localized texts of XML/Strings.xml.</summary>
    public static class LibraryStringManager
    {
        private static Dictionary<string, string> strings = new Dictionary<string, string>();

        /// <summary>The text of that name; null when the package has none.</summary>
        public static string GetStringByName(string name)
        {
            string text;
            return strings.TryGetValue(name, out text) ? text : null;
        }

        internal static void Load(Stream xml)
        {
            Dictionary<string, string> read = new Dictionary<string, string>();
            foreach (XElement s in XDocument.Load(xml).Root.Elements("String"))
                read[(string)s.Attribute("Name")] = s.Value;
            strings = read;
        }
    }
}
