/*
 * Shows an about window whose texts come from the attributes of an assembly, the entry assembly by
 * default, with XML data as the fallback. Each property looks up an assembly attribute by its type
 * and reads one named string property from it by reflection. An empty result falls back to an
 * XPath query on the document of the XmlDataProvider found under the resource key aboutProvider.
 * Once the native window exists, the window's icon is removed, the dialog frame is applied and the
 * size is fixed.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Data;
using System.Xml;

namespace TORRELIO.Common.Wpf
{
    /// <summary>
    /// Interaction logic for SimpleTorrelioAboutDialog.xaml
    /// </summary>
    public partial class SimpleTorrelioAboutDialog : Window
    {
        /// <summary>
        /// The handle work waits for SourceInitialized because HideIcon and SetDialogStyle need the
        /// native window handle, which does not exist yet in the constructor.
        /// </summary>
        public SimpleTorrelioAboutDialog(Window owner, Assembly informationAssembly = null)
        {
            this.Owner = owner;
            this.informationAssembly = informationAssembly ?? Assembly.GetEntryAssembly();
            this.InitializeComponent();
            this.SourceInitialized += (source, e) =>
            {
                this.HideIcon();
                this.SetDialogStyle();
                // Setting the minimum and maximum to the current Height and Width stops the user
                // from resizing the dialog.
                this.MaxHeight = this.MinHeight = this.Height;
                this.MaxWidth = this.MinWidth = this.Width;
            };
        }

        #region Click events

        private void hyperlink_RequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
        {
            // Starts a process for the link's absolute URI and marks the event handled. A link
            // with no URI, or with an empty one, is ignored.
            if (e.Uri != null && !string.IsNullOrEmpty(e.Uri.OriginalString))
            {
                Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri));
                e.Handled = true;
            } 
        }

        #endregion

        #region Properties

        public string ProductTitle
        {
            get
            {
                // Falls back from AssemblyTitleAttribute to ApplicationInfo/Title, then to the
                // assembly's file name. For example, a CodeBase ending in Tool.exe gives Tool.
                string value = this.CalculatePropertyValue<AssemblyTitleAttribute>(SimpleTorrelioAboutDialog.propertyNameTitle, SimpleTorrelioAboutDialog.xPathTitle);

                if (string.IsNullOrEmpty(value))
                {
                    value = Path.GetFileNameWithoutExtension(this.informationAssembly.CodeBase);
                }

                return value;
            }
        }

        public string Version
        {
            get
            {
                string value = string.Empty;

                // A version on the assembly name takes priority. The XML Version node is read only
                // when that version is null.
                Version version = this.informationAssembly.GetName().Version;

                if (version != null)
                {
                    value = version.ToString();
                }
                else
                {
                    value = this.GetLogicalResourceString(SimpleTorrelioAboutDialog.xPathVersion);
                }

                return value;
            }
        }

        public string Description
        {
            get { return this.CalculatePropertyValue<AssemblyDescriptionAttribute>(SimpleTorrelioAboutDialog.propertyNameDescription, SimpleTorrelioAboutDialog.xPathDescription); }
        }

        public string Product
        {
            get { return this.CalculatePropertyValue<AssemblyProductAttribute>(SimpleTorrelioAboutDialog.propertyNameProduct, SimpleTorrelioAboutDialog.xPathProduct); }
        }

        public string Copyright
        {
            get { return this.CalculatePropertyValue<AssemblyCopyrightAttribute>(SimpleTorrelioAboutDialog.propertyNameCopyright, SimpleTorrelioAboutDialog.xPathCopyright); }
        }

        public string Company
        {
            get { return this.CalculatePropertyValue<AssemblyCompanyAttribute>(SimpleTorrelioAboutDialog.propertyNameCompany, SimpleTorrelioAboutDialog.xPathCompany); }
        }

        public string LinkText
        {
            get { return this.GetLogicalResourceString(SimpleTorrelioAboutDialog.xPathLink); }
        }

        public string LinkUri
        {
            get { return this.GetLogicalResourceString(SimpleTorrelioAboutDialog.xPathLinkUri); }
        }

        #endregion Properties

        /// <summary>
        /// Looked up once and cached in xmlDoc. If the resource or its document is missing, it
        /// returns null and tries again on the next access.
        /// </summary>
        protected virtual XmlDocument ResourceXmlDocument
        {
            get
            {
                if (this.xmlDoc == null)
                {
                    var xmlDataProvider = this.TryFindResource("aboutProvider") as XmlDataProvider;

                    if (xmlDataProvider != null)
                    {
                        this.xmlDoc = xmlDataProvider.Document;
                    }
                }

                return this.xmlDoc;
            }
        }

        /// <summary>
        /// Reads the first T attribute on the assembly and its public instance property named
        /// propertyName. Only an exact empty string leads to the XPath lookup, which covers a
        /// missing attribute or a missing property. A null from the property is returned as is.
        /// </summary>
        private string CalculatePropertyValue<T>(string propertyName, string xpathQuery)
        {
            string value = string.Empty;

            object[] attributes = this.informationAssembly.GetCustomAttributes(typeof(T), false);

            if (attributes.Length > 0)
            {
                var info = attributes[0].GetType().GetProperty(propertyName, BindingFlags.Instance | BindingFlags.Public);

                if (info != null)
                {
                    value = info.GetValue(attributes[0], null) as string;
                }
            }

            if (value == string.Empty)
            {
                value = this.GetLogicalResourceString(xpathQuery);
            }

            return value;
        }

        protected virtual string GetLogicalResourceString(string xpathQuery)
        {
            string value = string.Empty;

            XmlDocument xmlDocument = this.ResourceXmlDocument;

            if (xmlDocument != null)
            {
                XmlNode xmlNode = xmlDocument.SelectSingleNode(xpathQuery);

                if (xmlNode != null)
                {
                    if (xmlNode is XmlAttribute)
                    {
                        value = xmlNode.Value;
                    }
                    else
                    {
                        value = xmlNode.InnerText;
                    }
                }
            }

            return value;
        }

        /// <summary>
        /// Names of the properties read by reflection on the matching assembly attribute types.
        /// </summary>
        private const string propertyNameTitle = "Title";
        private const string propertyNameDescription = "Description";
        private const string propertyNameProduct = "Product";
        private const string propertyNameCopyright = "Copyright";
        private const string propertyNameCompany = "Company";

        /// <summary>
        /// These are relative XPath paths evaluated from the document node, so ApplicationInfo has
        /// to be the root element of the provider's XML.
        /// </summary>
        private const string xPathRoot = "ApplicationInfo/";
        private const string xPathTitle = SimpleTorrelioAboutDialog.xPathRoot + "Title";
        private const string xPathVersion = SimpleTorrelioAboutDialog.xPathRoot + "Version";
        private const string xPathDescription = SimpleTorrelioAboutDialog.xPathRoot + "Description";
        private const string xPathProduct = SimpleTorrelioAboutDialog.xPathRoot + "Product";
        private const string xPathCopyright = SimpleTorrelioAboutDialog.xPathRoot + "Copyright";
        private const string xPathCompany = SimpleTorrelioAboutDialog.xPathRoot + "Company";
        private const string xPathLink = SimpleTorrelioAboutDialog.xPathRoot + "Link";
        private const string xPathLinkUri = SimpleTorrelioAboutDialog.xPathRoot + "Link/@Uri";

        private XmlDocument xmlDoc;

        /// <summary>
        /// Set once in the constructor. Every property reads from this assembly.
        /// </summary>
        private Assembly informationAssembly;

    }
}
