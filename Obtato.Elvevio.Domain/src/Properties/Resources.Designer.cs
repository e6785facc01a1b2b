namespace Obtato.Elvevio.Domain.Properties
{
	using System.ComponentModel;
	using System.Globalization;
	using System.Resources;

	[System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
	[System.Diagnostics.DebuggerNonUserCode]
	public class Resources
	{
		private static ResourceManager resourceMan;

		private static CultureInfo resourceCulture;

		internal Resources()
		{
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static ResourceManager ResourceManager
		{
			get
			{
				if (resourceMan == null)
				{
					resourceMan = new ResourceManager("Obtato.Elvevio.Domain.Properties.Resources", typeof(Resources).Assembly);
				}
				return resourceMan;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static CultureInfo Culture
		{
			get { return resourceCulture; }
			set { resourceCulture = value; }
		}

		public static string Center_NonRegCustNo
		{
			get { return ResourceManager.GetString("Center_NonRegCustNo", resourceCulture); }
		}

		public static string EmptyFaqXmlPath
		{
			get { return ResourceManager.GetString("EmptyFaqXmlPath", resourceCulture); }
		}

		public static string EmptyInfoXmlPath
		{
			get { return ResourceManager.GetString("EmptyInfoXmlPath", resourceCulture); }
		}

		public static string ErrorAuthFaqXmlPath
		{
			get { return ResourceManager.GetString("ErrorAuthFaqXmlPath", resourceCulture); }
		}

		public static string ErrorAuthHtmlPath
		{
			get { return ResourceManager.GetString("ErrorAuthHtmlPath", resourceCulture); }
		}

		public static string ErrorAuthInfoXmlPath
		{
			get { return ResourceManager.GetString("ErrorAuthInfoXmlPath", resourceCulture); }
		}

		public static string ErrorConnectFaqXmlPath
		{
			get { return ResourceManager.GetString("ErrorConnectFaqXmlPath", resourceCulture); }
		}

		public static string ErrorConnectHtmlPath
		{
			get { return ResourceManager.GetString("ErrorConnectHtmlPath", resourceCulture); }
		}

		public static string ErrorConnectInfoXmlPath
		{
			get { return ResourceManager.GetString("ErrorConnectInfoXmlPath", resourceCulture); }
		}

		public static string ErrorInvalidFaqXmlPath
		{
			get { return ResourceManager.GetString("ErrorInvalidFaqXmlPath", resourceCulture); }
		}

		public static string ErrorInvalidHtmlPath
		{
			get { return ResourceManager.GetString("ErrorInvalidHtmlPath", resourceCulture); }
		}

		public static string ErrorInvalidInfoXmlPath
		{
			get { return ResourceManager.GetString("ErrorInvalidInfoXmlPath", resourceCulture); }
		}

		public static string EscapeDirectory
		{
			get { return ResourceManager.GetString("EscapeDirectory", resourceCulture); }
		}

		public static string FaqXmlPath
		{
			get { return ResourceManager.GetString("FaqXmlPath", resourceCulture); }
		}

		public static string Folder_TempLayoutTemplate
		{
			get { return ResourceManager.GetString("Folder_TempLayoutTemplate", resourceCulture); }
		}

		public static string ImageInfoFilePath
		{
			get { return ResourceManager.GetString("ImageInfoFilePath", resourceCulture); }
		}

		public static string InfoXmlPath
		{
			get { return ResourceManager.GetString("InfoXmlPath", resourceCulture); }
		}

		public static string ElvevioSharedFolder
		{
			get { return ResourceManager.GetString("ElvevioSharedFolder", resourceCulture); }
		}

		public static string Path_Data
		{
			get { return ResourceManager.GetString("Path_Data", resourceCulture); }
		}

		public static string Path_Favorite
		{
			get { return ResourceManager.GetString("Path_Favorite", resourceCulture); }
		}

		public static string Path_FormTemplate
		{
			get { return ResourceManager.GetString("Path_FormTemplate", resourceCulture); }
		}

		public static string Path_History
		{
			get { return ResourceManager.GetString("Path_History", resourceCulture); }
		}

		public static string Path_Image
		{
			get { return ResourceManager.GetString("Path_Image", resourceCulture); }
		}

		public static string Path_Index
		{
			get { return ResourceManager.GetString("Path_Index", resourceCulture); }
		}

		public static string Path_LayoutTemplate
		{
			get { return ResourceManager.GetString("Path_LayoutTemplate", resourceCulture); }
		}

		public static string Path_List
		{
			get { return ResourceManager.GetString("Path_List", resourceCulture); }
		}

		public static string Path_Setting
		{
			get { return ResourceManager.GetString("Path_Setting", resourceCulture); }
		}

		public static string Product
		{
			get { return ResourceManager.GetString("Product", resourceCulture); }
		}

		public static string Product_Caption
		{
			get { return ResourceManager.GetString("Product_Caption", resourceCulture); }
		}

		public static string Product_MajorVersion
		{
			get { return ResourceManager.GetString("Product_MajorVersion", resourceCulture); }
		}

		public static string Product_ProductTypeFormat
		{
			get { return ResourceManager.GetString("Product_ProductTypeFormat", resourceCulture); }
		}

		public static string Product_RegVersionFormat
		{
			get { return ResourceManager.GetString("Product_RegVersionFormat", resourceCulture); }
		}

		public static string Product_Version
		{
			get { return ResourceManager.GetString("Product_Version", resourceCulture); }
		}

		public static string ProductForDBS
		{
			get { return ResourceManager.GetString("ProductForDBS", resourceCulture); }
		}

		public static string TemporaryDirectory
		{
			get { return ResourceManager.GetString("TemporaryDirectory", resourceCulture); }
		}

		public static string UpdatingFaqXmlPath
		{
			get { return ResourceManager.GetString("UpdatingFaqXmlPath", resourceCulture); }
		}

		public static string UpdatingInfoXmlPath
		{
			get { return ResourceManager.GetString("UpdatingInfoXmlPath", resourceCulture); }
		}

		public static string XmlAuthErrorUrlKeyword
		{
			get { return ResourceManager.GetString("XmlAuthErrorUrlKeyword", resourceCulture); }
		}

		public static string XmlConnectErrorUrlKeyword
		{
			get { return ResourceManager.GetString("XmlConnectErrorUrlKeyword", resourceCulture); }
		}

		public static string XmlCustcodeReplaceKeyword
		{
			get { return ResourceManager.GetString("XmlCustcodeReplaceKeyword", resourceCulture); }
		}

		public static string XmlParseErrorUrlKeyword
		{
			get { return ResourceManager.GetString("XmlParseErrorUrlKeyword", resourceCulture); }
		}

		public static string XmlTelnoReplaceKeyword
		{
			get { return ResourceManager.GetString("XmlTelnoReplaceKeyword", resourceCulture); }
		}
	}
}
